/*
 * Main window: it lists doujins, filters them, and opens, downloads or imports them. It shares one
 * MainWindowBusiness and its offlineMode flag, which is set only in the constructor. The
 * constructor tries the website listing first and falls back to savedlist.dat. Reading follows one
 * of two paths. If the extracted folder already exists, DownloadCompleted is called directly;
 * otherwise a WebClient and DownloadProgress form are created, and DownloadCompleted runs when the
 * client raises DownloadFileCompleted. DownloadCompleted expects the DownloadData as the event's
 * UserState and opens a Reader with it.
 */
using System;
using System.Windows.Forms;
using Touhou_Doujin_Reader.Controller;
using Touhou_Doujin_Reader.View;
using Touhou_Doujin_Reader.Model.Domain;
using System.Net;
using System.ComponentModel;
using System.IO;
using Ionic.Zip;

namespace Touhou_Doujin_Reader
{
    /// <summary>
    /// Main class of the application.
    /// </summary>
    public class Main : Form
    {
        #region Business Logic
        /// <summary>
        /// Object that contains all the logic to retrieve the Doujins from the Doujin server, and manipulate files.
        /// </summary>
        private MainWindowBusiness Business = new MainWindowBusiness();

        /// <summary>
        /// Replaced by a new client each time Read or Download starts a download, so it only refers
        /// to the latest one.
        /// </summary>
        private WebClient DLClient;
        #endregion

        #region UI Objects

        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Holds doujin names as strings; FilterList and SaveList in MainWindowBusiness treat each
        /// item as a string.
        /// </summary>
        private System.Windows.Forms.ListBox DoujinList;
        private System.Windows.Forms.NotifyIcon notifyIcon1;
        private System.Windows.Forms.Button ReadButton;
        private System.Windows.Forms.Button QuitButton;
        private System.Windows.Forms.Button AboutButton;
        private System.Windows.Forms.Button UpdateButton;
        private System.Windows.Forms.Button DownloadButton;
        private System.Windows.Forms.Button Randomness;
        private System.Windows.Forms.TextBox FilterBox;
        private System.Windows.Forms.Label label1;
        /// <summary>
        /// Its text is one of the strings produced by DoujinLocationTypeConverter, and is mapped
        /// back to the enum when the list is updated.
        /// </summary>
        private System.Windows.Forms.ComboBox InternetLocalChoice;
        private System.Windows.Forms.Button ChangeFolderButton;
        #endregion

