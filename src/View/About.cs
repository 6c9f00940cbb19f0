/*
 * Fills the About dialog with the product version and the configured website address, and passes
 * the link's text to AboutBusiness to open when clicked.
 */
using System;
using System.Configuration;
using System.Windows.Forms;
using Touhou_Doujin_Reader.Controller;

namespace Touhou_Doujin_Reader.View
{
    /// <summary>
    /// Credits and version number, with a link to the doujin site.
    /// </summary>
    public partial class About : Form
    {
        public About()
        {
            this.InitializeComponent();
            this.VersionLabel.Text = "Version " + Application.ProductVersion;
            // The shown text is also the address opened on click, so this one setting decides
            // both.
            this.SiteLink.Text = ConfigurationManager.AppSettings["WebsiteLocation"];
        }

        private void SiteLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            AboutBusiness.GetInstance().OpenLink(this.SiteLink.Text);
        }
    }
}
