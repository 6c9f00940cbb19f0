/*
 * Shows a progress bar window for one doujin download: each constructor builds a
 * DownloadProgressBusiness, hooks the WebClient's progress and completion events to the form, then
 * starts the download. The bar follows the reported percentage and the window closes when the
 * download ends.
 */
using System;
using System.ComponentModel;
using System.Net;
using System.Windows.Forms;
using Touhou_Doujin_Reader.Controller;
using Touhou_Doujin_Reader.Model.Domain;

namespace Touhou_Doujin_Reader.View
{
    public partial class DownloadProgress : Form
    {
        public WebClient Client;
        DownloadProgressBusiness Business;

        public String DownloadPath
        {
            get { return this.Business.TempPath; }
        }
        public DownloadProgress(DownloadData data, WebClient client)
        {
            this.InitializeComponent();
            this.Text = "Downloading " + data.DoujinName + "...";
            this.Business = new DownloadProgressBusiness(data, client);
            this.Client = client;

            // Handlers are attached before GetDoujin starts the download so that no event is
            // missed.
            this.Client.DownloadProgressChanged += new DownloadProgressChangedEventHandler(this.ProgressChanged);
            this.Client.DownloadFileCompleted += new AsyncCompletedEventHandler(this.DownloadFinished);
            this.Business.GetDoujin();
        }
        public DownloadProgress(String doujin, WebClient client, String path)
        {
            this.InitializeComponent();
            this.Text = "Downloading " + doujin + "...";
            this.Business = new DownloadProgressBusiness(doujin, client, path);
            this.Client = client;

            this.Client.DownloadProgressChanged += new DownloadProgressChangedEventHandler(this.ProgressChanged);
            this.Client.DownloadFileCompleted += new AsyncCompletedEventHandler(this.DownloadFinished);
            this.Business.GetDoujin();

        }

        private void ProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            // ProgressPercentage runs 0 to 100, matching the bar's default range.
            this.Progress.Value = e.ProgressPercentage;
        }

        private void DownloadFinished(object sender, AsyncCompletedEventArgs e)
        {
            // Closes whether the download succeeded, failed or was cancelled; the event's Error is
            // not inspected.
            Close();
        }
    }
}