        /// <summary>
        /// Default constructor of the class Main.
        /// </summary>
        public Main()
        {
            InitializeComponent();

            try
            {
                // Reads conf.xml again, or creates the default "Touhou Doujins" folder setup; the
                // business object's constructor has already run this once.
                Business.LoadConfig();

                // Fills the list from the website listing, and rewrites savedlist.dat only when at
                // least one link matched. A WebException from here switches the window to offline
                // mode.
                Business.RetrieveDoujins(DoujinList.Items);
                Business.offlineMode = false;
            }
            catch (WebException we)
            {
                MessageBox.Show("Cannot create a connection to Gensokyo.org : " + we.Message, "Switching to offline mode", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                
                Business.offlineMode = true;

                try
                {
                    // Reloads the last online list that RetrieveDoujins saved to savedlist.dat.
                    Business.RetrieveDoujinsListOffline(DoujinList);
                }
                catch (Exception e)
                {
                    MessageBox.Show("Couldn't read file savelist.dat. Cannot retrieve the last list of Doujin items.", "An error occurred...");
                    // Rethrowing lets the exception leave the constructor, so the main window is
                    // not built without a list.
                    throw e;
                }
            }

            // Separate downloads need the network, so the button stays disabled for the whole
            // session once offline.
            DownloadButton.Enabled = !Business.offlineMode;

            //Fill the combo choice with the locations available, and default selects internet mode
            foreach (DoujinLocationType element in Enum.GetValues(typeof(DoujinLocationType)))
            {
                InternetLocalChoice.Items.Add(DoujinLocationTypeConverter.GetString(element));
            }

            // On a DropDownList combo this selects the matching item. That raises
            // SelectedIndexChanged, which runs UpdateButton_Click and reloads the list once more.
            InternetLocalChoice.Text = DoujinLocationTypeConverter.GetString(DoujinLocationType.Internet);
        }

        /// <summary>
        /// Quit the application
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void QuitButton_Click(object sender, EventArgs e)
        {
            Application.Exit();
        }

        /// <summary>
        /// Order a list update.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void UpdateButton_Click(object sender, EventArgs e)
        {
            //Enumerate depending of which type of location is chosen
            DoujinList.Items.Clear();

            if (DoujinLocationTypeConverter.GetType(InternetLocalChoice.Text) == DoujinLocationType.Internet)
            {
                // offlineMode never changes after the constructor, so once offline the Internet
                // choice keeps showing the saved list.
                if (Business.offlineMode == false)
                {
                    //It uses the Business object to know which URL to use
                    Business.RetrieveDoujins(DoujinList.Items);              
                }
                else
                {
                    // A missing or unreadable savedlist.dat is reported and then rethrown out of
                    // the event handler.
                    try
                    {
                        // In offline mode the Internet choice shows the last online list, from
                        // savedlist.dat.
                        Business.RetrieveDoujinsListOffline(DoujinList);
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show("Couldn't read file savelist.dat. Cannot retrieve the last list of Doujin items.", "An error occurred...");
                        throw ex;
                    }
                }
            }
            else
            {
                // Scans the configured folder for valid doujin archives, rewrites locallist.dat
                // and fills the list from it.
                Business.RetrieveDoujinsLocally(DoujinList.Items);
            }
        }

        /// <summary>
        /// Start a download of the doujin file chosen by the user and then opens it.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void ReadButton_Click(object sender, EventArgs e)
        {
            // Also reached from a double-click and from Randomness_Click, where nothing may be
            // selected.
            if (DoujinList.SelectedItem == null)
            {
                MessageBox.Show("Please select a Doujin !", "Not working !");
                return;
            }

            // LocalPath always ends with a directory separator (LoadConfig and SaveNewPath add
            // it), so the converted file name can be appended directly.
            string filePath = Business.LocalPath + DoujinNameConverter.GetInstance().ConvertDoujinToFileName(DoujinList.SelectedItem.ToString());

            DownloadData data = new DownloadData(DoujinList.SelectedItem.ToString(), filePath);

            // The extraction folder is the archive path with ".zip" removed, matching the folder
            // ReaderBusiness extracts into. If it exists, no download is needed.
            if (Directory.Exists(data.DoujinPath.Replace(".zip", "")))
            {
                data.IsExtracted = true;
                // Reuses the completion handler, passing the data as UserState exactly as a
                // finished download would.
                DownloadCompleted(this, new AsyncCompletedEventArgs(null, false, data));
                return;
            }

            data.IsExtracted = false;

            //if we are already in offline mode we reveal that this doujin is unfortunately non-existent
            if (Business.offlineMode == true)
            {
                // Without a network connection only already extracted doujins can be opened.
                MessageBox.Show("No doujin can be downloaded in offline mode. Please select a doujin that you have already downloaded.");
                return;
            }

            //There's no issue with loading the same  File again, as we check if it's there already.
            DLClient = new WebClient();

            //When the download is completed, this part of code is going to be called.
            DLClient.DownloadFileCompleted += new System.ComponentModel.AsyncCompletedEventHandler(DownloadCompleted);

            //Form for showing the progress.
            DownloadProgress form = new DownloadProgress(data, DLClient);
            // DownloadCompleted reads the DownloadData back from the event's UserState, so the
            // download must carry this data as its user state.
            form.Visible = true;
        }

        /// <summary>
        /// Download the doujin but doesn't open it.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void DownloadButton_Click(object sender, EventArgs e)
        {
            if (DoujinList.SelectedItem == null)
            {
                MessageBox.Show("Please select a Doujin !", "Not working !");
                return;
            }

            // The chosen folder is handed to DownloadProgress as the target for this separate
            // download.
            FolderBrowserDialog path = new FolderBrowserDialog();

            if (path.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    //There's no issue with loading the same  File again, as we check if it's there already.
                    DLClient = new WebClient();

                    // The handler is empty, so a download started here never opens a Reader
                    // window.
                    DLClient.DownloadFileCompleted += new AsyncCompletedEventHandler(delegate(object ender, AsyncCompletedEventArgs eer) { });

                    //Form for showing the progress.
                    DownloadProgress form = new DownloadProgress(DoujinList.SelectedItem.ToString(), DLClient, path.SelectedPath);
                    form.Visible = true;
                }
                catch (Exception e2)
                {
                    // Errors from creating the client or the progress form are shown instead of
                    // closing the window.
                    MessageBox.Show(e2.Message, "An error has occurred...");
                }
            }
        }

