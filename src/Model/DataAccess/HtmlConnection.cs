/*
 * Wraps HTTP access: fetching a page as a string, and downloading a file either synchronously or
 * asynchronously on a given WebClient. GetInstance creates its one instance under a lock, so
 * concurrent first calls build only one.
 */
using System;
using System.IO;
using System.Net;
using Touhou_Doujin_Reader.Model.Domain;

namespace Touhou_Doujin_Reader.Model.DataAccess
{
    public class HtmlConnection
    {
        private static HtmlConnection Instance;
        private static readonly object padlock = new object();

        private HtmlConnection()
        {
        }

        public static HtmlConnection GetInstance()
        {
            lock (padlock)
            {
                if (Instance == null)
                {
                    Instance = new HtmlConnection();
                }
            }
            return Instance;
        }

        public String GetHtml(String url)
        {
            HttpWebRequest myRequest = (HttpWebRequest)WebRequest.Create(url);
            // Blocks until the response arrives; the response and the reader are both disposed
            // once the body has been read.
            using (HttpWebResponse response = (HttpWebResponse)myRequest.GetResponse())
            {
                using (var stream = new StreamReader(response.GetResponseStream()))
                {
                    return stream.ReadToEnd();
                }
            }
        }

        public void GetFile(String url, String file)
        {
            var client = new WebClient();
            client.DownloadFile(url, file);
        }

        public void GetFileAsync(WebClient client, String url, String file)
        {
            // Returns at once; progress and completion are reported through the client's events.
            client.DownloadFileAsync(new Uri(url), file);
        }

        internal void GetFileAsync(WebClient client, String url, DownloadData DoujinData)
        {
            // The DownloadData goes along as the user state, so completion handlers can read it
            // back from the event arguments.
            client.DownloadFileAsync(new Uri(url), DoujinData.DoujinPath, DoujinData);
        }
    }
}
