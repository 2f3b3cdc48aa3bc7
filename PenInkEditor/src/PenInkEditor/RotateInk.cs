/*
 * A reused dialog that asks for a quarter-turn angle and a page choice. The caller should read
 * RotateAngle, DocRotation and PageRange only when IsApply is true. IsApply is cleared on each
 * show and set only by OK, after any chosen range passes the pattern check.
 */
namespace PenInkEditor
{
	using System;
	using System.Drawing;
	using System.Resources;
	using System.Text.RegularExpressions;
	using System.Windows.Forms;

	/// <summary>
	/// Asks by how much to rotate the ink, and of which pages: all, the current one or a range ("1-3,5").
	/// </summary>
	public class RotateInk : System.Windows.Forms.Form
	{
		public enum DocumentRotation
		{
			CURRENT,
			ALL,
			RANGE
		}

		private static RotateInk m_instance;
		private string m_enterPageRange = "The page range is not valid.";
		private bool m_isApply;

		private System.Windows.Forms.Label labelRotateBy;
		private System.Windows.Forms.ComboBox comboBoxAngle;
		private System.Windows.Forms.GroupBox groupBoxPages;
		public System.Windows.Forms.RadioButton radioButtonAll;
		public System.Windows.Forms.RadioButton radioButtonCurrent;
		public System.Windows.Forms.RadioButton radioButtonPageRange;
		public System.Windows.Forms.TextBox textBoxPageRange;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonCancel;

		protected RotateInk()
		{
			InitializeComponent();
		}

		/// <summary>
		/// A new form is made only when none exists or the last was disposed, so earlier choices
		/// stay while it lives.
		/// </summary>
		public static RotateInk instance()
		{
			if (m_instance == null || m_instance.IsDisposed)
			{
				m_instance = new RotateInk();
			}
			return m_instance;
		}

		public int RotateAngle
		{
			// The items are 90°, 180° and 270°, so index 0, 1 and 2 give 90, 180 and 270.
			get { return (comboBoxAngle.SelectedIndex + 1) * 90; }
			// For example, 180 gives 180 / 90 % 4 - 1 = 1, the 180° item. Both 0 and 360 give -1,
			// which is raised to 0 and reads back as 90.
			set { comboBoxAngle.SelectedIndex = Math.Max(0, value / 90 % 4 - 1); }
		}

		public bool IsApply
		{
			get { return m_isApply; }
		}

		public DocumentRotation DocRotation
		{
			get
			{
				if (radioButtonAll.Checked)
					return DocumentRotation.ALL;
				if (radioButtonPageRange.Checked)
					return DocumentRotation.RANGE;
				return DocumentRotation.CURRENT;
			}
		}

		public string PageRange
		{
			// Spaces are dropped, so " 1 - 3, 5" is checked as "1-3,5".
			get { return textBoxPageRange.Text.Replace(" ", ""); }
		}

		public void loadLangauge(string languageFile)
		{
			ResourceManager rm = new ResourceManager(languageFile, ProductInfo.m_AboutDlgAsm);
			this.Text = rm.GetString("RotateInkTitle");
			labelRotateBy.Text = rm.GetString("RotateInkByAngle");
			groupBoxPages.Text = rm.GetString("Pages");
			radioButtonAll.Text = rm.GetString("radioButtonAll");
			radioButtonCurrent.Text = rm.GetString("radioButtonCurrent");
			radioButtonPageRange.Text = rm.GetString("radioButtonPageRange");
			buttonOK.Text = rm.GetString("buttonOK");
			buttonCancel.Text = rm.GetString("buttonCancel");
			// Until a language is loaded, this warning keeps its English default.
			m_enterPageRange = rm.GetString("EnterPageRange");
			this.RightToLeft = Form1.instance().RightToLeft;
		}

		protected override void OnShown(EventArgs e)
		{
			m_isApply = false;
			base.OnShown(e);
		}

