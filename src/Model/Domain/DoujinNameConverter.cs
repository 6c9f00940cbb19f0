/*
 * Converts between a doujin title and its zip file name through one lazily created instance.
 */
using System;

namespace Touhou_Doujin_Reader.Model.Domain
{
    public class DoujinNameConverter
    {
        private static DoujinNameConverter Instance;
        private DoujinNameConverter()
        {
        }
        public static DoujinNameConverter GetInstance()
        {
            if (Instance == null)
            {
                Instance = new DoujinNameConverter();
            }
            return Instance;
        }

        public String ConvertDoujinToFileName(string doujin)
        {
            // Example: " Some Title " becomes "Some_Title.zip".
            return doujin.Trim().Replace(" ", "_") + ".zip";
        }

        public String ConvertFileToDoujinName(string file)
        {
            // Underscores in the original title come back as spaces, and every ".zip" is removed,
            // not only the suffix.
            return file.Trim().Replace("_", " ").Replace(".zip", "");
        }
    }
}
