/*
 * Provides the window where the user picks source photos and output directories, sets scaling,
 * thumbnail and quality options, and starts a batch run. The constructor loads settings from a
 * per-user registry key, and each run start writes them back there. cmdBrowse_Click fills
 * malInputFiles; cmdStart_Click validates the inputs, locks part of the form and starts a second
 * thread on ProcessImages. ProcessImages copies the form values into a PhotoResizer, resizes each
 * file in order, advances the progress bar and then unlocks the form. The checkbox handlers keep
 * each numeric box enabled only while its checkbox is checked.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.Win32;
using System.IO;
using System.Threading;

public class frmPhotoSizer : System.Windows.Forms.Form
{
	/// <summary>
	/// Full paths of the files chosen in the last accepted browse; cmdBrowse_Click rebuilds it and
	/// ProcessImages reads it.
	/// </summary>
	protected System.Collections.ArrayList malInputFiles = new System.Collections.ArrayList();
	private System.ComponentModel.Container components = null;
	private System.Windows.Forms.GroupBox grpInput;
	private System.Windows.Forms.Label lblFiles;
	private System.Windows.Forms.Button cmdBrowse;
	private System.Windows.Forms.Button cmdStart;
	private System.Windows.Forms.ProgressBar prgStatus;
	private System.Windows.Forms.OpenFileDialog dlgInputFiles;
	private System.Windows.Forms.Button cmdAbout;
	private System.Windows.Forms.TabPage tbOutput;
	private System.Windows.Forms.CheckBox chkLowerCase;
	private System.Windows.Forms.Label lblNote;
	private System.Windows.Forms.ComboBox cboThumbName;
	private System.Windows.Forms.Label lblThumb;
	private System.Windows.Forms.Button cmdBrowseThumb;
	private System.Windows.Forms.TextBox txtThumbDir;
	private System.Windows.Forms.Label label1;
	private System.Windows.Forms.Button cmdBrowseFullSize;
	private System.Windows.Forms.TextBox txtFullSizeDir;
	private System.Windows.Forms.Label lblFullSize;
	private System.Windows.Forms.Label label2;
	private System.Windows.Forms.TabPage tabPage2;
	private System.Windows.Forms.NumericUpDown udTMaxHeight;
	private System.Windows.Forms.CheckBox chkTMaxHeight;
	private System.Windows.Forms.NumericUpDown udTMaxWidth;
	private System.Windows.Forms.CheckBox chkTMaxWidth;
	private System.Windows.Forms.NumericUpDown udMaxHeight;
	private System.Windows.Forms.CheckBox chkMaxHeight;
	private System.Windows.Forms.NumericUpDown udMaxWidth;
	private System.Windows.Forms.CheckBox chkMaxWidth;
	private System.Windows.Forms.NumericUpDown udPercent;
	private System.Windows.Forms.CheckBox chkPercentScale;
	private System.Windows.Forms.Label label15;
	private System.Windows.Forms.NumericUpDown udThumbQual;
	private System.Windows.Forms.Label label16;
	private System.Windows.Forms.Label label14;
	private System.Windows.Forms.NumericUpDown udFSQual;
	private System.Windows.Forms.Label label13;
	private System.Windows.Forms.Label label8;
	private System.Windows.Forms.Label label7;
	private System.Windows.Forms.TabPage tabPage3;
	private System.Windows.Forms.Label lblTZHours;
	private System.Windows.Forms.NumericUpDown udTZOffset;
	private System.Windows.Forms.Label lblAdjTZ;
	private System.Windows.Forms.TabControl tabOptions;
	private System.Windows.Forms.Label label3;
	private System.Windows.Forms.TextBox txtFilePrefix;

	public frmPhotoSizer()
	{
		//
		// Required for Windows Form Designer support
		//
		InitializeComponent();
		
		// CreateSubKey opens the key or creates it, so on a first run every GetValue falls back to
		// the default beside it, and these defaults match the designer's.
		RegistryKey rk = Registry.CurrentUser.CreateSubKey(@"Jordan Ellery\PhotoSizer");
		txtFullSizeDir.Text = (String) rk.GetValue("FullSizeDir", "(Not Set)");
		txtThumbDir.Text = (String) rk.GetValue("ThumbnailDir", "(Not Set)");
		cboThumbName.Text = (String) rk.GetValue("ThumbName", "mini-%f");
		txtFilePrefix.Text = (String) rk.GetValue("FilePrefix", "");
		// Convert turns whatever GetValue returns into the type the control needs; cmdStart_Click
		// writes these same names.
		chkPercentScale.Checked	= Convert.ToBoolean(rk.GetValue("UsePercent", true));
		chkMaxWidth.Checked = Convert.ToBoolean(rk.GetValue("UseMaxWidth", true));
		chkMaxHeight.Checked = Convert.ToBoolean(rk.GetValue("UseMaxHeight", false));
		chkTMaxWidth.Checked = Convert.ToBoolean(rk.GetValue("TUseMaxWidth", false));
		chkTMaxHeight.Checked	= Convert.ToBoolean(rk.GetValue("TUseMaxHeight", true));
		udPercent.Value			= Convert.ToDecimal(rk.GetValue("Percent", 40));
		udMaxWidth.Value		= Convert.ToInt32(rk.GetValue("MaxWidth", 640));
		udMaxHeight.Value		= Convert.ToInt32(rk.GetValue("MaxHeight", 480));
		udTMaxWidth.Value		= Convert.ToInt32(rk.GetValue("TMaxWidth", 100));
		udTMaxHeight.Value		= Convert.ToInt32(rk.GetValue("TMaxHeight", 100));
		udFSQual.Value			= Convert.ToInt32(rk.GetValue("FSQual", 65));
		udThumbQual.Value		= Convert.ToInt32(rk.GetValue("ThumbQual", 50));
		chkLowerCase.Checked	= Convert.ToBoolean(rk.GetValue("LowerCaseFilenames", true));
		
		// We have to do this inside a try/catch block in case the
		// key doesn't exist.  C++ HKCU->ReadInt doesn't
		// complain
		try
		{
			// Besides a missing value, a stored value outside this box's -12 to 12 range, or one
			// Convert cannot read, leaves the box at 0.
			udTZOffset.Value = Convert.ToInt32(rk.GetValue("AdjustTimezone", 0));
		}
		catch (Exception)
		{
			// do nothing
		}
		rk.Close();
		
		// Setting Checked raises CheckedChanged only when the value changes, so these direct calls
		// make each numeric box's Enabled match its checkbox in every case.
		chkMaxHeight_CheckedChanged (this, EventArgs.Empty);
		chkMaxWidth_CheckedChanged (this, EventArgs.Empty);
		chkPercentScale_CheckedChanged (this, EventArgs.Empty);
		chkTMaxHeight_CheckedChanged (this, EventArgs.Empty);
		chkTMaxWidth_CheckedChanged (this, EventArgs.Empty);
	}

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
	/// This method is required for Windows Form Designer support.
	/// Do not change the method contents inside the source code editor. The Forms designer might
	/// not be able to load this method if it was changed manually.
	/// </summary>
	private void InitializeComponent()
	{
		System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmPhotoSizer));
		this.grpInput = new System.Windows.Forms.GroupBox();
		this.cmdBrowse = new System.Windows.Forms.Button();
		this.lblFiles = new System.Windows.Forms.Label();
		this.cmdStart = new System.Windows.Forms.Button();
		this.prgStatus = new System.Windows.Forms.ProgressBar();
		this.dlgInputFiles = new System.Windows.Forms.OpenFileDialog();
		this.cmdAbout = new System.Windows.Forms.Button();
		this.tbOutput = new System.Windows.Forms.TabPage();
		this.chkLowerCase = new System.Windows.Forms.CheckBox();
		this.lblNote = new System.Windows.Forms.Label();
		this.cboThumbName = new System.Windows.Forms.ComboBox();
		this.lblThumb = new System.Windows.Forms.Label();
		this.cmdBrowseThumb = new System.Windows.Forms.Button();
		this.txtThumbDir = new System.Windows.Forms.TextBox();
		this.label1 = new System.Windows.Forms.Label();
		this.cmdBrowseFullSize = new System.Windows.Forms.Button();
		this.txtFullSizeDir = new System.Windows.Forms.TextBox();
		this.lblFullSize = new System.Windows.Forms.Label();
		this.label2 = new System.Windows.Forms.Label();
		this.tabPage2 = new System.Windows.Forms.TabPage();
		this.udTMaxHeight = new System.Windows.Forms.NumericUpDown();
		this.chkTMaxHeight = new System.Windows.Forms.CheckBox();
		this.udTMaxWidth = new System.Windows.Forms.NumericUpDown();
		this.chkTMaxWidth = new System.Windows.Forms.CheckBox();
		this.udMaxHeight = new System.Windows.Forms.NumericUpDown();
		this.chkMaxHeight = new System.Windows.Forms.CheckBox();
		this.udMaxWidth = new System.Windows.Forms.NumericUpDown();
		this.chkMaxWidth = new System.Windows.Forms.CheckBox();
		this.udPercent = new System.Windows.Forms.NumericUpDown();
		this.chkPercentScale = new System.Windows.Forms.CheckBox();
		this.label15 = new System.Windows.Forms.Label();
		this.udThumbQual = new System.Windows.Forms.NumericUpDown();
		this.label16 = new System.Windows.Forms.Label();
		this.label14 = new System.Windows.Forms.Label();
		this.udFSQual = new System.Windows.Forms.NumericUpDown();
		this.label13 = new System.Windows.Forms.Label();
		this.label8 = new System.Windows.Forms.Label();
		this.label7 = new System.Windows.Forms.Label();
		this.tabPage3 = new System.Windows.Forms.TabPage();
		this.lblTZHours = new System.Windows.Forms.Label();
		this.udTZOffset = new System.Windows.Forms.NumericUpDown();
		this.lblAdjTZ = new System.Windows.Forms.Label();
		this.tabOptions = new System.Windows.Forms.TabControl();
		this.label3 = new System.Windows.Forms.Label();
		this.txtFilePrefix = new System.Windows.Forms.TextBox();
		this.grpInput.SuspendLayout();
		this.tbOutput.SuspendLayout();
		this.tabPage2.SuspendLayout();
		((System.ComponentModel.ISupportInitialize)(this.udTMaxHeight)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.udTMaxWidth)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.udMaxHeight)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.udMaxWidth)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.udPercent)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.udThumbQual)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.udFSQual)).BeginInit();
		this.tabPage3.SuspendLayout();
		((System.ComponentModel.ISupportInitialize)(this.udTZOffset)).BeginInit();
		this.tabOptions.SuspendLayout();
		this.SuspendLayout();
		// 
		// grpInput
		// 
		this.grpInput.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
		this.grpInput.Controls.AddRange(new System.Windows.Forms.Control[] {
																				this.cmdBrowse,
																				this.lblFiles});
		this.grpInput.Location = new System.Drawing.Point(8, 8);
		this.grpInput.Name = "grpInput";
		this.grpInput.Size = new System.Drawing.Size(474, 88);
		this.grpInput.TabIndex = 0;
		this.grpInput.TabStop = false;
		this.grpInput.Text = "Input Files";
		// 
		// cmdBrowse
		// 
		this.cmdBrowse.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
		this.cmdBrowse.Location = new System.Drawing.Point(386, 40);
		this.cmdBrowse.Name = "cmdBrowse";
		this.cmdBrowse.TabIndex = 1;
		this.cmdBrowse.Text = "&Browse";
		this.cmdBrowse.Click += new System.EventHandler(this.cmdBrowse_Click);
		// 
		// lblFiles
		// 
		this.lblFiles.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
		this.lblFiles.Location = new System.Drawing.Point(16, 40);
		this.lblFiles.Name = "lblFiles";
		this.lblFiles.Size = new System.Drawing.Size(354, 32);
		this.lblFiles.TabIndex = 0;
		this.lblFiles.Text = "No Files Selected";
		// 
		// cmdStart
		// 
		this.cmdStart.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
		this.cmdStart.Location = new System.Drawing.Point(402, 306);
		this.cmdStart.Name = "cmdStart";
		this.cmdStart.TabIndex = 3;
		this.cmdStart.Text = "&Start";
		this.cmdStart.Click += new System.EventHandler(this.cmdStart_Click);
		// 
		// prgStatus
		// 
		this.prgStatus.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
		this.prgStatus.Location = new System.Drawing.Point(8, 306);
		this.prgStatus.Name = "prgStatus";
		this.prgStatus.Size = new System.Drawing.Size(306, 23);
		this.prgStatus.TabIndex = 4;
		// 
		// dlgInputFiles
		// 
		this.dlgInputFiles.Filter = "JPEG Images|*.jpg|All Files|*.*";
		this.dlgInputFiles.Multiselect = true;
		this.dlgInputFiles.Title = "Select Input Files";
		// 
		// cmdAbout
		// 
		this.cmdAbout.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
		this.cmdAbout.Location = new System.Drawing.Point(322, 306);
		this.cmdAbout.Name = "cmdAbout";
		this.cmdAbout.TabIndex = 5;
		this.cmdAbout.Text = "&About";
		this.cmdAbout.Click += new System.EventHandler(this.cmdAbout_Click);
		// 
		// tbOutput
		// 
		this.tbOutput.Controls.AddRange(new System.Windows.Forms.Control[] {
																				this.txtFilePrefix,
																				this.label3,
																				this.chkLowerCase,
																				this.lblNote,
																				this.cboThumbName,
																				this.lblThumb,
																				this.cmdBrowseThumb,
																				this.txtThumbDir,
																				this.label1,
																				this.cmdBrowseFullSize,
																				this.txtFullSizeDir,
																				this.lblFullSize,
																				this.label2});
		this.tbOutput.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
		this.tbOutput.Location = new System.Drawing.Point(4, 22);
		this.tbOutput.Name = "tbOutput";
		this.tbOutput.Size = new System.Drawing.Size(464, 166);
		this.tbOutput.TabIndex = 0;
		this.tbOutput.Text = "Output Directories";
		// 
		// chkLowerCase
		// 
		this.chkLowerCase.Checked = true;
		this.chkLowerCase.CheckState = System.Windows.Forms.CheckState.Checked;
		this.chkLowerCase.Location = new System.Drawing.Point(112, 136);
		this.chkLowerCase.Name = "chkLowerCase";
		this.chkLowerCase.Size = new System.Drawing.Size(136, 16);
		this.chkLowerCase.TabIndex = 20;
		this.chkLowerCase.Text = "Lower Case Filenames";
		// 
		// lblNote
		// 
		this.lblNote.AutoSize = true;
		this.lblNote.Location = new System.Drawing.Point(219, 77);
		this.lblNote.Name = "lblNote";
		this.lblNote.Size = new System.Drawing.Size(222, 14);
		this.lblNote.TabIndex = 19;
		this.lblNote.Text = "%f = Original Filename (Extension ignored)";
		// 
		// cboThumbName
		// 
		this.cboThumbName.ItemHeight = 13;
		this.cboThumbName.Items.AddRange(new System.Object[] {
																"mini-%f",
																"%f-thumb",
																"%ft"});
		this.cboThumbName.Location = new System.Drawing.Point(107, 76);
		this.cboThumbName.Name = "cboThumbName";
		this.cboThumbName.Size = new System.Drawing.Size(104, 21);
		this.cboThumbName.TabIndex = 18;
		this.cboThumbName.Text = "mini-%f";
		// 
		// lblThumb
		// 
		this.lblThumb.AutoSize = true;
		this.lblThumb.Location = new System.Drawing.Point(11, 79);
		this.lblThumb.Name = "lblThumb";
		this.lblThumb.Size = new System.Drawing.Size(81, 14);
		this.lblThumb.TabIndex = 17;
		this.lblThumb.Text = "Thumb Names:";
		// 
		// cmdBrowseThumb
		// 
		this.cmdBrowseThumb.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
		this.cmdBrowseThumb.Location = new System.Drawing.Point(379, 49);
		this.cmdBrowseThumb.Name = "cmdBrowseThumb";
		this.cmdBrowseThumb.TabIndex = 15;
		this.cmdBrowseThumb.Text = "Br&owse";
		this.cmdBrowseThumb.Click += new System.EventHandler(this.cmdBrowseThumb_Click);
		// 
		// txtThumbDir
		// 
		this.txtThumbDir.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right);
		this.txtThumbDir.BackColor = System.Drawing.SystemColors.Control;
		this.txtThumbDir.Location = new System.Drawing.Point(107, 50);
		this.txtThumbDir.Name = "txtThumbDir";
		this.txtThumbDir.ReadOnly = true;
		this.txtThumbDir.Size = new System.Drawing.Size(256, 21);
		this.txtThumbDir.TabIndex = 14;
		this.txtThumbDir.Text = "(Not Set)";
		// 
		// label1
		// 
		this.label1.AutoSize = true;
		this.label1.Location = new System.Drawing.Point(27, 48);
		this.label1.Name = "label1";
		this.label1.Size = new System.Drawing.Size(66, 14);
		this.label1.TabIndex = 13;
		this.label1.Text = "Thumbnails:";
		// 
		// cmdBrowseFullSize
		// 
		this.cmdBrowseFullSize.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
		this.cmdBrowseFullSize.Location = new System.Drawing.Point(379, 18);
		this.cmdBrowseFullSize.Name = "cmdBrowseFullSize";
		this.cmdBrowseFullSize.TabIndex = 12;
		this.cmdBrowseFullSize.Text = "B&rowse";
		this.cmdBrowseFullSize.Click += new System.EventHandler(this.cmdBrowseFullSize_Click);
		// 
		// txtFullSizeDir
		// 
		this.txtFullSizeDir.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right);
		this.txtFullSizeDir.BackColor = System.Drawing.SystemColors.Control;
		this.txtFullSizeDir.Location = new System.Drawing.Point(107, 19);
		this.txtFullSizeDir.Name = "txtFullSizeDir";
		this.txtFullSizeDir.ReadOnly = true;
		this.txtFullSizeDir.Size = new System.Drawing.Size(256, 21);
		this.txtFullSizeDir.TabIndex = 11;
		this.txtFullSizeDir.Text = "(Not Set)";
		// 
		// lblFullSize
		// 
		this.lblFullSize.AutoSize = true;
		this.lblFullSize.Location = new System.Drawing.Point(19, 17);
		this.lblFullSize.Name = "lblFullSize";
		this.lblFullSize.Size = new System.Drawing.Size(72, 14);
		this.lblFullSize.TabIndex = 10;
		this.lblFullSize.Text = "Full Size Pics:";
		// 
		// label2
		// 
		this.label2.AutoSize = true;
		this.label2.Location = new System.Drawing.Point(11, 79);
		this.label2.Name = "label2";
		this.label2.Size = new System.Drawing.Size(81, 14);
		this.label2.TabIndex = 16;
		this.label2.Text = "Thumb Names:";
		// 
		// tabPage2
		// 
		this.tabPage2.Controls.AddRange(new System.Windows.Forms.Control[] {
																			   this.udTMaxHeight,
																			   this.chkTMaxHeight,
																			   this.udTMaxWidth,
																			   this.chkTMaxWidth,
																			   this.udMaxHeight,
																			   this.chkMaxHeight,
																			   this.udMaxWidth,
																			   this.chkMaxWidth,
																			   this.udPercent,
																			   this.chkPercentScale,
																			   this.label15,
																			   this.udThumbQual,
																			   this.label16,
																			   this.label14,
																			   this.udFSQual,
																			   this.label13,
																			   this.label8,
																			   this.label7});
		this.tabPage2.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
		this.tabPage2.Location = new System.Drawing.Point(4, 22);
		this.tabPage2.Name = "tabPage2";
		this.tabPage2.Size = new System.Drawing.Size(464, 150);
		this.tabPage2.TabIndex = 1;
		this.tabPage2.Text = "Destination Size";
		// 
		// udTMaxHeight
		// 
		this.udTMaxHeight.Location = new System.Drawing.Point(385, 61);
		this.udTMaxHeight.Maximum = new System.Decimal(new int[] {
																	 5000,
																	 0,
																	 0,
																	 0});
		this.udTMaxHeight.Name = "udTMaxHeight";
		this.udTMaxHeight.Size = new System.Drawing.Size(48, 21);
		this.udTMaxHeight.TabIndex = 53;
		this.udTMaxHeight.Value = new System.Decimal(new int[] {
																   100,
																   0,
																   0,
																   0});
		// 
		// chkTMaxHeight
		// 
		this.chkTMaxHeight.Checked = true;
		this.chkTMaxHeight.CheckState = System.Windows.Forms.CheckState.Checked;
		this.chkTMaxHeight.Location = new System.Drawing.Point(249, 63);
		this.chkTMaxHeight.Name = "chkTMaxHeight";
		this.chkTMaxHeight.Size = new System.Drawing.Size(112, 16);
		this.chkTMaxHeight.TabIndex = 52;
		this.chkTMaxHeight.Text = "Maximum Height";
		this.chkTMaxHeight.CheckedChanged += new System.EventHandler(this.chkTMaxHeight_CheckedChanged);
		// 
		// udTMaxWidth
		// 
		this.udTMaxWidth.Enabled = false;
		this.udTMaxWidth.Location = new System.Drawing.Point(385, 37);
		this.udTMaxWidth.Maximum = new System.Decimal(new int[] {
																	5000,
																	0,
																	0,
																	0});
		this.udTMaxWidth.Name = "udTMaxWidth";
		this.udTMaxWidth.Size = new System.Drawing.Size(48, 21);
		this.udTMaxWidth.TabIndex = 51;
		this.udTMaxWidth.Value = new System.Decimal(new int[] {
																  100,
																  0,
																  0,
																  0});
		// 
		// chkTMaxWidth
		// 
		this.chkTMaxWidth.Location = new System.Drawing.Point(249, 39);
		this.chkTMaxWidth.Name = "chkTMaxWidth";
		this.chkTMaxWidth.Size = new System.Drawing.Size(104, 16);
		this.chkTMaxWidth.TabIndex = 50;
		this.chkTMaxWidth.Text = "Maximum Width";
		this.chkTMaxWidth.CheckedChanged += new System.EventHandler(this.chkTMaxWidth_CheckedChanged);
		// 
		// udMaxHeight
		// 
		this.udMaxHeight.Enabled = false;
		this.udMaxHeight.Location = new System.Drawing.Point(153, 85);
		this.udMaxHeight.Maximum = new System.Decimal(new int[] {
																	5000,
																	0,
																	0,
																	0});
		this.udMaxHeight.Name = "udMaxHeight";
		this.udMaxHeight.Size = new System.Drawing.Size(48, 21);
		this.udMaxHeight.TabIndex = 49;
		this.udMaxHeight.Value = new System.Decimal(new int[] {
																  480,
																  0,
																  0,
																  0});
		// 
		// chkMaxHeight
		// 
		this.chkMaxHeight.Location = new System.Drawing.Point(17, 87);
		this.chkMaxHeight.Name = "chkMaxHeight";
		this.chkMaxHeight.Size = new System.Drawing.Size(112, 16);
		this.chkMaxHeight.TabIndex = 48;
		this.chkMaxHeight.Text = "Maximum Height";
		this.chkMaxHeight.CheckedChanged += new System.EventHandler(this.chkMaxHeight_CheckedChanged);
		// 
		// udMaxWidth
		// 
		this.udMaxWidth.Location = new System.Drawing.Point(153, 61);
		this.udMaxWidth.Maximum = new System.Decimal(new int[] {
																   5000,
																   0,
																   0,
																   0});
		this.udMaxWidth.Name = "udMaxWidth";
		this.udMaxWidth.Size = new System.Drawing.Size(48, 21);
		this.udMaxWidth.TabIndex = 47;
		this.udMaxWidth.Value = new System.Decimal(new int[] {
																 640,
																 0,
																 0,
																 0});
		// 
		// chkMaxWidth
		// 
		this.chkMaxWidth.Checked = true;
		this.chkMaxWidth.CheckState = System.Windows.Forms.CheckState.Checked;
		this.chkMaxWidth.Location = new System.Drawing.Point(17, 63);
		this.chkMaxWidth.Name = "chkMaxWidth";
		this.chkMaxWidth.Size = new System.Drawing.Size(104, 16);
		this.chkMaxWidth.TabIndex = 46;
		this.chkMaxWidth.Text = "Maximum Width";
		this.chkMaxWidth.CheckedChanged += new System.EventHandler(this.chkMaxWidth_CheckedChanged);
		// 
		// udPercent
		// 
		this.udPercent.Location = new System.Drawing.Point(153, 37);
		this.udPercent.Minimum = new System.Decimal(new int[] {
																  1,
																  0,
																  0,
																  0});
		this.udPercent.Name = "udPercent";
		this.udPercent.Size = new System.Drawing.Size(48, 21);
		this.udPercent.TabIndex = 45;
		this.udPercent.Value = new System.Decimal(new int[] {
																40,
																0,
																0,
																0});
		// 
		// chkPercentScale
		// 
		this.chkPercentScale.Checked = true;
		this.chkPercentScale.CheckState = System.Windows.Forms.CheckState.Checked;
		this.chkPercentScale.Location = new System.Drawing.Point(17, 39);
		this.chkPercentScale.Name = "chkPercentScale";
		this.chkPercentScale.Size = new System.Drawing.Size(112, 16);
		this.chkPercentScale.TabIndex = 44;
		this.chkPercentScale.Text = "Percentage Scale";
		this.chkPercentScale.CheckedChanged += new System.EventHandler(this.chkPercentScale_CheckedChanged);
		// 
		// label15
		// 
		this.label15.AutoSize = true;
		this.label15.Location = new System.Drawing.Point(433, 88);
		this.label15.Name = "label15";
		this.label15.Size = new System.Drawing.Size(15, 14);
		this.label15.TabIndex = 43;
		this.label15.Text = "%";
		// 
		// udThumbQual
		// 
		this.udThumbQual.Location = new System.Drawing.Point(385, 85);
		this.udThumbQual.Name = "udThumbQual";
		this.udThumbQual.Size = new System.Drawing.Size(40, 21);
		this.udThumbQual.TabIndex = 42;
		this.udThumbQual.Value = new System.Decimal(new int[] {
																  50,
																  0,
																  0,
																  0});
		// 
		// label16
		// 
		this.label16.AutoSize = true;
		this.label16.Location = new System.Drawing.Point(321, 88);
		this.label16.Name = "label16";
		this.label16.Size = new System.Drawing.Size(43, 14);
		this.label16.TabIndex = 41;
		this.label16.Text = "Quality:";
		// 
		// label14
		// 
		this.label14.AutoSize = true;
		this.label14.Location = new System.Drawing.Point(201, 112);
		this.label14.Name = "label14";
		this.label14.Size = new System.Drawing.Size(15, 14);
		this.label14.TabIndex = 40;
		this.label14.Text = "%";
		// 
		// udFSQual
		// 
		this.udFSQual.Location = new System.Drawing.Point(153, 109);
		this.udFSQual.Name = "udFSQual";
		this.udFSQual.Size = new System.Drawing.Size(40, 21);
		this.udFSQual.TabIndex = 39;
		this.udFSQual.Value = new System.Decimal(new int[] {
															   65,
															   0,
															   0,
															   0});
		// 
		// label13
		// 
		this.label13.AutoSize = true;
		this.label13.Location = new System.Drawing.Point(89, 112);
		this.label13.Name = "label13";
		this.label13.Size = new System.Drawing.Size(43, 14);
		this.label13.TabIndex = 38;
		this.label13.Text = "Quality:";
		// 
		// label8
		// 
		this.label8.AutoSize = true;
		this.label8.Location = new System.Drawing.Point(257, 13);
		this.label8.Name = "label8";
		this.label8.Size = new System.Drawing.Size(66, 14);
		this.label8.TabIndex = 37;
		this.label8.Text = "Thumbnails:";
		// 
		// label7
		// 
		this.label7.AutoSize = true;
		this.label7.Location = new System.Drawing.Point(9, 13);
		this.label7.Name = "label7";
		this.label7.Size = new System.Drawing.Size(49, 14);
		this.label7.TabIndex = 36;
		this.label7.Text = "Full Size:";
		// 
		// tabPage3
		// 
		this.tabPage3.Controls.AddRange(new System.Windows.Forms.Control[] {
																			   this.lblTZHours,
																			   this.udTZOffset,
																			   this.lblAdjTZ});
		this.tabPage3.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
		this.tabPage3.Location = new System.Drawing.Point(4, 22);
		this.tabPage3.Name = "tabPage3";
		this.tabPage3.Size = new System.Drawing.Size(464, 166);
		this.tabPage3.TabIndex = 2;
		this.tabPage3.Text = "Options";
		// 
		// lblTZHours
		// 
		this.lblTZHours.AutoSize = true;
		this.lblTZHours.Location = new System.Drawing.Point(168, 16);
		this.lblTZHours.Name = "lblTZHours";
		this.lblTZHours.Size = new System.Drawing.Size(32, 14);
		this.lblTZHours.TabIndex = 7;
		this.lblTZHours.Text = "hours";
		// 
		// udTZOffset
		// 
		this.udTZOffset.Location = new System.Drawing.Point(120, 16);
		this.udTZOffset.Maximum = new System.Decimal(new int[] {
																   12,
																   0,
																   0,
																   0});
		this.udTZOffset.Minimum = new System.Decimal(new int[] {
																   12,
																   0,
																   0,
																   -2147483648});
		this.udTZOffset.Name = "udTZOffset";
		this.udTZOffset.Size = new System.Drawing.Size(40, 21);
		this.udTZOffset.TabIndex = 6;
		// 
		// lblAdjTZ
		// 
		this.lblAdjTZ.AutoSize = true;
		this.lblAdjTZ.Location = new System.Drawing.Point(8, 16);
		this.lblAdjTZ.Name = "lblAdjTZ";
		this.lblAdjTZ.Size = new System.Drawing.Size(98, 14);
		this.lblAdjTZ.TabIndex = 5;
		this.lblAdjTZ.Text = "Adjust Timestamp:";
		// 
		// tabOptions
		// 
		this.tabOptions.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
		this.tabOptions.Size = new System.Drawing.Size(472, 192);
		this.tabOptions.Controls.AddRange(new System.Windows.Forms.Control[] {
																				 this.tbOutput,
																				 this.tabPage2,
																				 this.tabPage3});
		this.tabOptions.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
		this.tabOptions.ItemSize = new System.Drawing.Size(58, 18);
		this.tabOptions.Location = new System.Drawing.Point(8, 104);
		this.tabOptions.Name = "tabOptions";
		this.tabOptions.SelectedIndex = 0;
		this.tabOptions.TabIndex = 7;
		// 
		// label3
		// 
		this.label3.AutoSize = true;
		this.label3.Location = new System.Drawing.Point(32, 107);
		this.label3.Name = "label3";
		this.label3.Size = new System.Drawing.Size(57, 14);
		this.label3.TabIndex = 21;
		this.label3.Text = "File Prefix:";
		// 
		// txtFilePrefix
		// 
		this.txtFilePrefix.AcceptsTab = true;
		this.txtFilePrefix.Location = new System.Drawing.Point(107, 104);
		this.txtFilePrefix.Name = "txtFilePrefix";
		this.txtFilePrefix.TabIndex = 22;
		this.txtFilePrefix.Text = "";
		// 
		// frmPhotoSizer
		// 
		this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
		this.ClientSize = new System.Drawing.Size(490, 336);
		this.Controls.AddRange(new System.Windows.Forms.Control[] {
																	  this.tabOptions,
																	  this.cmdAbout,
																	  this.prgStatus,
																	  this.cmdStart,
																	  this.grpInput});
		this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
		this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
		this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
		this.MaximizeBox = false;
		this.Name = "frmPhotoSizer";
		this.Text = "Photo Resizer";
		this.grpInput.ResumeLayout(false);
		this.tbOutput.ResumeLayout(false);
		this.tabPage2.ResumeLayout(false);
		((System.ComponentModel.ISupportInitialize)(this.udTMaxHeight)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.udTMaxWidth)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.udMaxHeight)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.udMaxWidth)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.udPercent)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.udThumbQual)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.udFSQual)).EndInit();
		this.tabPage3.ResumeLayout(false);
		((System.ComponentModel.ISupportInitialize)(this.udTZOffset)).EndInit();
		this.tabOptions.ResumeLayout(false);
		this.ResumeLayout(false);

	}
	#endregion

	/// <summary>
	/// The main entry point for the application.
	/// </summary>
	[STAThread]
	static void Main() 
	{
		// Runs the message loop on this single-threaded-apartment thread until the form closes.
		Application.Run(new frmPhotoSizer());
	}

	/// <summary>
	/// Picking files is refused until both output directories exist.
	/// </summary>
	private void cmdBrowse_Click(object sender, System.EventArgs e)
	{
		// Check to see whether the dirs exist
		if (Directory.Exists(txtFullSizeDir.Text) == false)
		{
			MessageBox.Show(this, "Full Size Destination directory does not exist",
				"PhotoSizer", MessageBoxButtons.OK, MessageBoxIcon.Warning);
			return;
		}
		
		if (Directory.Exists(txtThumbDir.Text) == false)
		{
			MessageBox.Show(this, "Thumbnail Destination directory does not exist",
				"PhotoSizer", MessageBoxButtons.OK, MessageBoxIcon.Warning);
			return;
		}
		
		// If dirs are set, allow user to select the files
		if (dlgInputFiles.ShowDialog() == DialogResult.OK)
		{
			// On an accepted dialog the list and label are rebuilt from scratch, dropping the
			// earlier selection; cancelling leaves both as they were.
			lblFiles.Text = "";
			
			// Get the filenames
			IEnumerator ie = dlgInputFiles.FileNames.GetEnumerator();
			malInputFiles.Clear();
			
			while(ie.MoveNext())
			{
				malInputFiles.Add(ie.Current);
				
				// get filename and show in string
				FileInfo fi = new FileInfo(ie.Current.ToString());
				// The label shows names only, each followed by "; ", as in a.jpg; b.jpg; .
				lblFiles.Text += fi.Name + "; ";
			}
		}		
	}

	private void cmdBrowseFullSize_Click(object sender, System.EventArgs e)
	{
		DirectoryDialog dd = new DirectoryDialog();
		dd.Title = "Locate Full Size Output directory";
		
		if (dd.ShowDialog() == DialogResult.OK)
		{
			txtFullSizeDir.Text = dd.Selected;
			
			// If Thumbnail dir not set, set it
			if (txtThumbDir.Text == "(Not Set)")
				txtThumbDir.Text = txtFullSizeDir.Text;
		}
	}

	private void cmdBrowseThumb_Click(object sender, System.EventArgs e)
	{
		DirectoryDialog dd = new DirectoryDialog();
		dd.Title = "Locate Thumbnail Output directory";
		
		if (dd.ShowDialog() == DialogResult.OK)
		{
			txtThumbDir.Text = dd.Selected;
		}
	}

	/// <summary>
	/// The checks run in order; the first failure shows a warning and returns before anything is
	/// saved or locked.
	/// </summary>
	private void cmdStart_Click(object sender, System.EventArgs e)
	{
		// Check for errors
		if (malInputFiles.Count == 0)
		{
			MessageBox.Show(this, "No input files selected!",
				"PhotoSizer", MessageBoxButtons.OK, MessageBoxIcon.Warning);
			return;
		}
		
		// Check outpud dirs are set
		if ((txtFullSizeDir.Text == "(Not Set)") 
			|| (txtThumbDir.Text == "(Not Set)"))
		{
			MessageBox.Show(this, "Output directory not set!",
				"PhotoSizer", MessageBoxButtons.OK, MessageBoxIcon.Warning);
			return;
		}
		
		// Check thumbnail naming scheme is correct
		if ((cboThumbName.Text == "")
			|| (cboThumbName.Text.IndexOf("%f") == -1))
		{
			// Requiring %f means that, for runs started here, ConstructThumbName takes its replace
			// branch and builds a .jpg name from each source.
			MessageBox.Show(this, "Invalid Thumbnail naming string!",
				"PhotoSizer", MessageBoxButtons.OK, MessageBoxIcon.Warning);
			cboThumbName.Focus();
			return;
		}

		// at least one thumbnail constraint must be selected
		if (chkTMaxHeight.Checked == false && chkTMaxWidth.Checked == false)
		{
			// At least one box is required because PhotoResizer caps one thumbnail side; when both
			// are checked, ProcessImages ends up capping the height.
			MessageBox.Show (this, "You must select at least one option for Thumbnails", 
				"PhotoSizer", MessageBoxButtons.OK, MessageBoxIcon.Warning);
			return;
		}
		
		// get ready to start, save registry entries
		RegistryKey rk = Registry.CurrentUser.CreateSubKey(@"Jordan Ellery\PhotoSizer");
		// Settings are saved before the run begins, so they persist even if the run does not
		// finish.
		rk.SetValue("FullSizeDir", txtFullSizeDir.Text);
		rk.SetValue("ThumbnailDir", txtThumbDir.Text);
		rk.SetValue("ThumbName", cboThumbName.Text);
		rk.SetValue("FilePrefix", txtFilePrefix.Text);
		rk.SetValue("UsePercent", chkPercentScale.Checked);
		rk.SetValue("UseMaxWidth", chkMaxWidth.Checked);
		rk.SetValue("UseMaxHeight", chkMaxHeight.Checked);
		rk.SetValue("TUseMaxWidth", chkTMaxWidth.Checked);
		rk.SetValue("TUseMaxHeight", chkTMaxHeight.Checked);
		// NumericUpDown values are decimals; the constructor reads them back through Convert.
		rk.SetValue("Percent", udPercent.Value);
		rk.SetValue("MaxWidth", udMaxWidth.Value);
		rk.SetValue("MaxHeight", udMaxHeight.Value);
		rk.SetValue("TMaxWidth", udTMaxWidth.Value);
		rk.SetValue("TMaxHeight", udTMaxHeight.Value);
		rk.SetValue("FSQual", udFSQual.Value);
		rk.SetValue("ThumbQual", udThumbQual.Value);
		rk.SetValue("LowerCaseFilenames", chkLowerCase.Checked);
		rk.SetValue("AdjustTimezone", udTZOffset.Value);
		rk.Close();
		
		// Lock any fields that could be changed
		foreach (Control c in grpInput.Controls)
			c.Enabled = false;

		// Only the input group, the output tab and Start are locked. The size and options tabs
		// stay editable, but ProcessImages copies their values once at its start, so later edits
		// do not affect a running batch.
		foreach (Control c in tbOutput.Controls)
			c.Enabled = false;
		cmdStart.Enabled = false;
		
		// Create a thread for processing
		Thread xThread = new Thread(new ThreadStart(ProcessImages));
		// The batch runs on a separate thread, and this method returns at once.
		xThread.Start();
	}

	private void ProcessImages()
	{
		// Initialise progress bar
		prgStatus.Maximum = malInputFiles.Count;
		prgStatus.Value = 0;
		
		// The thumbnail pattern goes to the constructor as its backup format.
		PhotoResizer pr = new PhotoResizer(txtFullSizeDir.Text, txtThumbDir.Text,
			cboThumbName.Text, (int)udFSQual.Value, (int)udThumbQual.Value);

		// Setting the offset here also fixes the date stamp for every file of this run.
		pr.TimezoneOffset = (int)udTZOffset.Value;
		pr.FilePrefix = txtFilePrefix.Text;
		pr.UsePercent = chkPercentScale.Checked;
		pr.Percent = (int)udPercent.Value;
		pr.UseMaxWidth = chkMaxWidth.Checked;
		pr.MaxWidth = (int)udMaxWidth.Value;
		pr.UseMaxHeight = chkMaxHeight.Checked;
		pr.MaxHeight = (int)udMaxHeight.Value;
		// Order matters here, because the two flag setters share one flag and the two limit
		// setters share one limit that is stored only while its side is active. With width only,
		// the width limit is stored, TUseMaxHeight=false keeps width active, and the height limit
		// is ignored. With both checked, the width is stored first, then the height flag wins and
		// the height limit overwrites it.
		pr.TUseMaxWidth = chkTMaxWidth.Checked;
		pr.TMaxWidth = (int)udTMaxWidth.Value;
		pr.TUseMaxHeight = chkTMaxHeight.Checked;
		pr.TMaxHeight = (int)udTMaxHeight.Value;
		pr.ChangeToLower = chkLowerCase.Checked;
		// Start processing	
		IEnumerator ie = malInputFiles.GetEnumerator();
		while(ie.MoveNext())
		{
			// Files are processed in the order they were chosen; ie.Current is the full path added
			// by cmdBrowse_Click.
			pr.ResizePhoto(ie.Current.ToString());
			prgStatus.Increment(1);
		}
		
		pr = null;
		// Shown from the worker thread with no owner window; the controls are re-enabled only
		// after it is dismissed.
		MessageBox.Show("Finished Processing!", "PhotoResizer",
				MessageBoxButtons.OK, MessageBoxIcon.Information);
		
		// Re-enable disabled fields
		foreach (Control c in grpInput.Controls)
			c.Enabled = true;
		
		foreach (Control c in tbOutput.Controls)
			c.Enabled = true;
		cmdStart.Enabled = true;
		
		// Enable/Disable boxes
		chkMaxHeight_CheckedChanged (this, EventArgs.Empty);
		chkMaxWidth_CheckedChanged (this, EventArgs.Empty);
		chkPercentScale_CheckedChanged (this, EventArgs.Empty);
		chkTMaxHeight_CheckedChanged (this, EventArgs.Empty);
		chkTMaxWidth_CheckedChanged (this, EventArgs.Empty);
	}

	/// <summary>
	/// This handler and the four below tie a numeric box's Enabled to its checkbox; the constructor
	/// and ProcessImages also call them directly.
	/// </summary>
	private void chkPercentScale_CheckedChanged(object sender, System.EventArgs e)
	{
		udPercent.Enabled = chkPercentScale.Checked;
	}

	private void chkMaxWidth_CheckedChanged(object sender, System.EventArgs e)
	{
		udMaxWidth.Enabled = chkMaxWidth.Checked;
	}

	private void chkMaxHeight_CheckedChanged(object sender, System.EventArgs e)
	{
		udMaxHeight.Enabled = chkMaxHeight.Checked;
	}

	private void chkTMaxWidth_CheckedChanged(object sender, System.EventArgs e)
	{
		udTMaxWidth.Enabled = chkTMaxWidth.Checked;
	}

	private void chkTMaxHeight_CheckedChanged(object sender, System.EventArgs e)
	{
		udTMaxHeight.Enabled = chkTMaxHeight.Checked;
	}

	private void cmdAbout_Click(object sender, System.EventArgs e)
	{
		// Shown modally with this form as its owner.
		frmAbout frm = new frmAbout();
		frm.ShowDialog(this);
	}
}
