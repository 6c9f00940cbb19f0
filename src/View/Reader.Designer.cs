using System.Resources;
using System.ComponentModel;
using System.Drawing;
using System;
using System.Windows.Forms;
namespace Touhou_Doujin_Reader.View
{
    partial class Reader
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.PicturePage = new Cyotek.Windows.Forms.ImageBox();
            this.BackButton = new System.Windows.Forms.Button();
            this.FwdButton = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.TotalPages = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.NumberPages = new System.Windows.Forms.TextBox();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // PicturePage
            // 
            this.PicturePage.AutoScroll = true;
            this.PicturePage.AutoSize = false;
            this.PicturePage.TabStop = false;
            this.PicturePage.TabIndex = 0;
            this.PicturePage.Dock = DockStyle.Fill;
            this.PicturePage.Location = new Point(10, 50);
            this.PicturePage.Name = "PicturePage";
            this.PicturePage.Size = new System.Drawing.Size(454, 337);
            
            // 
            // BackButton
            // 
            this.BackButton.Location = new System.Drawing.Point(3, 3);
            this.BackButton.Name = "BackButton";
            this.BackButton.Size = new System.Drawing.Size(75, 23);
            this.BackButton.TabIndex = 1;
            this.BackButton.Text = "<--";
            this.BackButton.UseVisualStyleBackColor = true;
            this.BackButton.Click += new System.EventHandler(this.BackButton_Click);
            // 
            // FwdButton
            // 
            this.FwdButton.Location = new System.Drawing.Point(166, 3);
            this.FwdButton.Name = "FwdButton";
            this.FwdButton.Size = new System.Drawing.Size(75, 23);
            this.FwdButton.TabIndex = 2;
            this.FwdButton.Text = "-->";
            this.FwdButton.UseVisualStyleBackColor = true;
            this.FwdButton.Click += new System.EventHandler(this.FwdButton_Click);
            // 
            // panel1
            // 
            this.panel1.Anchor = AnchorStyles.Top;
            this.panel1.Controls.Add(this.NumberPages);
            this.panel1.Controls.Add(this.TotalPages);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.FwdButton);
            this.panel1.Controls.Add(this.BackButton);
            this.panel1.Location = new System.Drawing.Point(115, 13);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(245, 31);
            this.panel1.TabIndex = 3;
            // 
            // TotalPages
            // 
            this.TotalPages.AutoSize = true;
            this.TotalPages.Location = new System.Drawing.Point(141, 8);
            this.TotalPages.Name = "TotalPages";
            this.TotalPages.Size = new System.Drawing.Size(19, 13);
            this.TotalPages.TabIndex = 5;
            this.TotalPages.Text = "40";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(123, 8);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(12, 13);
            this.label1.TabIndex = 3;
            this.label1.Text = "/";
            // 
            // panel2
            // 
            this.panel2.AutoScroll = true;
            this.panel2.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.panel2.Controls.Add(this.PicturePage);
            this.panel2.Controls.Add(this.panel1);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.MaximumSize = new System.Drawing.Size(100000, 100000);
            this.panel2.MinimumSize = new System.Drawing.Size(100, 100);
            this.panel2.Name = "panel2";
            this.panel2.Padding = new System.Windows.Forms.Padding(10, 50, 10, 10);
            this.panel2.Size = new System.Drawing.Size(474, 397);
            this.panel2.TabIndex = 0;
            // 
            // NumberPages
            // 
            this.NumberPages.Location = new System.Drawing.Point(84, 5);
            this.NumberPages.Name = "NumberPages";
            this.NumberPages.Size = new System.Drawing.Size(33, 20);
            this.NumberPages.TabIndex = 6;
            this.NumberPages.Text = "10";
            this.NumberPages.TextChanged += new System.EventHandler(this.NumberPages_TextChanged);
            // 
            // Reader
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(474, 397);
            this.Controls.Add(this.panel2);
            this.Name = "Reader";
            this.Text = "Reader";
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

       private Cyotek.Windows.Forms.ImageBox PicturePage;
       private Button BackButton;
       private Button FwdButton;
       private Panel panel1;
       private Panel panel2;
       private Label label1;
       private Label TotalPages;
       private TextBox NumberPages;
       private Touhou_Doujin_Reader.Controller.ReaderBusiness BusinessLayer;

    }
}
