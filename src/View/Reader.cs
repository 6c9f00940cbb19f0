/*
 * Displays a doujin page by page: a ReaderBusiness built from the download data tracks the current
 * page and returns each page's image file, and the form shows that file, keeps the page box
 * showing the 1-based page number, and scrolls back to the top. The back and forward buttons, the
 * percent and apostrophe keys, and typing a number into the page box all move between pages.
 */
using Touhou_Doujin_Reader.Controller;
using Touhou_Doujin_Reader.Model.Domain;

namespace Touhou_Doujin_Reader.View
{
    using System;
    using System.Windows.Forms;

    public partial class Reader : Form
    {
        private Reader()
        {
            this.InitializeComponent();
            // The form sees the keys before the focused control does.
            this.KeyPreview = true;
            // With KeyPreview on, these keys page through the doujin even while the page box has
            // focus.
            this.KeyPress += new KeyPressEventHandler(this.Reader_KeyPress);
        }
        public Reader(DownloadData data) : this()
        {
            this.BusinessLayer = new ReaderBusiness(data);
            this.Text = this.BusinessLayer.DoujinData.DoujinName;
            // PageNumber is 0-based, so page 0 shows as "1"; writing this text can raise
            // TextChanged, which loads that page.
            this.NumberPages.Text = (this.BusinessLayer.PageNumber + 1).ToString();
            this.TotalPages.Text = this.BusinessLayer.TotalPages.ToString();
            this.PicturePage.Image = System.Drawing.Image.FromFile(this.BusinessLayer.GetCurrentPage());
        }

        private void BackButton_Click(object sender, EventArgs e)
        {
            this.ShowPage(this.BusinessLayer.GoToPreviousPage());
            this.NumberPages.Text = (this.BusinessLayer.PageNumber + 1).ToString();

            // Resets the scroll so each new page starts at its top.
            this.PicturePage.VerticalScroll.Value = 0;
            this.PicturePage.VerticalScroll.Value = 0;
        }

        private void FwdButton_Click(object sender, EventArgs e)
        {
            this.ShowPage(this.BusinessLayer.GoToNextPage());
            this.NumberPages.Text = (this.BusinessLayer.PageNumber + 1).ToString();

            this.PicturePage.VerticalScroll.Value = 0;
            this.PicturePage.VerticalScroll.Value = 0;
        }

        /// <summary>
        /// Shows the page image file and disposes the image it replaces.
        /// </summary>
        private void ShowPage(string file)
        {
            var previous = this.PicturePage.Image;
            this.PicturePage.Image = System.Drawing.Image.FromFile(file);
            // No image yet when the constructor writes the first page number.
            previous?.Dispose();
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
        }

        private void NumberPages_TextChanged(object sender, EventArgs e)
        {
            var page = 0;
            // An empty box leaves the page unchanged, so the number can be cleared and retyped.
            if (String.IsNullOrEmpty(NumberPages.Text))
            {
                return;
            }
            try
            {
                page = int.Parse(this.NumberPages.Text);
            }
            catch
            {
                // Non-numeric text is replaced by the current page, e.g. "x" on PageNumber 4
                // becomes "5".
                this.NumberPages.Text = (this.BusinessLayer.PageNumber + 1).ToString();
                return;
            }       
            this.ShowPage(this.BusinessLayer.GoToPage(page));
            // Rewriting the box with the page actually reached raises TextChanged again when it
            // differs from what was typed.
            this.NumberPages.Text = (this.BusinessLayer.PageNumber + 1).ToString();

            this.PicturePage.VerticalScroll.Value = 0;
            this.PicturePage.VerticalScroll.Value = 0;
        }

        private void Reader_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '%')
            {
                this.BackButton_Click(sender, e);
            }
            else if (e.KeyChar == '\'')
            {
                this.FwdButton_Click(sender, e);
            }
        }
    }
}
