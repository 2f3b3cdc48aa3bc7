/*
 * A reused dialog that shows a page with a radio button on each side for where the receiver is
 * clipped. On show it checks the button for Form1's present place and records that place. OK
 * writes the chosen place back to Form1. RotateAngle gives the clockwise turn from the recorded
 * place to the chosen one, and it still holds after close.
 */
namespace PenInkEditor
{
	using System;
	using System.Drawing;
	using System.Resources;
	using System.Windows.Forms;

	/// <summary>
	/// Asks where the receiver is clipped on the page (top, right, bottom or left); the ink is then turned by
	/// the angle between the place it had and the new one.
	/// </summary>
	public class UFDPosition : System.Windows.Forms.Form
	{
		private static UFDPosition m_instance;
		private short m_onOpenPosition;
		private bool m_isApply;

		private System.Windows.Forms.Label lblHeading;
		private System.Windows.Forms.Label lblExplanation;
		public System.Windows.Forms.Label lblInthefuture;
		private System.Windows.Forms.Panel panelPage;
		private System.Windows.Forms.RadioButton[] radioPositions;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonCancel;

		protected UFDPosition()
		{
			InitializeComponent();
		}

		public static UFDPosition instance()
		{
			if (m_instance == null || m_instance.IsDisposed)
			{
				m_instance = new UFDPosition();
			}
			return m_instance;
		}

		/// <summary>
		/// The place chosen: 0 top, 1 right, 2 bottom, 3 left (Form1.WFR_POSITION).
		/// </summary>
		public int ufdCurrentPosition
		{
			// This is -1 if no button is checked. OnShown checks one, and since the buttons share
			// one panel, they exclude each other.
			get { return Array.FindIndex(radioPositions, delegate(RadioButton radio) { return radio.Checked; }); }
		}

		/// <summary>
		/// The place the receiver had when the dialog opened.
		/// </summary>
		public short ufdOnOpenPosition
		{
			get { return m_onOpenPosition; }
		}

		public bool IsApply
		{
			get { return m_isApply; }
		}

		/// <summary>
		/// The angle, clockwise, from the place the receiver had to the place chosen.
		/// </summary>
		public int RotateAngle
		{
			// Adding 4 keeps the remainder non-negative. From left (3) to top (0), (0 - 3 + 4) % 4
			// = 1, which gives 90.
			get { return (ufdCurrentPosition - m_onOpenPosition + 4) % 4 * 90; }
		}

		public void loadLangauge(string languageFile)
		{
			ResourceManager rm = new ResourceManager(languageFile, ProductInfo.m_AboutDlgAsm);
			this.Text = rm.GetString("SelectReceiverPosition");
			lblHeading.Text = rm.GetString("labelWelcome");
			lblExplanation.Text = rm.GetString("SelectReceiverPosition");
			lblInthefuture.Text = rm.GetString("labelInTheFuture");
			buttonOK.Text = rm.GetString("buttonOK");
			buttonCancel.Text = rm.GetString("buttonCancel");
			this.RightToLeft = Form1.instance().RightToLeft;
		}

		protected override void OnShown(EventArgs e)
		{
			m_isApply = false;
			// Form1's place must be 0 to 3, because it indexes the four buttons.
			m_onOpenPosition = (short)Form1.instance().m_WFRPosition;
			radioPositions[m_onOpenPosition].Checked = true;
			base.OnShown(e);
		}

		private void buttonOK_Click(object sender, System.EventArgs e)
		{
			m_isApply = true;
			// Form1 changes here, yet RotateAngle still works from the place recorded on show.
			Form1.instance().m_WFRPosition = (Form1.WFR_POSITION)ufdCurrentPosition;
			this.Close();
		}

		private void buttonCancel_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void panelPage_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			// The outline sits inside the 160 by 200 panel, leaving room for a button beyond each
			// edge.
			e.Graphics.FillRectangle(Brushes.White, 30, 30, 100, 140);
			e.Graphics.DrawRectangle(Pens.Black, 30, 30, 100, 140);
		}

		private void InitializeComponent()
		{
			this.lblHeading = new System.Windows.Forms.Label();
			this.lblExplanation = new System.Windows.Forms.Label();
			this.lblInthefuture = new System.Windows.Forms.Label();
			this.panelPage = new System.Windows.Forms.Panel();
			this.radioPositions = new System.Windows.Forms.RadioButton[4];
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.panelPage.SuspendLayout();
			this.SuspendLayout();
			// 
			// lblHeading
			// 
			this.lblHeading.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
			this.lblHeading.Location = new System.Drawing.Point(12, 9);
			this.lblHeading.Name = "lblHeading";
			this.lblHeading.Size = new System.Drawing.Size(300, 20);
			this.lblHeading.Text = "Welcome to PenInk!";
			// 
			// lblExplanation
			// 
			this.lblExplanation.Location = new System.Drawing.Point(12, 32);
			this.lblExplanation.Name = "lblExplanation";
			this.lblExplanation.Size = new System.Drawing.Size(300, 20);
			this.lblExplanation.Text = "Set Receiver Position";
			// 
			// panelPage: the page, with a place for the receiver on each side
			// 
			Point[] places = { new Point(72, 4), new Point(136, 92), new Point(72, 176), new Point(4, 92) };
			for (int i = 0; i < 4; i++)
			{
				this.radioPositions[i] = new System.Windows.Forms.RadioButton();
				this.radioPositions[i].Location = places[i];
				this.radioPositions[i].Size = new System.Drawing.Size(20, 20);
				this.radioPositions[i].TabIndex = i;
				this.panelPage.Controls.Add(this.radioPositions[i]);
			}
			this.panelPage.Location = new System.Drawing.Point(70, 56);
			this.panelPage.Name = "panelPage";
			this.panelPage.Size = new System.Drawing.Size(160, 200);
			this.panelPage.Paint += new System.Windows.Forms.PaintEventHandler(this.panelPage_Paint);
			// 
			// lblInthefuture
			// 
			this.lblInthefuture.Location = new System.Drawing.Point(12, 262);
			this.lblInthefuture.Name = "lblInthefuture";
			this.lblInthefuture.Size = new System.Drawing.Size(300, 32);
			// 
			// buttonOK
			// 
			this.buttonOK.Location = new System.Drawing.Point(156, 300);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(75, 23);
			this.buttonOK.TabIndex = 4;
			this.buttonOK.Text = "OK";
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// buttonCancel
			// 
			this.buttonCancel.Location = new System.Drawing.Point(237, 300);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(75, 23);
			this.buttonCancel.TabIndex = 5;
			this.buttonCancel.Text = "Cancel";
			this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
			// 
			// UFDPosition
			// 
			this.AcceptButton = this.buttonOK;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(324, 335);
			this.Controls.Add(this.lblHeading);
			this.Controls.Add(this.lblExplanation);
			this.Controls.Add(this.panelPage);
			this.Controls.Add(this.lblInthefuture);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.buttonCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "UFDPosition";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Set Receiver Position";
			this.panelPage.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