        /// <summary>
        /// Code Called when the download is completed. It unzips the file and open a Reader window.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void DownloadCompleted(object sender, AsyncCompletedEventArgs e)
        {
            // Is null when UserState is not a DownloadData.
            DownloadData data = e.UserState as DownloadData;
            try
            {
                // Any exception from building the Reader window, such as a missing or corrupted
                // archive, is shown in a message box.
                Reader reader = new Reader(data);
                reader.Visible = true;
            }
            catch (Exception ee)
            {
                MessageBox.Show(ee.Message, "An error has occurred...");
            }
        }

        /// <summary>
        /// Shows the "About" dialogue. (Credits and version number)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void AboutButton_Click(object sender, EventArgs e)
        {
            About InformationForm = new About();
            InformationForm.Visible = true;
        }

        /// <summary>
        /// Select a random Doujin inside the list of Doujins found.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void Randomness_Click(object sender, EventArgs e)
        {
            // ReadButton_Click ignores its event arguments, so passing null is harmless. If
            // nothing ends up selected, it only shows the "Please select" message.
            RandomnessBusiness.GetInstance().SelectRandomDoujin(DoujinList);

            //Simulates a double-click
            ReadButton_Click(this, null);
        }

        /// <summary>
        /// Refreshes the list and filter it.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void FilterBox_TextChanged(object sender, EventArgs e)
        {
            // The filter always starts again from savedlist.dat, whatever the Internet/Local
            // choice is.
            DoujinList.Items.Clear();

            Business.RetrieveDoujinsListOffline(DoujinList);
            // Matching is a case-insensitive substring test on the trimmed text. For example, "
            // Reimu " becomes "reimu"; an empty or blank filter keeps every item.
            Business.FilterList(DoujinList.Items, FilterBox.Text);
        }

        /// <summary>
        /// Updates the list with the appropriate type of list when the user selects the value.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void InternetLocalChoice_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Switching the location type reloads the list from that source.
            UpdateButton_Click(sender, e);
        }

        /// <summary>
        /// Handles Drag&amp;Drop.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void Main_DragDrop(object sender, DragEventArgs e)
        {
            // Only the first dropped file is opened. Main_DragEnter has already refused drops that
            // are not all .zip files.
            string file = ((string[])e.Data.GetData(DataFormats.FileDrop))[0];
            // The dropped file's full path becomes DoujinPath, so the archive is extracted next to
            // it, into a folder named after it without ".zip".
            DownloadData data = new DownloadData(DoujinNameConverter.GetInstance().ConvertFileToDoujinName(Path.GetFileName(file)), file);

            DownloadCompleted(this, new AsyncCompletedEventArgs(null, false, data));
        }