		private void buttonOK_Click(object sender, System.EventArgs e)
		{
			// The pattern takes pages or dash ranges joined by commas, and checks only their form.
			// An empty box fails, while "3-1" or a page past the end passes.
			if (DocRotation == DocumentRotation.RANGE && !Regex.IsMatch(PageRange, @"^\d+(-\d+)?(,\d+(-\d+)?)*$"))
			{
				MessageBox.Show(this, m_enterPageRange, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			m_isApply = true;
			this.Close();
		}

		private void buttonCancel_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void radioButtonPageRange_CheckedChanged(object sender, System.EventArgs e)
		{
			// The box starts disabled, because Current is checked at start.
			textBoxPageRange.Enabled = radioButtonPageRange.Checked;
		}

		private void InitializeComponent()
		{
			this.labelRotateBy = new System.Windows.Forms.Label();
			this.comboBoxAngle = new System.Windows.Forms.ComboBox();
			this.groupBoxPages = new System.Windows.Forms.GroupBox();
			this.radioButtonAll = new System.Windows.Forms.RadioButton();
			this.radioButtonCurrent = new System.Windows.Forms.RadioButton();
			this.radioButtonPageRange = new System.Windows.Forms.RadioButton();
			this.textBoxPageRange = new System.Windows.Forms.TextBox();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.groupBoxPages.SuspendLayout();
			this.SuspendLayout();
			// 
			// labelRotateBy
			// 
			this.labelRotateBy.Location = new System.Drawing.Point(12, 15);
			this.labelRotateBy.Name = "labelRotateBy";
			this.labelRotateBy.Size = new System.Drawing.Size(120, 20);
			this.labelRotateBy.Text = "Rotate ink by:";
			// 
			// comboBoxAngle
			// 
			this.comboBoxAngle.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxAngle.Items.AddRange(new object[] { "90°", "180°", "270°" });
			this.comboBoxAngle.Location = new System.Drawing.Point(140, 12);
			this.comboBoxAngle.Name = "comboBoxAngle";
			this.comboBoxAngle.Size = new System.Drawing.Size(80, 21);
			this.comboBoxAngle.TabIndex = 0;
			this.comboBoxAngle.SelectedIndex = 0;
			// 
			// groupBoxPages
			// 
			this.groupBoxPages.Controls.Add(this.radioButtonAll);
			this.groupBoxPages.Controls.Add(this.radioButtonCurrent);
			this.groupBoxPages.Controls.Add(this.radioButtonPageRange);
			this.groupBoxPages.Controls.Add(this.textBoxPageRange);
			this.groupBoxPages.Location = new System.Drawing.Point(12, 45);
			this.groupBoxPages.Name = "groupBoxPages";
			this.groupBoxPages.Size = new System.Drawing.Size(260, 100);
			this.groupBoxPages.TabIndex = 1;
			this.groupBoxPages.TabStop = false;
			this.groupBoxPages.Text = "Pages";
			// 
			// radioButtonAll
			// 
			this.radioButtonAll.Location = new System.Drawing.Point(10, 20);
			this.radioButtonAll.Name = "radioButtonAll";
			this.radioButtonAll.Size = new System.Drawing.Size(240, 20);
			this.radioButtonAll.Text = "&All";
			// 
			// radioButtonCurrent
			// 
			this.radioButtonCurrent.Checked = true;
			this.radioButtonCurrent.Location = new System.Drawing.Point(10, 44);
			this.radioButtonCurrent.Name = "radioButtonCurrent";
			this.radioButtonCurrent.Size = new System.Drawing.Size(240, 20);
			this.radioButtonCurrent.Text = "&Current page";
			// 
			// radioButtonPageRange
			// 
			this.radioButtonPageRange.Location = new System.Drawing.Point(10, 68);
			this.radioButtonPageRange.Name = "radioButtonPageRange";
			this.radioButtonPageRange.Size = new System.Drawing.Size(110, 20);
			this.radioButtonPageRange.Text = "Page ran&ge:";
			this.radioButtonPageRange.CheckedChanged += new System.EventHandler(this.radioButtonPageRange_CheckedChanged);
			// 
			// textBoxPageRange
			// 
			this.textBoxPageRange.Enabled = false;
			this.textBoxPageRange.Location = new System.Drawing.Point(124, 68);
			this.textBoxPageRange.Name = "textBoxPageRange";
			this.textBoxPageRange.Size = new System.Drawing.Size(126, 20);
			// 
			// buttonOK
			// 
			this.buttonOK.Location = new System.Drawing.Point(116, 155);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(75, 23);
			this.buttonOK.TabIndex = 2;
			this.buttonOK.Text = "OK";
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(197, 155);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(75, 23);
			this.buttonCancel.TabIndex = 3;
			this.buttonCancel.Text = "Cancel";
			this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
			// 
			// RotateInk
			// 
			this.AcceptButton = this.buttonOK;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(284, 190);
			this.Controls.Add(this.labelRotateBy);
			this.Controls.Add(this.comboBoxAngle);
			this.Controls.Add(this.groupBoxPages);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.buttonCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "RotateInk";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Rotate Ink";
			this.groupBoxPages.ResumeLayout(false);
			this.groupBoxPages.PerformLayout();
			this.ResumeLayout(false);
		}
	}
}
