/*
 * Shows a fixed-size about dialog with a title, a description and the product version. The
 * constructor builds the controls and then puts the running version into the version label. The
 * Close button returns OK and is the accept button, so Enter also closes the dialog.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

/* A simple about box */

public class frmAbout : System.Windows.Forms.Form
{
	private System.Windows.Forms.Label lblTitle;
	private System.Windows.Forms.Label lblNote;
	private System.Windows.Forms.Label lblFreeware;
	private System.Windows.Forms.Label lblVersion;
	private System.Windows.Forms.Button cmdClose;
	private System.Windows.Forms.Label lblEMail;
	private System.Windows.Forms.Label label1;
	/// <summary>
	/// Required designer variable.
	/// </summary>
	private System.ComponentModel.Container components = null;

	public frmAbout()
	{
		InitializeComponent();
		// Must follow InitializeComponent, which creates lblVersion and gives it placeholder text
		// that this line replaces.
		this.lblVersion.Text = Application.ProductVersion;
	}

	/// <summary>
	/// Clean up any resources being used.
	/// </summary>
	protected override void Dispose( bool disposing )
	{
		if( disposing )
		{
			// Nothing in this class ever assigns components, so it stays null and this check skips
			// the Dispose call.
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
		this.lblTitle = new System.Windows.Forms.Label();
		this.lblNote = new System.Windows.Forms.Label();
		this.lblFreeware = new System.Windows.Forms.Label();
		this.lblVersion = new System.Windows.Forms.Label();
		this.cmdClose = new System.Windows.Forms.Button();
		this.lblEMail = new System.Windows.Forms.Label();
		this.label1 = new System.Windows.Forms.Label();
		this.SuspendLayout();
		// 
		// lblTitle
		// 
		this.lblTitle.AutoSize = true;
		this.lblTitle.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
		this.lblTitle.Location = new System.Drawing.Point(8, 8);
		this.lblTitle.Name = "lblTitle";
		this.lblTitle.Size = new System.Drawing.Size(106, 20);
		this.lblTitle.TabIndex = 0;
		this.lblTitle.Text = "PhotoSizer";
		// 
		// lblNote
		// 
		this.lblNote.Location = new System.Drawing.Point(16, 48);
		this.lblNote.Name = "lblNote";
		this.lblNote.Size = new System.Drawing.Size(280, 72);
		this.lblNote.TabIndex = 1;
		this.lblNote.Text = "PhotoSizer is a small .NET application written to simplify the resizing of photos" +
			" for my web site.  I always ended up using multiple programs to create the full" +
			"-size and thumbnail images for my site, and decided that it was easier to write" +
			" a utility to do this for me.";
		this.lblNote.TextAlign = System.Drawing.ContentAlignment.TopCenter;
		// 
		// lblFreeware
		// 
		this.lblFreeware.AutoSize = true;
		this.lblFreeware.Location = new System.Drawing.Point(240, 8);
		this.lblFreeware.Name = "lblFreeware";
		this.lblFreeware.Size = new System.Drawing.Size(55, 13);
		this.lblFreeware.TabIndex = 4;
		this.lblFreeware.Text = "Freeware!";
		// 
		// lblVersion
		// 
		this.lblVersion.AutoSize = true;
		this.lblVersion.Location = new System.Drawing.Point(128, 16);
		this.lblVersion.Name = "lblVersion";
		this.lblVersion.Size = new System.Drawing.Size(68, 13);
		this.lblVersion.TabIndex = 5;
		this.lblVersion.Text = "#VERSION#";
		// 
		// cmdClose
		// 
		this.cmdClose.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
		this.cmdClose.DialogResult = System.Windows.Forms.DialogResult.OK;
		this.cmdClose.Location = new System.Drawing.Point(264, 128);
		this.cmdClose.Name = "cmdClose";
		this.cmdClose.TabIndex = 6;
		this.cmdClose.Text = "Close";
		// 
		// lblEMail
		// 
		this.lblEMail.AutoSize = true;
		this.lblEMail.Location = new System.Drawing.Point(8, 120);
		this.lblEMail.Name = "lblEMail";
		this.lblEMail.Size = new System.Drawing.Size(162, 13);
		this.lblEMail.TabIndex = 7;
		this.lblEMail.Text = "E-Mail: author@mail.example";
		// 
		// label1
		// 
		this.label1.AutoSize = true;
		this.label1.Location = new System.Drawing.Point(8, 136);
		this.label1.Name = "label1";
		this.label1.Size = new System.Drawing.Size(219, 13);
		this.label1.TabIndex = 8;
		this.label1.Text = "WWW: http://www.homepage.example/";
		// 
		// frmAbout
		// 
		this.AcceptButton = this.cmdClose;
		this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
		this.ClientSize = new System.Drawing.Size(346, 160);
		this.Controls.AddRange(new System.Windows.Forms.Control[] {
																	  this.label1,
																	  this.lblEMail,
																	  this.cmdClose,
																	  this.lblVersion,
																	  this.lblFreeware,
																	  this.lblNote,
																	  this.lblTitle});
		this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
		this.MaximizeBox = false;
		this.MinimizeBox = false;
		this.Name = "frmAbout";
		this.Text = "About PhotoSizer";
		this.ResumeLayout(false);
	}
	#endregion
}
