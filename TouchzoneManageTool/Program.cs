/*
 * Starts a Windows Forms application behind a splash screen after copying embedded adb files and
 * resource assemblies into a per-user folder under the roaming application data folder. Main
 * builds that folder path and calls WriteDependencies, which copies each file through
 * WriteEmbeddedFile and ends the process if an adb file is absent. Main then hooks
 * CurrentDomain_AssemblyResolve so that assemblies the runtime cannot find are loaded from
 * embedded resources. The path and the splash form are passed to FormMain, which runs the message
 * loop; any startup exception is shown in a message box.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Reflection;
using System.Threading;

namespace TouchzoneManageTool
{
    static class Program
    {
        /// <summary>
        /// Empty until Main sets it, which happens before the resolver is hooked and before
        /// FormMain receives it.
        /// </summary>
        static string ConfigurationPath = "";
        
        [STAThread]
        static void Main()
        {
            try
            {

                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);

                FormSplash vwSplash = new FormSplash(6);
                vwSplash.ShowSplashScreen(6);
                // Spins until Ready() returns true, so UpdateProgress is only called after that.
                while (vwSplash.Ready() != true)
                {
                }

                
                vwSplash.UpdateProgress("Inizialize environment path ...");

                 
                ConfigurationPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\Calronor\\" + Application.ProductName;
                WriteDependencies(ConfigurationPath);


                // Hooked only after extraction, so assembly loads that fail from here on go
                // through the handler.
                AppDomain.CurrentDomain.AssemblyResolve +=new ResolveEventHandler(CurrentDomain_AssemblyResolve);

                vwSplash.UpdateProgress("Inizialize application ...");
                Application.Run(new FormMain(ConfigurationPath, vwSplash));
                
            }
            catch (Exception Ex)
            {
                MessageBox.Show(Ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        static Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
        {
            try
            {

                string s = args.Name.Split(',')[0];
                string sname = "TouchzoneManageTool.Resources." + s + ".dll";

                // The culture-specific resource assembly is requested under a neutral name, so it
                // is redirected to the embedded copy for the current culture, e.g. "it-IT" becomes
                // "TouchzoneManageTool.Resources.it_IT.GarraTec.resources.dll".
                if (s == "GarraTec.resources")
                {
                    string culturename = Thread.CurrentThread.CurrentCulture.Name;
                    culturename = culturename.Replace("-", "_");

                    sname = "TouchzoneManageTool.Resources." + culturename + ".GarraTec.resources.dll";
                }

                //TouchzoneManageTool.Resources.it_IT.GarraTec.resources.dll
                    using (Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(sname))
                    {
                        // A null return lets the runtime raise its usual load failure for names
                        // that have no embedded copy.
                        if (stream != null)
                        {
                            byte[] assemblyData = new byte[stream.Length];
                            stream.Read(assemblyData, 0, assemblyData.Length);
                            return Assembly.Load(assemblyData);
                        }
                        return null;
                    }
            }
            catch (Exception Ex)
            {
                // After the message the method falls through to return null.
                MessageBox.Show(Ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            return null;



        }

        /// <summary>
        /// Creates the folder if needed, then overwrites its contents on every start.
        /// </summary>
        private static void WriteDependencies(string _ConfigurationPath)
        {
            
            if(!Directory.Exists(_ConfigurationPath))
                Directory.CreateDirectory(_ConfigurationPath);

            WriteEmbeddedFile("TouchzoneManageTool.Resources.adb.exe", _ConfigurationPath + "//adb.exe");
            WriteEmbeddedFile("TouchzoneManageTool.Resources.AdbWinApi.dll", _ConfigurationPath + "//AdbWinApi.dll");
            WriteEmbeddedFile("TouchzoneManageTool.Resources.AdbWinUsbApi.dll", _ConfigurationPath + "//AdbWinUsbApi.dll");

            // Folder names use hyphens, while the embedded resource names use underscores, e.g.
            // "de-DE" against "de_DE".
            Directory.CreateDirectory(_ConfigurationPath + "//de-DE");
            Directory.CreateDirectory(_ConfigurationPath + "//it-IT");

            string sname = Assembly.GetExecutingAssembly().GetName().Name;

            WriteEmbeddedFile("TouchzoneManageTool.Resources.de_DE." + sname + ".resources.dll", _ConfigurationPath + "//de-DE//" + sname + ".resources.dll");
            WriteEmbeddedFile("TouchzoneManageTool.Resources.it_IT." + sname + ".resources.dll", _ConfigurationPath + "//it-IT//" + sname + ".resources.dll");

            string[] nomifile = { "adb.exe", "AdbWinApi.dll", "AdbWinUsbApi.dll"  };

            // The result of WriteEmbeddedFile is not used; the check is whether the file exists on
            // disk, so a copy left by an earlier run also passes.
            foreach (string sr in nomifile)
            {
                if (!File.Exists(_ConfigurationPath + "\\" + sr))
                {
                    MessageBox.Show(_ConfigurationPath + "\\" + sr + " not found!", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    Environment.Exit(-1);
                }
            }
        }


        /// <summary>
        /// Reads the whole resource into a buffer sized by stream.Length and writes it to namefile,
        /// creating or truncating it. Any exception, including a resource name that yields no
        /// stream, makes it return false.
        /// </summary>
        public static bool WriteEmbeddedFile(string Resource, string namefile)
        {
            try
            {
                Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(Resource);
                BinaryReader BR = new BinaryReader(stream);
                BinaryWriter BW = new BinaryWriter(new FileStream(namefile, FileMode.Create));
                byte[] Buffer = new byte[stream.Length];
                stream.Read(Buffer, 0, Buffer.Length);

                BW.Write(Buffer);

                BR.Close();
                BW.Close();
                return true;
            }
            catch(Exception)
            {
                return false;
            }
        }
    }
}
