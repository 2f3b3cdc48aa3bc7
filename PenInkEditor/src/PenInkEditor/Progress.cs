namespace PenInkEditor
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;

	/// <summary>
	/// Shows how much of a pen file has been imported; the importer closes it at the end of the data.
	/// </summary>
	public class Progress : System.Windows.Forms.Form
	{
		private System.Windows.Forms.ProgressBar progressBar1;

		public Progress()
		{
			InitializeComponent();
		}

		/// <summary>
		/// The part done, in percent.
		/// </summary>
		public int Complete
		{
			get { return progressBar1.Value; }
			set
			{
				// Out-of-range values are clamped, e.g. 130 shows as 100, because ProgressBar
				// throws for a Value outside Minimum to Maximum.
				progressBar1.Value = Math.Max(0, Math.Min(100, value));
				// Repaints at once so the bar moves while the import keeps the UI thread busy.
				progressBar1.Refresh();
			}
		}

		private void InitializeComponent()
		{
			this.progressBar1 = new System.Windows.Forms.ProgressBar();
			this.SuspendLayout();
			// 
			// progressBar1
			// 
			this.progressBar1.Location = new System.Drawing.Point(12, 12);
			this.progressBar1.Name = "progressBar1";
			this.progressBar1.Size = new System.Drawing.Size(300, 23);
			this.progressBar1.TabIndex = 0;
			// 
			// Progress
			// 
			this.ClientSize = new System.Drawing.Size(324, 47);
			this.Controls.Add(this.progressBar1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Progress";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Progress";
			this.ResumeLayout(false);
		}
	}
}
