/*
 * Replays a page's ink stroke by stroke. Initalize empties the store, and storePageStrokes copies
 * each stroke's points and drawing attributes from the main window's ink. Play then deletes the
 * page's strokes and re-creates one per timer tick, every 200 ms. Closing the dialog in the middle
 * of a play adds the remaining strokes at once, so the page never stays half drawn.
 */
namespace PenInkEditor
{
	using System;
	using System.Collections;
	using System.Drawing;
	using System.Resources;
	using System.Windows.Forms;
	using Microsoft.Ink;

	/// <summary>
	/// Plays the current page's strokes back one by one, in the order they were written.
	/// </summary>
	public class PlayData : System.Windows.Forms.Form
	{
		/// <summary>
		/// One dialog is shared. instance() builds a new one only when none exists or the last one
		/// was closed and disposed.
		/// </summary>
		private static PlayData m_instance;
		private ArrayList m_points = new ArrayList();
		private ArrayList m_attributes = new ArrayList();
		/// <summary>
		/// Holds -1 until Play is pressed, then the index of the next stroke to add. It equals the
		/// stroke count once play has ended.
		/// </summary>
		private int m_played;
		private string m_messageNotAllPlayed = "You did not play all the data.";

		private System.Windows.Forms.Label labelNote;
		private System.Windows.Forms.Label labelData;
		private System.Windows.Forms.ProgressBar progressBarData;
		private System.Windows.Forms.Button buttonPlay;
		private System.Windows.Forms.Button buttonClose;
		private System.Windows.Forms.Timer timerPlay;

		protected PlayData()
		{
			InitializeComponent();
		}

		public static PlayData instance()
		{
			if (m_instance == null || m_instance.IsDisposed)
			{
				m_instance = new PlayData();
			}
			return m_instance;
		}

		public void loadLangauge(string languageFile)
		{
			ResourceManager rm = new ResourceManager(languageFile, ProductInfo.m_AboutDlgAsm);
			this.Text = rm.GetString("PlayData");
			labelNote.Text = rm.GetString("Note") + " " + rm.GetString("PlayDataNoteText");
			labelData.Text = rm.GetString("labelData");
			buttonPlay.Text = rm.GetString("PlayData");
			buttonClose.Text = rm.GetString("buttonOK");
			m_messageNotAllPlayed = rm.GetString("messageboxYouDidntPlayAllData");
			// The direction is copied from the main window, which ResourceLoaderForm1.Load sets
			// from the language list.
			this.RightToLeft = Form1.instance().RightToLeft;
		}

		public void Initalize()
		{
			timerPlay.Stop();
			m_points.Clear();
			m_attributes.Clear();
			m_played = -1;
			buttonPlay.Enabled = true;
		}

		/// <summary>
		/// Keeps the strokes of the current page, to play them.
		/// </summary>
		public void storePageStrokes()
		{
			// Appends without clearing, so Initalize must run first or each stroke is stored
			// twice.
			foreach (Stroke stroke in Form1.instance().m_scribble.Ink.Strokes)
			{
				m_points.Add(stroke.GetPoints());
				m_attributes.Add(stroke.DrawingAttributes);
			}
			// On an empty page the bar's maximum is kept at 1 instead of 0.
			progressBarData.Maximum = Math.Max(1, m_points.Count);
			progressBarData.Value = 0;
		}

		private void buttonPlay_Click(object sender, System.EventArgs e)
		{
			Ink ink = Form1.instance().m_scribble.Ink;
			ink.DeleteStrokes(ink.Strokes);
			Form1.instance().m_scribble.Refresh();
			m_played = 0;
			buttonPlay.Enabled = false;
			timerPlay.Start();
		}

		private void timerPlay_Tick(object sender, System.EventArgs e)
		{
			if (m_played >= m_points.Count)
			{
				timerPlay.Stop();
				buttonPlay.Enabled = true;
				return;
			}
			// Adds the stroke at m_played, then advances the index. With 3 strokes the ticks add
			// strokes 0, 1 and 2 and move the bar to 1, 2 and 3; the fourth tick stops the timer.
			addStroke(m_played++);
			progressBarData.Value = m_played;
			Form1.instance().m_scribble.Refresh();
		}

		private void addStroke(int index)
		{
			Stroke stroke = Form1.instance().m_scribble.Ink.CreateStroke((Point[])m_points[index]);
			stroke.DrawingAttributes = (DrawingAttributes)m_attributes[index];
		}

		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			timerPlay.Stop();
			// Only a play that started and did not finish warns and completes. Before Play (-1) or
			// after the end, nothing is added.
			if (m_played >= 0 && m_played < m_points.Count)
			{
				MessageBox.Show(this, m_messageNotAllPlayed, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
				while (m_played < m_points.Count)
				{
					addStroke(m_played++);
				}
			}
			base.OnFormClosing(e);
		}

		private void InitializeComponent()
		{
			this.labelNote = new System.Windows.Forms.Label();
			this.labelData = new System.Windows.Forms.Label();
			this.progressBarData = new System.Windows.Forms.ProgressBar();
			this.buttonPlay = new System.Windows.Forms.Button();
			this.buttonClose = new System.Windows.Forms.Button();
			this.timerPlay = new System.Windows.Forms.Timer();
			this.SuspendLayout();
			// 
			// labelNote
			// 
			this.labelNote.Location = new System.Drawing.Point(12, 9);
			this.labelNote.Name = "labelNote";
			this.labelNote.Size = new System.Drawing.Size(300, 32);
			this.labelNote.Text = "Note: Plays the pen's data back, stroke by stroke.";
			// 
			// labelData
			// 
			this.labelData.Location = new System.Drawing.Point(12, 48);
			this.labelData.Name = "labelData";
			this.labelData.Size = new System.Drawing.Size(60, 20);
			this.labelData.Text = "Data:";
			// 
			// progressBarData
			// 
			this.progressBarData.Location = new System.Drawing.Point(76, 46);
			this.progressBarData.Name = "progressBarData";
			this.progressBarData.Size = new System.Drawing.Size(236, 20);
			// 
			// buttonPlay
			// 
			this.buttonPlay.Location = new System.Drawing.Point(156, 80);
			this.buttonPlay.Name = "buttonPlay";
			this.buttonPlay.Size = new System.Drawing.Size(75, 23);
			this.buttonPlay.TabIndex = 0;
			this.buttonPlay.Text = "Play";
			this.buttonPlay.Click += new System.EventHandler(this.buttonPlay_Click);
			// 
			// buttonClose
			// 
			this.buttonClose.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonClose.Location = new System.Drawing.Point(237, 80);
			this.buttonClose.Name = "buttonClose";
			this.buttonClose.Size = new System.Drawing.Size(75, 23);
			this.buttonClose.TabIndex = 1;
			this.buttonClose.Text = "OK";
			// 
			// timerPlay
			// 
			this.timerPlay.Interval = 200;
			this.timerPlay.Tick += new System.EventHandler(this.timerPlay_Tick);
			// 
			// PlayData
			// 
			this.CancelButton = this.buttonClose;
			this.ClientSize = new System.Drawing.Size(324, 115);
			this.Controls.Add(this.labelNote);
			this.Controls.Add(this.labelData);
			this.Controls.Add(this.progressBarData);
			this.Controls.Add(this.buttonPlay);
			this.Controls.Add(this.buttonClose);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "PlayData";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Play Data";
			this.ResumeLayout(false);
		}
	}
}
