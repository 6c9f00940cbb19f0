/*
 * Builds the target path for one doujin and starts its asynchronous download through
 * HtmlConnection on a caller-supplied WebClient. The caller attaches progress and completion
 * handlers to that same client, and TempPath exposes where the file lands.
 */
using System;
using System.Configuration;
using System.Net;
using Touhou_Doujin_Reader.Model.DataAccess;
using Touhou_Doujin_Reader.Model.Domain;

namespace Touhou_Doujin_Reader.Controller
{
    public class DownloadProgressBusiness
    {
        DownloadData DoujinData;

        public String TempPath
        {
            get { return this.DoujinData.DoujinPath; }
        }
        /// <summary>
        /// Each constructor replaces this initial client with the one passed in.
        /// </summary>
        public WebClient DLClient = new WebClient();

        public DownloadProgressBusiness(DownloadData data, WebClient client)
        {
            this.DoujinData = data;
            this.DLClient = client;
        }

        public DownloadProgressBusiness(String doujinName, WebClient client, String path)
        {
            // Example: path "C:/dl" and name "Some Title" give "C:/dl/Some_Title.zip".
            var output = path + "/" + DoujinNameConverter.GetInstance().ConvertDoujinToFileName(doujinName);
            this.DoujinData = new DownloadData(doujinName, output);
            this.DLClient = client;
        }

        public void GetDoujin()
        {
            var fileName = DoujinNameConverter.GetInstance().ConvertDoujinToFileName(this.DoujinData.DoujinName);
            // The setting and the file name are joined with no separator, so the setting must end
            // with one.
            var url = ConfigurationManager.AppSettings["WebsiteLocation"] + fileName;

            HtmlConnection.GetInstance().GetFileAsync(this.DLClient, url, this.DoujinData);
        }
    }
}
