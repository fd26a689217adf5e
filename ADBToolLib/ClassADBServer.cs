/*
 * Drives the adb command-line tool through the inherited ExecuteCommand executor. It connects to
 * devices over TCP, parses the output of adb devices -l into ClassADBClient objects, and starts,
 * stops or reconnects the adb server. ListDevicesConnected and the private LastId are the shared
 * state: Connect refreshes the list through UpdateDeviceConnect, each new client's connection
 * event feeds back into Client_EventConnectionClient, and the server-control methods reset LastId.
 * Three events push out a changed current id, the outcome of a connection attempt, and each
 * rebuilt device list. Failures of the external commands are swallowed and show up as false, null
 * or an empty list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Net;
using System.Diagnostics;

namespace ADBToolLib
{
    public class ClassADBServer : GenericCommand
    {
        /// <summary>
        /// Only the constructor that takes a working directory creates this list; every client
        /// built in UpdateDeviceConnect receives that same instance.
        /// </summary>
        public List<CalronorDevice> ModelTZs;
                
        public delegate void EventChangeIdHandler(object sender,string lastId);

        private string lastId;
        /// <summary>
        /// Looks up the client whose idConnection text equals LastId. When LastId is null, calling
        /// ToString on it throws and the catch returns null; when no client matches, Find itself
        /// yields null.
        /// </summary>
        public ClassADBClient LastClient
        {
            get
            {
                try
                {
                    return ListDevicesConnected.Find(o => o.idConnection.ToString() == LastId.ToString());
                }
                catch (Exception)
                { return null; }
            }
        }       
        /// <summary>
        /// EventChangeId fires only when the assigned value differs from the stored one, so
        /// assigning null twice in a row raises it once.
        /// </summary>
        private string LastId
        {
            get { return lastId; }
            set
            {
                if (lastId != value)
                {
                    lastId = value;
                    if (EventChangeId != null)
                        EventChangeId(this, value);
                }
            }
        }
        public ConnectionType ConnType { get; set; }

        /// <summary>
        /// Forwarded unchanged to every ClassADBClient this server creates.
        /// </summary>
        private bool OnlyCalronor { get; set; }

        public delegate void EventDeviceConnectionHandler(object sender, bool connection, IPAddress ip, int port);
        public event EventDeviceConnectionHandler EventDeviceConnection;

        public delegate void EventUpdateDeviceConnectedHandler(object sender, List<ClassADBClient> _ListDeviceConnected);
        public event EventUpdateDeviceConnectedHandler EventUpdateDeviceConnected;

        public event EventChangeIdHandler EventChangeId;

        public List<ClassADBClient> ListDevicesConnected { get;private set; }

       
        private void Client_EventConnectionClient(object sender, ClassADBClient client, bool connection)
        {
            // On disconnect the client is removed and the current id cleared; listeners get the
            // devices that remain.
            if (connection==false)
            {
                ListDevicesConnected.RemoveAll(o => o.idConnection == client.idConnection);
                this.LastId = null;
                if (EventUpdateDeviceConnected != null)
                    EventUpdateDeviceConnected(this, ListDevicesConnected);
            }
            else
            {
                // A client reporting that it connected becomes the current id, replacing whichever
                // one was current.
                LastId = client.idConnection;
            }
           
        }
               
        /// <summary>
        /// Uses a default-constructed executor, sets OnlyCalronor to true and assumes ethernet;
        /// ModelTZs is not assigned here.
        /// </summary>
        public ClassADBServer()
            : base(new ClassExecuteCommand())
        {
            this.OnlyCalronor = true;
            this.ConnType = ConnectionType.ethernet;
            ListDevicesConnected = new List<ClassADBClient>();
        }

        public ClassADBServer(string WorkingDirectory, bool _OnlyCalronor=true, ConnectionType _ConnType= ConnectionType.ethernet)
            : base(new ClassExecuteCommand(WorkingDirectory))
        {
            ListDevicesConnected = new List<ClassADBClient>();
            this.OnlyCalronor = _OnlyCalronor;
            this.ConnType = _ConnType;
        
            ModelTZs = new List<CalronorDevice>();
        
        }

        public bool Connect(IPAddress addr, int port)
        {
            try
            {
                Regex conn = new Regex(@"connected to (([0-9]|[1-9][0-9]|1[0-9]{2}|2[0-4][0-9]|25[0-5])\.){3}(([0-9]|[1-9][0-9]|1[0-9]{2}|2[0-4][0-9]|25[0-5])\:)([0-9]{1,5})", RegexOptions.IgnoreCase | RegexOptions.Multiline);
                // Runs adb connect host:port synchronously and reads its output, passing 5000 as
                // the limit where the other commands pass -1.
                ClassOutputCommand outputCommand = ExecuteCommand.StartCommandReadOutputSync("adb connect " + addr.ToString() + ":" + port.ToString(),5000);
                bool result = conn.Match(outputCommand.StandardOutput).Success; // Verifico se ci sono stati errori in fase di connessione
                if (result)
                {
                    // After a success the device list is rebuilt. The event then reports true only
                    // if LastId holds an id, and that id may belong to any listed device, not
                    // necessarily this address.
                    this.UpdateDeviceConnect();
                    if (this.LastId == null)
                    {
                        if (EventDeviceConnection != null)
                            EventDeviceConnection(this, false, addr, port);
                    }
                    else
                    {
                        if (EventDeviceConnection != null)
                            EventDeviceConnection(this, true, addr, port);                       
                    }
                }
                else
                    LastId = null;
                return result;
            }
            catch (Exception)
            {                
                // Any exception, including one from the adb call, yields false and leaves LastId
                // untouched.
                return false;
            }
        }

        public List<ClassADBClient> UpdateDeviceConnect()
        {
            // The list is emptied before adb runs, so an exception anywhere below returns an empty
            // or partly rebuilt list and skips the update event.
            ListDevicesConnected.Clear();
            try
            {

                ClassOutputCommand outputCommand = ExecuteCommand.StartCommandReadOutputSync("adb devices -l",-1);
                List<string> lstr = outputCommand.StandardOutput.Replace("\r", "").Split(new char[] { '\n' }).ToList();
                Regex checkadbStart = new Regex("^List of devices attached", RegexOptions.IgnoreCase); // Devono esserci queste stringhe in fondo ID riga IP eccetera
                lstr.RemoveAll(o => o.Trim() == "");
                // Blank lines and lines starting with '*', such as adb's daemon-start messages,
                // are dropped so the header sits at index 0. If nothing remains, lstr[0] throws
                // and the catch returns the empty list.
                lstr.RemoveAll(o => o.Trim().StartsWith("*"));
                if (checkadbStart.Match(lstr[0]).Success)
                {                    
                    // Starts at 1 to skip the header.
                    for (int i = 1; i < lstr.Count; i++)
                    {
                        if (this.ConnType == ConnectionType.ethernet)
                        {
                            Regex patternGetList = new Regex(@"(([0-9]|[1-9][0-9]|1[0-9]{2}|2[0-4][0-9]|25[0-5])\.){3}(([0-9]|[1-9][0-9]|1[0-9]{2}|2[0-4][0-9]|25[0-5])\:)([0-9]{1,5})", RegexOptions.IgnoreCase);
                            Match match = patternGetList.Match(lstr[i]);
                            if (match.Success)
                            {
                                IPAddress addr;
                                List<string> ListString = lstr[i].Split(new char[] { ' ' }).ToList();
                                ListString.RemoveAll(o => o == "");
                                int port;
                                string[] AddrPort= ListString[0].Split(new char[] { ':' });
                                if (IPAddress.TryParse(AddrPort[0], out addr) && Int32.TryParse(AddrPort[1], out port))
                                {
                                    ListDevicesConnected.RemoveAll(o => o.addr == addr);
                                    // The client receives every non-empty token of the line,
                                    // including the state and the property tokens.
                                    ClassADBClient newclient = new ClassADBClient(ExecuteCommand, addr, port, ListString.ToArray(), ModelTZs, OnlyCalronor);
                                    ListDevicesConnected.Add(newclient);
                                    newclient.EventConnectionClient += new ClassADBClient.ConnectionHandler(Client_EventConnectionClient);
                                    // The newly added device becomes current only when no id is
                                    // set. The Clear above does not reset LastId, so an earlier id
                                    // survives a refresh.
                                    if (this.LastId == null)
                                    { this.LastId=ListDevicesConnected[ListDevicesConnected.Count-1].idConnection; }
                                }
                            }
                        }
                        else if (this.ConnType == ConnectionType.usb)
                        {
                            // Requires the literal text "device product:", so entries in any other
                            // state, such as offline, are skipped.
                            Regex patternGetList = new Regex(@"(.*)device product:(.*)model:(.*)device:(.*)\w+", RegexOptions.IgnoreCase);
                            Match match = patternGetList.Match(lstr[i]);
                            if (match.Success)
                            {
                               
                                
                                List<string> ListString = lstr[i].Split(new char[] { ' ' }).ToList();
                                ListString.RemoveAll(o => o == "");
                                // Removes the state column: "R58M device product:p model:m
                                // device:d" leaves R58M, product:p, model:m and device:d. The
                                // device:d token stays because only an exact "device" token is
                                // removed.
                                ListString.RemoveAll(o => o == "device");
                                
                                ClassADBClient newclient = new ClassADBClient(ExecuteCommand, ListString.ToArray(), ModelTZs, OnlyCalronor);
                                ListDevicesConnected.Add(newclient);
                                newclient.EventConnectionClient += new ClassADBClient.ConnectionHandler(Client_EventConnectionClient);
                                if (this.LastId == null)
                                { LastId = ListDevicesConnected[ListDevicesConnected.Count - 1].idConnection; }
                            }
                        }
                    }
                }
                else
                    ListDevicesConnected.Clear();

                // Also raised when the header was not found and the list is empty.
                if (EventUpdateDeviceConnected != null)
                    EventUpdateDeviceConnected(this, ListDevicesConnected);
            }
            catch (Exception)
            {
            }

            return ListDevicesConnected;

            
        }

        public void KillServer()
        {
         
            try
            {
                // Asks adb to stop its server, then kills and disposes any process named adb that
                // is still running. ListDevicesConnected is not cleared.
                ExecuteCommand.StartCommandReadOutputSync("adb kill-server",-1);
                foreach (var varProcess in Process.GetProcessesByName("adb"))
                {
                    varProcess.Kill();
                    varProcess.Dispose();
                }
                this.LastId = null;
                              
            }
            catch {  this.LastId = null; } 
        }

        public void StartServer(bool Async=false) 
        {
           
            try
            {
                // The current id is cleared before adb starts, in either mode; failures are
                // ignored.
                this.LastId = null;
                if (Async)
                {
                    ExecuteCommand.StartCommandReadOutputAsync("adb start-server");
                }
                 else
                ExecuteCommand.StartCommandReadOutputSync("adb start-server",-1);

            }
            catch { }
        }

        public void Reconnect()
        {
            try
            {
                // Output and failures are ignored, and the device list is not refreshed.
                ExecuteCommand.StartCommandReadOutputSync("adb reconnect",-1);
            }
            catch { }
        }
      
        public void Close()
        {
            // Passes shutdown to the shared executor's ExitCommand.
            ExecuteCommand.ExitCommand();
        }
    }
}
