using System;

namespace ADBToolLib
{
    public class FileSize
    {
        /// <summary>
        /// Размер файла
        /// </summary>
        public string size;

        /// <summary>
        /// Имя файла
        /// </summary>
        public string name;

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="row">входная строка</param>
        public FileSize(string row)
        {
            // Expects "size<TAB>name"; a row with no tab leaves size "0" and the whole row as
            // name.
            try
            {
                string[] data = row.Split('\t');
                size = data[0];
                name = data[1];
            }
            catch
            {
                size = "0";
                // A null row also lands here, leaving name null.
                name = row;
            }
        }

    }
}
