using System.Linq;

namespace ADBToolLib
{
    /// <summary>
    /// информация о установленных приложениях
    /// </summary>
    public class AppInformation
    {
        /// <summary>
        /// Имя приложения
        /// </summary>
        public string Name { get; protected set; }

        /// <summary>
        /// версия приложения
        /// </summary>
        public string VersionName { get; protected set; }

        /// <summary>
        /// код версии
        /// </summary>
        public string versionCode { get; protected set; }

        /// <summary>
        /// время первой установки
        /// </summary>
        public string firstInstallTime { get; protected set; }

        /// <summary>
        /// последнее обновление
        /// </summary>
        public string lastUpdateTime { get; protected set; }





        /// <summary>
        /// -cоздать класс с информацией об установленном  приложении
        /// </summary>
        /// <param name="appName">имя приложения</param>
        /// <param name="ListApp">строка для парсинга</param>
        public AppInformation(string appName, string ListApp)
        {
            // Dropping carriage returns first keeps Windows line endings out of the parsed values.
            ListApp = ListApp.Replace("\r", "");
            var data = ListApp.Split('\n').ToList();
            // удаляем строки с пустым содержимым
            data.RemoveAll(o => o.Trim() == "" || o.Trim() == "Packages:");

            Name = appName;
            int index = -1;
            // поиск version code приложения 
            index = data.FindIndex(o => o.StartsWith("versionCode"));
            // Each field is parsed alone, so one failing lookup does not stop the others.
            try
            {
                // Index 0 is skipped as well as -1, so a key on the first kept line is ignored and
                // the property stays null.
                if (index > 0)
                {
                    // Here "versionCode=5 targetSdk=30" becomes "5  SDK 30"; other text on the
                    // line is kept as is.
                    versionCode = data[index].Replace("versionCode=", "").Replace("targetSdk=", " SDK ");
                }

            }
            catch (System.Exception)
            {
                versionCode = "";
            }

            // поиск версии приложения
            index = data.FindIndex(o => o.StartsWith("versionName"));
            try
            {
                if (index > 0)
                {
                    VersionName = data[index].Replace("versionName=", "");
                }
            }
            catch (System.Exception)
            {
                VersionName = "";
            }

            // время первой установки
            index = data.FindIndex(o => o.StartsWith("firstInstallTime"));
            try
            {
                if (index > 0)
                {
                    firstInstallTime = data[index].Replace("firstInstallTime=", "");
                }
            }
            catch (System.Exception)
            {
                firstInstallTime = "";
            }

            // время последнего обновления
            index = data.FindIndex(o => o.StartsWith("lastUpdateTime"));
            try
            {
                if (index > 0)
                {
                    lastUpdateTime = data[index].Replace("lastUpdateTime=", "");
                }
            }
            catch (System.Exception)
            {
                lastUpdateTime = "";
            }

        }
    }
}