        /// <summary>
        /// Accepts a drop of doujin archives (.zip files) only.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void Main_DragEnter(object sender, DragEventArgs e)
        {
            string[] files = e.Data.GetData(DataFormats.FileDrop) as string[];
            // EndsWith here is case-sensitive, so "Book.ZIP" is refused while "Book.zip" is
            // accepted. A drop with no file list is also refused.
            e.Effect = files != null && Array.TrueForAll(files, f => f.EndsWith(".zip")) ? DragDropEffects.Copy : DragDropEffects.None;
        }

        void ChangeFolderButton_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog path = new FolderBrowserDialog();
            // The dialog opens at the current doujin folder.
            path.SelectedPath = Business.LocalPath;

            DialogResult result = path.ShowDialog();

            if (result == DialogResult.OK)
            {
                // SaveNewPath adds a trailing separator and writes conf.xml at once; the list
                // shown is not refreshed.
                Business.SaveNewPath(path.SelectedPath);
            }
        }

        void Main_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Writes the current configuration to conf.xml each time the window closes.
            Business.SavePath();
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Disposes the designer container, which owns notifyIcon1.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Besides layout, this wires every handler, including the list's double-click to
        /// ReadButton_Click, and enables drag and drop on the form.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Main));
            this.DoujinList = new System.Windows.Forms.ListBox();
            this.notifyIcon1 = new System.Windows.Forms.NotifyIcon(this.components);
            this.ReadButton = new System.Windows.Forms.Button();
            this.QuitButton = new System.Windows.Forms.Button();
            this.AboutButton = new System.Windows.Forms.Button();
            this.UpdateButton = new System.Windows.Forms.Button();
            this.DownloadButton = new System.Windows.Forms.Button();
            this.Randomness = new System.Windows.Forms.Button();
            this.FilterBox = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.InternetLocalChoice = new System.Windows.Forms.ComboBox();
            this.ChangeFolderButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // DoujinList
            // 
            this.DoujinList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.DoujinList.FormattingEnabled = true;
            this.DoujinList.Location = new System.Drawing.Point(13, 13);
            this.DoujinList.Name = "DoujinList";
            this.DoujinList.Size = new System.Drawing.Size(395, 238);
            this.DoujinList.TabIndex = 0;
            this.DoujinList.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.ReadButton_Click);
            // 
            // notifyIcon1
            // 
            this.notifyIcon1.Text = "notifyIcon1";
            this.notifyIcon1.Visible = true;
            // 
            // ReadButton
            // 
            this.ReadButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.ReadButton.Location = new System.Drawing.Point(414, 12);
            this.ReadButton.Name = "ReadButton";
            this.ReadButton.Size = new System.Drawing.Size(122, 23);
            this.ReadButton.TabIndex = 1;
            this.ReadButton.Text = "Read";
            this.ReadButton.UseVisualStyleBackColor = true;
            this.ReadButton.Click += new System.EventHandler(this.ReadButton_Click);
            // 
            // QuitButton
            // 
            this.QuitButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.QuitButton.Location = new System.Drawing.Point(415, 258);
            this.QuitButton.Name = "QuitButton";
            this.QuitButton.Size = new System.Drawing.Size(121, 23);
            this.QuitButton.TabIndex = 2;
            this.QuitButton.Text = "Quit";
            this.QuitButton.UseVisualStyleBackColor = true;
            this.QuitButton.Click += new System.EventHandler(this.QuitButton_Click);
            // 
            // AboutButton
            // 
            this.AboutButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.AboutButton.Location = new System.Drawing.Point(414, 228);
            this.AboutButton.Name = "AboutButton";
            this.AboutButton.Size = new System.Drawing.Size(122, 23);
            this.AboutButton.TabIndex = 3;
            this.AboutButton.Text = "About...";
            this.AboutButton.UseVisualStyleBackColor = true;
            this.AboutButton.Click += new System.EventHandler(this.AboutButton_Click);
            // 
            // UpdateButton
            // 
            this.UpdateButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.UpdateButton.Location = new System.Drawing.Point(415, 129);
            this.UpdateButton.Name = "UpdateButton";
            this.UpdateButton.Size = new System.Drawing.Size(121, 23);
            this.UpdateButton.TabIndex = 4;
            this.UpdateButton.Text = "Update list";
            this.UpdateButton.UseVisualStyleBackColor = true;
            this.UpdateButton.Click += new System.EventHandler(this.UpdateButton_Click);
            // 
            // DownloadButton
            // 
            this.DownloadButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.DownloadButton.Location = new System.Drawing.Point(414, 41);
            this.DownloadButton.Name = "DownloadButton";
            this.DownloadButton.Size = new System.Drawing.Size(122, 23);
            this.DownloadButton.TabIndex = 5;
            this.DownloadButton.Text = "Download";
            this.DownloadButton.UseVisualStyleBackColor = true;
            this.DownloadButton.Click += new System.EventHandler(this.DownloadButton_Click);
            // 
            // Randomness
            // 
            this.Randomness.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.Randomness.Location = new System.Drawing.Point(414, 70);
            this.Randomness.Name = "Randomness";
            this.Randomness.Size = new System.Drawing.Size(122, 23);
            this.Randomness.TabIndex = 6;
            this.Randomness.Text = "Randomness !";
            this.Randomness.UseVisualStyleBackColor = true;
            this.Randomness.Click += new System.EventHandler(this.Randomness_Click);
            // 
            // FilterBox
            // 
            this.FilterBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.FilterBox.Location = new System.Drawing.Point(86, 261);
            this.FilterBox.Name = "FilterBox";
            this.FilterBox.Size = new System.Drawing.Size(322, 20);
            this.FilterBox.TabIndex = 7;
            this.FilterBox.TextChanged += new System.EventHandler(this.FilterBox_TextChanged);
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 264);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(68, 13);
            this.label1.TabIndex = 8;
            this.label1.Text = "Filter results :";
            // 
            // InternetLocalChoice
            // 
            this.InternetLocalChoice.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.InternetLocalChoice.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.InternetLocalChoice.FormattingEnabled = true;
            this.InternetLocalChoice.Location = new System.Drawing.Point(415, 158);
            this.InternetLocalChoice.Name = "InternetLocalChoice";
            this.InternetLocalChoice.Size = new System.Drawing.Size(121, 21);
            this.InternetLocalChoice.TabIndex = 9;
            this.InternetLocalChoice.SelectedIndexChanged += new System.EventHandler(this.InternetLocalChoice_SelectedIndexChanged);
            // 
            // ChangeFolderButton
            // 
            this.ChangeFolderButton.Location = new System.Drawing.Point(414, 100);
            this.ChangeFolderButton.Name = "ChangeFolderButton";
            this.ChangeFolderButton.Size = new System.Drawing.Size(122, 23);
            this.ChangeFolderButton.TabIndex = 10;
            this.ChangeFolderButton.Text = "Change folder...";
            this.ChangeFolderButton.UseVisualStyleBackColor = true;
            this.ChangeFolderButton.Click += new System.EventHandler(this.ChangeFolderButton_Click);
            // 
            // Main
            // 
            this.AllowDrop = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(544, 285);
            this.Controls.Add(this.ChangeFolderButton);
            this.Controls.Add(this.InternetLocalChoice);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.FilterBox);
            this.Controls.Add(this.Randomness);
            this.Controls.Add(this.DownloadButton);
            this.Controls.Add(this.UpdateButton);
            this.Controls.Add(this.AboutButton);
            this.Controls.Add(this.QuitButton);
            this.Controls.Add(this.ReadButton);
            this.Controls.Add(this.DoujinList);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(560, 323);
            this.Name = "Main";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Text = "Touhou Doujin Reader";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Main_FormClosing);
            this.DragDrop += new System.Windows.Forms.DragEventHandler(this.Main_DragDrop);
            this.DragEnter += new System.Windows.Forms.DragEventHandler(this.Main_DragEnter);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
