namespace PELLABEX.AboutDlgP1
{
    using System;
    using System.Diagnostics;
    using System.Drawing;
    using System.Windows.Forms;

    public class frmAbout : Form
    {
        public Label labelVersion;
        public LinkLabel linkLabelPellabex;
        private Button buttonOK;
        private System.ComponentModel.Container components = null;

        public frmAbout()
        {
            this.InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.labelVersion = new Label();
            this.linkLabelPellabex = new LinkLabel();
            this.buttonOK = new Button();
            this.SuspendLayout();
            // 
            // labelVersion
            // 
            this.labelVersion.Location = new Point(16, 16);
            this.labelVersion.Name = "labelVersion";
            this.labelVersion.Size = new Size(264, 24);
            this.labelVersion.TabIndex = 0;
            this.labelVersion.Text = "Version";
            // 
            // linkLabelPellabex
            // 
            this.linkLabelPellabex.Location = new Point(16, 48);
            this.linkLabelPellabex.Name = "linkLabelPellabex";
            this.linkLabelPellabex.Size = new Size(264, 24);
            this.linkLabelPellabex.TabIndex = 1;
            this.linkLabelPellabex.TabStop = true;
            this.linkLabelPellabex.Text = "http://www.pellabex.com";
            this.linkLabelPellabex.LinkClicked += new LinkLabelLinkClickedEventHandler(this.linkLabelPellabex_LinkClicked);
            // 
            // buttonOK
            // 
            this.buttonOK.DialogResult = DialogResult.OK;
            this.buttonOK.Location = new Point(205, 88);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new Size(75, 24);
            this.buttonOK.TabIndex = 2;
            this.buttonOK.Text = "OK";
            // 
            // frmAbout
            // 
            this.AcceptButton = this.buttonOK;
            this.CancelButton = this.buttonOK;
            this.ClientSize = new Size(296, 128);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.linkLabelPellabex);
            this.Controls.Add(this.labelVersion);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Icon = new Icon(typeof(frmAbout), "pellabex.ico");
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmAbout";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "About";
            this.ResumeLayout(false);
        }

        private void linkLabelPellabex_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                this.linkLabelPellabex.LinkVisited = true;
                Process.Start(this.linkLabelPellabex.Text);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }
    }
}
