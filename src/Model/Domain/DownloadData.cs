/*
 * Carries one doujin's title, its local file path and whether it has been extracted; it travels as
 * the user state of an asynchronous download.
 */
using System;

namespace Touhou_Doujin_Reader.Model.Domain
{
    public class DownloadData
    {
        public String DoujinName
        {
            get;
            set;
        }

        public String DoujinPath
        {
            get;
            set;
        }

        public bool IsExtracted
        {
            get;
            set;
        }

        public DownloadData(String name, String path)
        {
            this.DoujinName = name;
            this.DoujinPath = path;
            this.IsExtracted = false;
        }
    }
}
