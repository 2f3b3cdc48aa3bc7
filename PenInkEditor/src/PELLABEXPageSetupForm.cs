/*
 * A single shared page-setup dialog that edits page width, height, color and measurement unit, and
 * keeps the two numeric boxes, the orientation radios and the page-size combo in step with each
 * other. Callers get the form from instance(), load the current settings with setCurrentValues,
 * and then show it. The Load event runs UpdateGUI, which converts to inches when needed and
 * applies the size limits. Change handlers swap width and height when the orientation changes,
 * pick A4, Letter or Custom from the rounded box values, and refill the boxes from a chosen
 * preset. OK copies the box values back as millimeters and sets IsApply, while Cancel restores the
 * snapshot that setCurrentValues took.
 */
namespace PenInkEditor
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using PELLABEX.PELLABEXProperties;

	public class pageSetupForm : System.Windows.Forms.Form
	{
		#region vars

		/// <summary>
		/// The one shared form handed out by instance(); it is created on first request and reused
		/// by every later call.
		/// </summary>
		protected static pageSetupForm m_instance;

		public System.Windows.Forms.Button buttonCancel;
		public System.Windows.Forms.Button buttonApply;
		#region Paper settings
		/// <summary>
		/// Page size in whatever unit the last step left it in: setCurrentValues stores the
		/// caller's values, isChanged stores millimeters, and UpdateGUI in inch mode overwrites
		/// these fields with inches.
		/// </summary>
		private float pageWidth;
		private float pageHeight;
		private Color pageColor;

		private bool isInches;

		private PAGE_ORIENTATION orientation;
		//higher print quality may cause slower printing time
		private int printQuality;

		/// <summary>
		/// Size limits for the numeric boxes; they are converted in place when the unit changes, so
		/// their unit follows the current mode.
		/// </summary>
		public float maxWidth;
		public float maxHeight;
		public float minWidth;
		public float minHeight;

		/// <summary>
		/// Snapshot of the settings passed to setCurrentValues, which Cancel uses to put the form
		/// back; it is not refreshed while isRestoreDefault is set.
		/// </summary>
		private float OldpageWidth;
		private float OldpageHeight;
		private Color OldpageColor;
		private bool OldisInches;
		/// <summary>
		/// Set around the Cancel and Restore Defaults calls to setCurrentValues so that those calls
		/// leave the snapshot untouched.
		/// </summary>
		private bool isRestoreDefault;

		#endregion

		#region Paper Sizes

		/// <summary>
		/// Standard sheet sizes in both units; setComboPageSize compares box values rounded to one
		/// decimal against these in either orientation, so the inch values must keep one decimal
		/// place to match.
		/// </summary>
		public const float A4mmWidth = 210.0f;
		public const float A4mmHeight = 297.0f;
		public const float A4inWidth = 8.3f;
		public const float A4inHeight = 11.7f;
		//ref: http://www.worldstandards.eu/papersizes/
		public const float lettermmWidth = 215.9f;
		public const float lettermmHeight = 279.4f;
		public const float letterinWidth = 8.5f;
		public const float letterinHeight = 11.0f;

		#endregion

		public System.Windows.Forms.NumericUpDown numericUpDownHeight;
		public System.Windows.Forms.NumericUpDown numericUpDownWidth;
        private IResourceLoader m_ResourceLoader;

		/// <summary>
		/// Set true when OK is pressed, because isChanged returns true, and false on Cancel;
		/// callers read it through IsApply after the form closes.
		/// </summary>
		private bool isApply;
		public System.Windows.Forms.Label labelNote;
		public System.Windows.Forms.Button buttonRestoreDefault;
		public System.Windows.Forms.Label labelQuality;
		public System.Windows.Forms.NumericUpDown numericUpDownQuality;
		public System.Windows.Forms.Label labelNoteQuality;
		public System.Windows.Forms.GroupBox groupBox4;
		public System.Windows.Forms.RadioButton radioButtonLandscape;
		public System.Windows.Forms.RadioButton radioButtonPortrait;
		public System.Windows.Forms.PictureBox pictureBoxOrientation;
		public System.Windows.Forms.GroupBox groupBox3;
		public System.Windows.Forms.RadioButton radioButtonInches;
		public System.Windows.Forms.RadioButton radioButtonMillimiters;
		public System.Windows.Forms.GroupBox groupBox1;
		public Azuria.Controls.ColorPicker.ColorPicker colorPicker1;
		public System.Windows.Forms.GroupBox groupBox2;
		public System.Windows.Forms.ComboBox comboBoxPageSize;
		public System.Windows.Forms.Label labelHeight;
		public System.Windows.Forms.Label labelWidth;
		private System.ComponentModel.Container components;

		private string languageFile = "AboutDlgP1.Strings-penink-en";
		/// <summary>
		/// Cleared while code updates the boxes itself, so the combo handler stores a preset in the
		/// fields without writing it back into the boxes and setting off their change events again.
		/// </summary>
		private bool toSetHight = true;
		/// <summary>
		/// True from setCurrentValues until the end of the next UpdateGUI; while it is set,
		/// UpdateGUI reapplies the limits and unit radios, and the unit radio handlers ignore the
		/// check changes this causes.
		/// </summary>
		private bool InInit = true;

		private string EPOSKEY = ProductInfo.EPOSKEY;
		private global::Utility.clsRegistry reg = new global::Utility.clsRegistry();
		/// <summary>
		/// When false, UpdateGUI treats the stored size as already in inches; the inches handler
		/// clears it for one UpdateGUI call because it has converted the values itself.
		/// </summary>
		public bool convertmmToIn = true;
		#endregion
		#region constructors - de
		protected pageSetupForm()
		{			
			InitializeComponent();

			// Fills the color picker with the system color set so the page color can be chosen and
			// read back by name.
			colorPicker1.Items = new Azuria.Controls.ColorPicker.KnownColorCollection(Azuria.Controls.ColorPicker.KnownColorFilter.System); 
			colorPicker1.SelectedIndexChanged += new EventHandler (this.OnSelectColor );
		}
        #endregion
        #region static methods

        /// <summary>
        /// Creates the form on first use under a lock on the type, so two threads cannot both build
        /// one.
        /// </summary>
        public static pageSetupForm instance()
        {
            lock (typeof(pageSetupForm))
            {
                if (m_instance == null)
                {
                    m_instance = new pageSetupForm();

                }
            }//lock
            return m_instance;
        }

        #endregion
#region Overrides

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(pageSetupForm));
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonApply = new System.Windows.Forms.Button();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.radioButtonLandscape = new System.Windows.Forms.RadioButton();
            this.radioButtonPortrait = new System.Windows.Forms.RadioButton();
            this.pictureBoxOrientation = new System.Windows.Forms.PictureBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.radioButtonInches = new System.Windows.Forms.RadioButton();
            this.radioButtonMillimiters = new System.Windows.Forms.RadioButton();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.colorPicker1 = new Azuria.Controls.ColorPicker.ColorPicker();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.comboBoxPageSize = new System.Windows.Forms.ComboBox();
            this.labelHeight = new System.Windows.Forms.Label();
            this.labelWidth = new System.Windows.Forms.Label();
            this.numericUpDownHeight = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownWidth = new System.Windows.Forms.NumericUpDown();
            this.labelNote = new System.Windows.Forms.Label();
            this.labelNoteQuality = new System.Windows.Forms.Label();
            this.numericUpDownQuality = new System.Windows.Forms.NumericUpDown();
            this.labelQuality = new System.Windows.Forms.Label();
            this.buttonRestoreDefault = new System.Windows.Forms.Button();
            this.groupBox4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxOrientation)).BeginInit();
            this.groupBox3.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownHeight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownWidth)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownQuality)).BeginInit();
            this.SuspendLayout();
            // 
            // buttonCancel
            // 
            this.buttonCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.buttonCancel.Location = new System.Drawing.Point(257, 401);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(64, 23);
            this.buttonCancel.TabIndex = 0;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // buttonApply
            // 
            this.buttonApply.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.buttonApply.Location = new System.Drawing.Point(185, 401);
            this.buttonApply.Name = "buttonApply";
            this.buttonApply.Size = new System.Drawing.Size(64, 23);
            this.buttonApply.TabIndex = 1;
            this.buttonApply.Text = "OK";
            this.buttonApply.Click += new System.EventHandler(this.buttonApply_Click);
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.radioButtonLandscape);
            this.groupBox4.Controls.Add(this.radioButtonPortrait);
            this.groupBox4.Controls.Add(this.pictureBoxOrientation);
            this.groupBox4.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.groupBox4.Location = new System.Drawing.Point(64, 312);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(185, 72);
            this.groupBox4.TabIndex = 9;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "Orientation";
            // 
            // radioButtonLandscape
            // 
            this.radioButtonLandscape.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.radioButtonLandscape.Location = new System.Drawing.Point(72, 43);
            this.radioButtonLandscape.Name = "radioButtonLandscape";
            this.radioButtonLandscape.Size = new System.Drawing.Size(97, 24);
            this.radioButtonLandscape.TabIndex = 2;
            this.radioButtonLandscape.Text = "Landscape";
            this.radioButtonLandscape.CheckedChanged += new System.EventHandler(this.radioButtonLandscape_CheckedChanged);
            // 
            // radioButtonPortrait
            // 
            this.radioButtonPortrait.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.radioButtonPortrait.Location = new System.Drawing.Point(72, 11);
            this.radioButtonPortrait.Name = "radioButtonPortrait";
            this.radioButtonPortrait.Size = new System.Drawing.Size(97, 24);
            this.radioButtonPortrait.TabIndex = 1;
            this.radioButtonPortrait.Text = "Portrait";
            this.radioButtonPortrait.CheckedChanged += new System.EventHandler(this.radioButtonPortrait_CheckedChanged);
            // 
            // pictureBoxOrientation
            // 
            this.pictureBoxOrientation.Location = new System.Drawing.Point(16, 24);
            this.pictureBoxOrientation.Name = "pictureBoxOrientation";
            this.pictureBoxOrientation.Size = new System.Drawing.Size(40, 32);
            this.pictureBoxOrientation.TabIndex = 0;
            this.pictureBoxOrientation.TabStop = false;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.radioButtonInches);
            this.groupBox3.Controls.Add(this.radioButtonMillimiters);
            this.groupBox3.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.groupBox3.Location = new System.Drawing.Point(64, 216);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(185, 88);
            this.groupBox3.TabIndex = 8;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Measurement Units";
            // 
            // radioButtonInches
            // 
            this.radioButtonInches.Location = new System.Drawing.Point(16, 54);
            this.radioButtonInches.Name = "radioButtonInches";
            this.radioButtonInches.Size = new System.Drawing.Size(152, 18);
            this.radioButtonInches.TabIndex = 1;
            this.radioButtonInches.Text = "Inches";
            this.radioButtonInches.CheckedChanged += new System.EventHandler(this.radioButtonInches_CheckedChanged);
            // 
            // radioButtonMillimiters
            // 
            this.radioButtonMillimiters.Location = new System.Drawing.Point(16, 29);
            this.radioButtonMillimiters.Name = "radioButtonMillimiters";
            this.radioButtonMillimiters.Size = new System.Drawing.Size(152, 19);
            this.radioButtonMillimiters.TabIndex = 0;
            this.radioButtonMillimiters.Text = "Millimeters";
            this.radioButtonMillimiters.CheckedChanged += new System.EventHandler(this.radioButtonMillimiters_CheckedChanged);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.colorPicker1);
            this.groupBox1.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.groupBox1.Location = new System.Drawing.Point(65, 8);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(184, 48);
            this.groupBox1.TabIndex = 6;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Page Color";
            // 
            // colorPicker1
            // 
            this.colorPicker1.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.colorPicker1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.colorPicker1.Items = null;
            this.colorPicker1.Location = new System.Drawing.Point(8, 16);
            this.colorPicker1.Name = "colorPicker1";
            this.colorPicker1.Size = new System.Drawing.Size(160, 21);
            this.colorPicker1.TabIndex = 0;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.comboBoxPageSize);
            this.groupBox2.Controls.Add(this.labelHeight);
            this.groupBox2.Controls.Add(this.labelWidth);
            this.groupBox2.Controls.Add(this.numericUpDownHeight);
            this.groupBox2.Controls.Add(this.numericUpDownWidth);
            this.groupBox2.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.groupBox2.Location = new System.Drawing.Point(64, 64);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(185, 144);
            this.groupBox2.TabIndex = 7;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Page Size";
            // 
            // comboBoxPageSize
            // 
            this.comboBoxPageSize.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxPageSize.Items.AddRange(new object[] {
            "A4 (210 X 297 mm)",
            "Letter (8.5 X 11 in)",
            "Custom Size"});
            this.comboBoxPageSize.Location = new System.Drawing.Point(15, 32);
            this.comboBoxPageSize.Name = "comboBoxPageSize";
            this.comboBoxPageSize.Size = new System.Drawing.Size(153, 21);
            this.comboBoxPageSize.TabIndex = 4;
            this.comboBoxPageSize.SelectedIndexChanged += new System.EventHandler(this.comboBoxPageSize_SelectedIndexChanged);
            // 
            // labelHeight
            // 
            this.labelHeight.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.labelHeight.Location = new System.Drawing.Point(16, 104);
            this.labelHeight.Name = "labelHeight";
            this.labelHeight.Size = new System.Drawing.Size(48, 23);
            this.labelHeight.TabIndex = 3;
            this.labelHeight.Text = "Height";
            // 
            // labelWidth
            // 
            this.labelWidth.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.labelWidth.Location = new System.Drawing.Point(16, 72);
            this.labelWidth.Name = "labelWidth";
            this.labelWidth.Size = new System.Drawing.Size(48, 23);
            this.labelWidth.TabIndex = 2;
            this.labelWidth.Text = "Width";
            // 
            // numericUpDownHeight
            // 
            this.numericUpDownHeight.CausesValidation = false;
            this.numericUpDownHeight.DecimalPlaces = 1;
            this.numericUpDownHeight.Location = new System.Drawing.Point(104, 102);
            this.numericUpDownHeight.Maximum = new decimal(new int[] {
            500,
            0,
            0,
            0});
            this.numericUpDownHeight.Minimum = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.numericUpDownHeight.Name = "numericUpDownHeight";
            this.numericUpDownHeight.Size = new System.Drawing.Size(64, 20);
            this.numericUpDownHeight.TabIndex = 1;
            this.numericUpDownHeight.Value = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.numericUpDownHeight.ValueChanged += new System.EventHandler(this.numericUpDownHeight_ValueChanged);
            this.numericUpDownHeight.Leave += new System.EventHandler(this.numericUpDownHeight_Leave);
            // 
            // numericUpDownWidth
            // 
            this.numericUpDownWidth.CausesValidation = false;
            this.numericUpDownWidth.DecimalPlaces = 1;
            this.numericUpDownWidth.Location = new System.Drawing.Point(104, 72);
            this.numericUpDownWidth.Maximum = new decimal(new int[] {
            400,
            0,
            0,
            0});
            this.numericUpDownWidth.Minimum = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.numericUpDownWidth.Name = "numericUpDownWidth";
            this.numericUpDownWidth.Size = new System.Drawing.Size(64, 20);
            this.numericUpDownWidth.TabIndex = 0;
            this.numericUpDownWidth.Value = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.numericUpDownWidth.ValueChanged += new System.EventHandler(this.numericUpDownWidth_ValueChanged);
            this.numericUpDownWidth.Leave += new System.EventHandler(this.numericUpDownWidth_Leave);
            // 
            // labelNote
            // 
            this.labelNote.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.labelNote.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelNote.Location = new System.Drawing.Point(8, 88);
            this.labelNote.Name = "labelNote";
            this.labelNote.Size = new System.Drawing.Size(32, 23);
            this.labelNote.TabIndex = 4;
            this.labelNote.Text = "Note:";
            // 
            // labelNoteQuality
            // 
            this.labelNoteQuality.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.labelNoteQuality.Location = new System.Drawing.Point(48, 88);
            this.labelNoteQuality.Name = "labelNoteQuality";
            this.labelNoteQuality.Size = new System.Drawing.Size(240, 32);
            this.labelNoteQuality.TabIndex = 3;
            this.labelNoteQuality.Text = "Higher quality priniting settings may cause slower printing time.";
            // 
            // numericUpDownQuality
            // 
            this.numericUpDownQuality.Location = new System.Drawing.Point(240, 40);
            this.numericUpDownQuality.Minimum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.numericUpDownQuality.Name = "numericUpDownQuality";
            this.numericUpDownQuality.Size = new System.Drawing.Size(48, 20);
            this.numericUpDownQuality.TabIndex = 2;
            this.numericUpDownQuality.Value = new decimal(new int[] {
            10,
            0,
            0,
            0});
            // 
            // labelQuality
            // 
            this.labelQuality.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.labelQuality.Location = new System.Drawing.Point(8, 40);
            this.labelQuality.Name = "labelQuality";
            this.labelQuality.Size = new System.Drawing.Size(48, 23);
            this.labelQuality.TabIndex = 1;
            this.labelQuality.Text = "Quality:";
            // 
            // buttonRestoreDefault
            // 
            this.buttonRestoreDefault.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.buttonRestoreDefault.Location = new System.Drawing.Point(25, 401);
            this.buttonRestoreDefault.Name = "buttonRestoreDefault";
            this.buttonRestoreDefault.Size = new System.Drawing.Size(143, 23);
            this.buttonRestoreDefault.TabIndex = 7;
            this.buttonRestoreDefault.Text = "Restore Defaults";
            this.buttonRestoreDefault.Click += new System.EventHandler(this.buttonRestoreDefault_Click);
            // 
            // pageSetupForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(339, 448);
            this.Controls.Add(this.buttonRestoreDefault);
            this.Controls.Add(this.buttonApply);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox4);
            this.Controls.Add(this.groupBox3);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "pageSetupForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Preferences";
            this.Load += new System.EventHandler(this.pageSetupForm_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.pageSetupForm_FormClosing);
            this.groupBox4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxOrientation)).EndInit();
            this.groupBox3.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownHeight)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownWidth)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownQuality)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion

		#endregion

		#region Methods

		/// <summary>
		/// Reloads strings only when a different file is asked for, creating a fresh loader and
		/// remembering the file name so that a repeat call is skipped.
		/// </summary>
		public void loadLangauge(string currentLanguageFile)
		{
			if (!languageFile.Equals(currentLanguageFile))
			{
                m_ResourceLoader = new ResourceLoaderPageSetup();
				m_ResourceLoader.Load(currentLanguageFile);
				languageFile = currentLanguageFile;

			}
		}

		/// <summary>
		/// Pushes the stored settings into the controls. In inch mode with conversion on, the
		/// millimeter size is divided by 25.4 (for example, 210 mm gives about 8.27 in) and the
		/// result is also written back into the fields, so afterwards they hold inches.
		/// </summary>
		public void UpdateGUI()
		{
			colorPicker1.SelectedText = pageColor.Name;
            
			if(isInches&&convertmmToIn)
			{

				// Limits are set before the values below because assigning a NumericUpDown Value
				// outside Minimum..Maximum throws.
				if (InInit)
				{
					numericUpDownWidth.Maximum = MillimeterToInch(maxWidth);
					numericUpDownHeight.Maximum = MillimeterToInch(maxHeight);
					numericUpDownWidth.Minimum = MillimeterToInch(minWidth);
					numericUpDownHeight.Minimum = MillimeterToInch(minHeight);
                    

					radioButtonInches.Checked = true;
					radioButtonMillimiters.Checked = false;
				}
				numericUpDownWidth.Value = MillimeterToInch(pageWidth);
				numericUpDownHeight.Value = MillimeterToInch(pageHeight);
				PageWidth = (float)MillimeterToInch(pageWidth);
				PageHeight = (float)MillimeterToInch(pageHeight);
				// The limit fields are converted only on the first pass after setCurrentValues;
				// later passes leave them in inches.
				if (InInit)
				{
					maxWidth = (float)MillimeterToInch(maxWidth);
					maxHeight = (float)MillimeterToInch(maxHeight);
					minWidth = (float)MillimeterToInch(minWidth);
					minHeight = (float)MillimeterToInch(minHeight);

				}
			}
			else
			{
				if (InInit)
				{
					numericUpDownWidth.Maximum = Convert.ToDecimal(maxWidth);
					numericUpDownHeight.Maximum = Convert.ToDecimal(maxHeight);
					numericUpDownWidth.Minimum = Convert.ToDecimal(minWidth);
					numericUpDownHeight.Minimum = Convert.ToDecimal(minHeight);
                   
					radioButtonInches.Checked = false;
					radioButtonMillimiters.Checked = true;
				}
				numericUpDownWidth.Value = Convert.ToDecimal(pageWidth);
				numericUpDownHeight.Value = Convert.ToDecimal(pageHeight);
				
			}

			// Orientation follows the stored size, and equal sides count as landscape.
			if(pageHeight>pageWidth)
			{
				radioButtonPortrait.Checked=true;
				radioButtonLandscape.Checked=false;
			}
			else
			{
				radioButtonPortrait.Checked=false;
				radioButtonLandscape.Checked=true;
			}

			// InInit is cleared last so that the unit radio handlers ignore the Checked changes
			// made above.
			setComboPageSize();
			InInit = false;
		}

		/// <summary>
		/// Selects the combo entry that matches the boxes. Each box is rounded to one decimal and
		/// compared with the A4 sizes, then the Letter sizes, in either unit and either
		/// orientation; for example, 11.7 by 8.3 matches landscape A4 in inches, and anything else
		/// is Custom. A changed index runs comboBoxPageSize_SelectedIndexChanged, which overwrites
		/// the page fields.
		/// </summary>
		private void setComboPageSize()
		{
			//check is the page size A4
			if (Decimal.Round(numericUpDownHeight.Value,1) == Convert.ToDecimal(A4mmHeight) && Decimal.Round(numericUpDownWidth.Value,1) == Convert.ToDecimal(A4mmWidth)
				|| Decimal.Round(numericUpDownWidth.Value,1) == Convert.ToDecimal(A4inWidth) && Decimal.Round(numericUpDownHeight.Value,1)== Convert.ToDecimal(A4inHeight)
				|| Decimal.Round(numericUpDownHeight.Value,1) == Convert.ToDecimal(A4mmWidth) && Decimal.Round(numericUpDownWidth.Value,1) == Convert.ToDecimal(A4mmHeight)
				|| Decimal.Round(numericUpDownWidth.Value,1) == Convert.ToDecimal(A4inHeight) && Decimal.Round(numericUpDownHeight.Value,1) == Convert.ToDecimal(A4inWidth))
			{
				if (comboBoxPageSize.SelectedIndex != 0)
				{
					comboBoxPageSize.SelectedIndex = 0;
				}
			}
			//check is the page size Letter
			else if (Decimal.Round(numericUpDownHeight.Value,1) == Convert.ToDecimal(lettermmHeight) && Decimal.Round(numericUpDownWidth.Value,1) == Convert.ToDecimal(lettermmWidth)
				|| Decimal.Round(numericUpDownWidth.Value,1) == Convert.ToDecimal(letterinWidth) && Decimal.Round(numericUpDownHeight.Value,1) == Convert.ToDecimal(letterinHeight)
				|| Decimal.Round(numericUpDownHeight.Value,1) == Convert.ToDecimal(lettermmWidth) && Decimal.Round(numericUpDownWidth.Value,1) == Convert.ToDecimal(lettermmHeight)
				|| Decimal.Round(numericUpDownWidth.Value,1) == Convert.ToDecimal(letterinHeight) && Decimal.Round(numericUpDownHeight.Value,1) == Convert.ToDecimal(letterinWidth))
			{
				if (comboBoxPageSize.SelectedIndex != 1)
				{
					comboBoxPageSize.SelectedIndex = 1;
				}
			}
			//otherwise custom size
			else
			{
				if (comboBoxPageSize.SelectedIndex != 2)
				{
					comboBoxPageSize.SelectedIndex = 2;
				}
			}
		}

		/// <summary>
		/// Multiplies in double precision, so 8.5 in gives 215.9 mm; the result is returned as a
		/// decimal so it can be fed straight to a NumericUpDown.
		/// </summary>
		public static decimal InchToMillimeter(float inchSample) 
		{
			return Convert.ToDecimal( Convert.ToDouble(inchSample) * 25.4);
		}

		public static decimal MillimeterToInch(float millimeterSample) 
		{
			// Dividing a float by the double 25.4 is done in double, so 279.4 mm gives 11.0 in.
			return Convert.ToDecimal(millimeterSample / 25.4);
		}

		/// <summary>
		/// Sets the orientation radios from the box values, with equal sides selecting landscape.
		/// Checking a radio runs its handler, which swaps the boxes only when they disagree with
		/// the orientation, so no swap happens here.
		/// </summary>
		private void checkPortraitOrLandscape()
		{
			if (numericUpDownHeight.Value > numericUpDownWidth.Value)
			{
				radioButtonPortrait.Checked = true;
				radioButtonLandscape.Checked = false;
			}
			else
			{
				radioButtonPortrait.Checked = false;
				radioButtonLandscape.Checked = true;
			}
		}

		/// <summary>
		/// Copies the box values and the picker color back into the fields, converting inches to
		/// millimeters when needed (8.5 in becomes 215.9 mm), so after OK the fields hold
		/// millimeters; it returns true in every case.
		/// </summary>
		private bool isChanged()
		{

			if(!isInches)
			{
				PageWidth = (float)Convert.ToDouble( numericUpDownWidth.Value);
				PageHeight = (float)Convert.ToDouble(numericUpDownHeight.Value);
			}
			else
			{
				PageWidth =(float)Convert.ToDouble( InchToMillimeter((float)Convert.ToDouble(numericUpDownWidth.Value)));
				PageHeight = (float)Convert.ToDouble(InchToMillimeter((float)Convert.ToDouble(numericUpDownHeight.Value)));
			}
			// The color is rebuilt from the picker's displayed name; a name that matches no known
			// color gives a color with all ARGB components zero.
			pageColor=Color.FromName(colorPicker1.SelectedText);
			return true;
			
		}

		/// <summary>
		/// Returns true for codes 48–57 and 96–105 and for 8, 46 and 110; every other code returns
		/// false.
		/// </summary>
		private bool IsNumeric(int Val)
		{

			if (Val<48 || Val>57) 
			{
				switch(Val)
				{
					case 8: break;
					case 46: break;
					default:
							if (Val<96 || Val>105) 
								return (Val == 110);
						break;
				}
			}
			return true;
		}

		/// <summary>
		/// Stores settings in the fields only; the boxes change at the next UpdateGUI. The unit
		/// flag selects inch mode, the Cancel snapshot is taken unless a restore is under way, and
		/// InInit is set so that UpdateGUI reapplies the limits and unit radios.
		/// </summary>
		public void setCurrentValues(float toSetpageWidth,float toSetpageHeight,bool toSetunits,Color toSetPageColor,float toSetmaxHeight,float toSetmaxWidth,float toSetminHeight,float toSetminWidth)
		{
			PageWidth=toSetpageWidth;
			PageHeight=toSetpageHeight;
			IsInches = false;
			if(toSetunits)
			{
				IsInches = true;
			}

			pageColor=toSetPageColor;
			// The picker gets the color name right away, before UpdateGUI runs.
			colorPicker1.SelectedText=pageColor.Name;
			maxHeight = toSetmaxHeight;
			maxWidth = toSetmaxWidth;
			minHeight = toSetminHeight;
			minWidth = toSetminWidth;

			if (!isRestoreDefault)
			{
				OldpageWidth = toSetpageWidth;
				OldpageHeight = toSetpageHeight;
				OldisInches = toSetunits;
				OldpageColor = toSetPageColor;
			}
			InInit = true;
		}

		#endregion

		private void label1_Click(object sender, System.EventArgs e)
		{
		
		}

		/// <summary>
		/// Every time the form loads, it refreshes the controls from the fields last set by
		/// setCurrentValues.
		/// </summary>
		private void pageSetupForm_Load(object sender, System.EventArgs e)
		{
			UpdateGUI();
		}

		
		/// <summary>
		/// When portrait is chosen, this replaces the picture, disposes the old one and exchanges
		/// the box values if width is larger than height; each box assignment fires ValueChanged
		/// and runs the combo match again.
		/// </summary>
		private void radioButtonPortrait_CheckedChanged(object sender, System.EventArgs e)
		{
			if(radioButtonPortrait.Checked)
			{
				Image oldImage = pictureBoxOrientation.Image;
				pictureBoxOrientation.Image = Image.FromStream(Utility.getImage("portrait.bmp"));
				if (oldImage != null)
					oldImage.Dispose();
				radioButtonLandscape.Checked=false;
				if (numericUpDownWidth.Value > numericUpDownHeight.Value)
				{
					decimal temp = numericUpDownWidth.Value;
					numericUpDownWidth.Value = numericUpDownHeight.Value;
					numericUpDownHeight.Value = temp;
				}
			}
		}

		/// <summary>
		/// Mirrors the portrait handler: the boxes are exchanged when height is larger than width,
		/// so 210 by 297 becomes 297 by 210.
		/// </summary>
		private void radioButtonLandscape_CheckedChanged(object sender, System.EventArgs e)
		{
			if(radioButtonLandscape.Checked)
			{
				Image oldImage = pictureBoxOrientation.Image;
				pictureBoxOrientation.Image = Image.FromStream(Utility.getImage("landscape.bmp"));
				if (oldImage != null)
					oldImage.Dispose();
				radioButtonPortrait.Checked=false;
				if (numericUpDownHeight.Value > numericUpDownWidth.Value)
				{
					decimal temp = numericUpDownWidth.Value;
					numericUpDownWidth.Value = numericUpDownHeight.Value;
					numericUpDownHeight.Value = temp;
				}
			}
		}

		/// <summary>
		/// Returns the form to the snapshot: isRestoreDefault stops setCurrentValues from replacing
		/// that snapshot, the limits come from Form1, and UpdateGUI runs before closing so that the
		/// next showing starts from the restored state.
		/// </summary>
		private void buttonCancel_Click(object sender, System.EventArgs e)
		{
			
			isRestoreDefault = true;
			isApply = false;
			setCurrentValues(OldpageWidth,
				OldpageHeight,
				OldisInches,
				OldpageColor,
				Form1.MaxPageHeight,
				Form1.MaxPageWidth,
				Form1.MinPageHeight,
				Form1.MinPageWidth);
			UpdateGUI();
			isRestoreDefault = false;
			this.Close();
		}

		/// <summary>
		/// isChanged stores the box values before the form closes, so callers that read the
		/// properties afterwards see the edited size in millimeters.
		/// </summary>
		private void buttonApply_Click(object sender, System.EventArgs e)
		{

			isApply = isChanged();
			this.Close();
		}

		private void pictureBoxOrientation_Click(object sender, System.EventArgs e)
		{
		
		}

		private void groupBox4_Enter(object sender, System.EventArgs e)
		{
		
		}

		private void OnSelectColor(object sender, System.EventArgs e)
		{
		}
		/// <summary>
		/// Switches to millimeters once initialisation is over and this radio has become checked. A
		/// preset in the combo gives the exact millimeter size for the current orientation, and a
		/// custom size is converted from the inch boxes. UpdateGUI then writes the values directly,
		/// because isInches is now false.
		/// </summary>
		private void radioButtonMillimiters_CheckedChanged(object sender, System.EventArgs e)
		{
			if (!InInit)
			{
				if (((RadioButton)sender).Checked)
				{
					toSetHight = false;
					IsInches = false;
					InInit = false;
					if (comboBoxPageSize.SelectedIndex == 0)
					{
						if (radioButtonPortrait.Checked) 
						{
							PageWidth = A4mmWidth;
							PageHeight = A4mmHeight;
						}
							
						else 
						{
							PageWidth = A4mmHeight;
							PageHeight = A4mmWidth;
						}
					}
					else if (comboBoxPageSize.SelectedIndex == 1)
					{
						if (radioButtonPortrait.Checked) 
						{
							PageWidth = lettermmWidth;
							PageHeight = lettermmHeight;
						}
						else 
						{
							PageWidth = lettermmHeight;
							PageHeight = lettermmWidth;
						}
					}
					else
					{
                        PageWidth = (float)InchToMillimeter((float)numericUpDownWidth.Value);
                        PageHeight = (float)InchToMillimeter((float)numericUpDownHeight.Value);
					}
					// Limits are converted from inches and applied before UpdateGUI sets the
					// values, since an out-of-range Value would throw.
					maxHeight = (float)InchToMillimeter(maxHeight);
					numericUpDownHeight.Maximum = Convert.ToDecimal(maxHeight);
					maxWidth = (float)InchToMillimeter(maxWidth);
					numericUpDownWidth.Maximum = Convert.ToDecimal(maxWidth);
					minHeight = (float)InchToMillimeter(minHeight);
					numericUpDownHeight.Minimum = Convert.ToDecimal(minHeight);
					minWidth = (float)InchToMillimeter(minWidth);
					numericUpDownWidth.Minimum = Convert.ToDecimal(minWidth);
					convertmmToIn = true;
					UpdateGUI();
					setComboPageSize();
					toSetHight = true;
				}
			}
		}

		/// <summary>
		/// Inch counterpart of the millimeter handler: presets use the inch constants, custom sizes
		/// are divided by 25.4 (297 mm gives about 11.69 in), and limits are converted the same
		/// way. convertmmToIn is cleared for the UpdateGUI call because the fields are already in
		/// inches, then set back.
		/// </summary>
		private void radioButtonInches_CheckedChanged(object sender, System.EventArgs e)
		{
			if (!InInit)
			{
				if (((RadioButton)sender).Checked)
				{
					toSetHight = false;
					IsInches = true;
					InInit = false;
					if (comboBoxPageSize.SelectedIndex == 0)
					{
						if (radioButtonPortrait.Checked) 
						{
							PageWidth = A4inWidth;
							PageHeight = A4inHeight;
						}
							
						else 
						{
							PageWidth = A4inHeight;
							PageHeight = A4inWidth;
						}
					}
					else if (comboBoxPageSize.SelectedIndex == 1)
					{
						if (radioButtonPortrait.Checked) 
						{
							PageWidth = letterinWidth;
							PageHeight = letterinHeight;
						}
						else 
						{
							PageWidth = letterinHeight;
							PageHeight = letterinWidth;
						}
					}
					else
					{
                        PageWidth = (float)MillimeterToInch((float)numericUpDownWidth.Value);
                        PageHeight = (float)MillimeterToInch((float)numericUpDownHeight.Value);
					}
					maxHeight = (float)MillimeterToInch(maxHeight);
					numericUpDownHeight.Maximum = Convert.ToDecimal(maxHeight);
					maxWidth = (float)MillimeterToInch(maxWidth);
					numericUpDownWidth.Maximum = Convert.ToDecimal(maxWidth);
					minHeight = (float)MillimeterToInch(minHeight);
					numericUpDownHeight.Minimum = Convert.ToDecimal(minHeight);
					minWidth = (float)MillimeterToInch(minWidth);
					numericUpDownWidth.Minimum = Convert.ToDecimal(minWidth);
					convertmmToIn = false;
					UpdateGUI();
					setComboPageSize();
					convertmmToIn = true;
					toSetHight = true;
				}
			}

		}
		

		#region Property
		

		/// <summary>
		/// Plain accessors over the fields; they do no unit conversion and no range checks.
		/// </summary>
		public float PageWidth
		{		
			get
			{
				return pageWidth;
			}
			set
			{
				pageWidth = value;
			}						
		}
		public float PageHeight
		{		
			get
			{
				return pageHeight;
			}
			set
			{
				pageHeight = value;
			}						
		}

		public Color PageColor
		{		
			get
			{
				return pageColor;
			}
			set
			{
				pageColor = value;
			}						
		}

		public bool IsInches
		{		
			get
			{
				return isInches;
			}
			set
			{
				isInches = value;
			}						
		}

		public PAGE_ORIENTATION Orientation
		{		
			get
			{
				return orientation;
			}
			set
			{
				orientation = value;
			}						
		}

		public bool IsApply
		{
			get
			{
				return isApply;
			}
			set
			{
				isApply = value;
			}
		}

		public int PrintQuality
		{		
			get
			{
				return printQuality;
			}
			set
			{
				printQuality = value;
			}						
		}
		#endregion

		private void groupBox3_Enter(object sender, System.EventArgs e)
		{
		
		}

		private void numericUpDownWidth_ValueChanged(object sender, System.EventArgs e)
		{
			afterNumericUpDownChanged();
		}

		private void numericUpDownHeight_ValueChanged(object sender, System.EventArgs e)
		{
			afterNumericUpDownChanged();
		}

		/// <summary>
		/// Shared by the change and leave handlers of both boxes. It works out the orientation and
		/// combo entry again with toSetHight cleared, so a combo change updates only the fields and
		/// does not write back into the box being edited.
		/// </summary>
		private void afterNumericUpDownChanged()
		{
			toSetHight = false;
			checkPortraitOrLandscape();
			setComboPageSize();
			toSetHight = true;
		}

		/// <summary>
		/// Stores the chosen preset in the fields for the current orientation and unit; for
		/// example, A4 landscape in millimeters gives width 297 and height 210. Custom leaves the
		/// fields unchanged. Unless toSetHight is cleared, the fields are then copied into the
		/// boxes, which for Custom rewrites the boxes with the stored size.
		/// </summary>
		private void comboBoxPageSize_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			switch (comboBoxPageSize.SelectedIndex)
			{
				case 0:
					// Each inner else belongs to the unit test, and the outer else belongs to the
					// orientation test.
					if (radioButtonPortrait.Checked)
						if (radioButtonMillimiters.Checked)
						{
							PageWidth = A4mmWidth;
							PageHeight = A4mmHeight;
						}
						else
						{
							PageWidth = A4inWidth;
							PageHeight = A4inHeight;
						}
					else
						if (radioButtonMillimiters.Checked)
						{
							PageWidth = A4mmHeight;
							PageHeight = A4mmWidth;
						}
						else
						{
							PageWidth = A4inHeight;
							PageHeight = A4inWidth;
						}

					break;
				case 1:
					if (radioButtonPortrait.Checked)
						if (radioButtonMillimiters.Checked)
						{
							PageWidth = lettermmWidth;
							PageHeight = lettermmHeight;
						}
						else
						{
							PageWidth = letterinWidth;
							PageHeight = letterinHeight;
						}
					else
						if(radioButtonMillimiters.Checked)
						{
							PageWidth = lettermmHeight;
							PageHeight = lettermmWidth;
						}
						else
						{
							PageWidth = letterinHeight;
							PageHeight = letterinWidth;
						}
					break;
				case 2:
					break;
			}
			if (toSetHight)
			{
				numericUpDownHeight.Value = Convert.ToDecimal(PageHeight);
				numericUpDownWidth.Value = Convert.ToDecimal(PageWidth);
			}
		}

		private void tabPage1_Closing(object sender, TD.SandDock.DockControlClosingEventArgs e)
		{
		}

		/// <summary>
		/// Resets to A4 in millimeters with a white page and the Form1 limits while keeping the
		/// Cancel snapshot; the form stays open afterwards.
		/// </summary>
		private void buttonRestoreDefault_Click(object sender, System.EventArgs e)
		{
			isRestoreDefault = true;
					setCurrentValues(A4mmWidth,
							A4mmHeight,
							false,
							Color.White,
							Form1.MaxPageHeight,
							Form1.MaxPageWidth,
							Form1.MinPageHeight,
							Form1.MinPageWidth);
					UpdateGUI();
			isRestoreDefault = false;
		}

		private void colorPicker1_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			
		}

		private void pageSetupForm_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
		{
		
		}

		private void numericUpDownWidth_Leave(object sender, System.EventArgs e)
		{
			afterNumericUpDownChanged();
		}

		private void numericUpDownHeight_Leave(object sender, System.EventArgs e)
		{
			afterNumericUpDownChanged();
		}


		
		#region Enums

		/// <summary>
		/// Backed by short, with PORTRAIT as 0 and LANDSCAPE as 1.
		/// </summary>
		public enum PAGE_ORIENTATION:short
		{
			PORTRAIT,
			LANDSCAPE
		}

		#endregion
	}
}
