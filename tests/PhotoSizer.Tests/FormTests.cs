/*
 * Drives the WinForms windows directly in xUnit tests: default and saved settings on start, a full
 * Start run over one photo, the checkbox-to-spinner wiring and the About box version. The
 * constructor and Dispose run around every test, so each test begins with no settings key under
 * the current user, and whatever was there before is written back afterwards.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

// The forms need a display (xvfb-run); the settings key is put back as it was
public class FormTests : IDisposable
{
	private const string SETTINGS_KEY = @"Jordan Ellery\PhotoSizer";
	/// <summary>
	/// Stays null when the key did not exist before the test, so Dispose then leaves it deleted.
	/// </summary>
	private Hashtable mhtSaved = null;

	public FormTests()
	{
		RegistryKey rk = Registry.CurrentUser.OpenSubKey(SETTINGS_KEY);
		if (rk != null)
		{
			mhtSaved = new Hashtable();
			foreach (string sName in rk.GetValueNames())
				mhtSaved[sName] = rk.GetValue(sName);
			rk.Close();
		}
		// Passing false means no exception when the key is already missing.
		Registry.CurrentUser.DeleteSubKeyTree(SETTINGS_KEY, false);
	}

	public void Dispose()
	{
		// Deleting what the test wrote first keeps stray values out of the restored key.
		Registry.CurrentUser.DeleteSubKeyTree(SETTINGS_KEY, false);
		if (mhtSaved != null)
		{
			RegistryKey rk = Registry.CurrentUser.CreateSubKey(SETTINGS_KEY);
			foreach (DictionaryEntry de in mhtSaved)
				rk.SetValue((string)de.Key, de.Value);
			rk.Close();
		}
	}

	private Control Find(Form frm, string sName)
	{
		// Searches nested containers too and takes the first match; an unknown name throws
		// IndexOutOfRangeException.
		return frm.Controls.Find(sName, true)[0];
	}

	[Fact]
	public void StartShowsDefaultsThenSavedSettings()
	{
		// With the key deleted by the constructor, the form can only show its built-in defaults.
		frmPhotoSizer frm = new frmPhotoSizer();
		Assert.Equal("(Not Set)", Find(frm, "txtFullSizeDir").Text);
		Assert.Equal("(Not Set)", Find(frm, "txtThumbDir").Text);
		Assert.Equal("mini-%f", Find(frm, "cboThumbName").Text);
		Assert.Equal(40m, ((NumericUpDown)Find(frm, "udPercent")).Value);
		Assert.Equal(640m, ((NumericUpDown)Find(frm, "udMaxWidth")).Value);
		Assert.Equal(480m, ((NumericUpDown)Find(frm, "udMaxHeight")).Value);
		Assert.Equal(65m, ((NumericUpDown)Find(frm, "udFSQual")).Value);
		Assert.Equal(50m, ((NumericUpDown)Find(frm, "udThumbQual")).Value);
		// the blank placeholder icon from frmPhotoSizer.resx
		Assert.Equal(Color.White.ToArgb(), frm.Icon.ToBitmap().GetPixel(0, 0).ToArgb());
		frm.Dispose();

		// saved the way cmdStart_Click saves them
		RegistryKey rk = Registry.CurrentUser.CreateSubKey(SETTINGS_KEY);
		rk.SetValue("FullSizeDir", "/photos/web");
		rk.SetValue("Percent", 25m);
		rk.SetValue("UseMaxWidth", false);
		rk.Close();

		// A fresh form must pick up the values just written instead of the defaults checked above.
		frm = new frmPhotoSizer();
		Assert.Equal("/photos/web", Find(frm, "txtFullSizeDir").Text);
		Assert.Equal(25m, ((NumericUpDown)Find(frm, "udPercent")).Value);
		Assert.False(((CheckBox)Find(frm, "chkMaxWidth")).Checked);
		frm.Dispose();
	}

	// The form with its file list filled as the input Browse fills it
	private class StartForm : frmPhotoSizer
	{
		/// <summary>
		/// Lets the test fill the list that Start processes without opening a file dialog.
		/// </summary>
		public void AddInputFile(string sFile)
		{
			malInputFiles.Add(sFile);
		}
	}

	[Fact]
	public void StartProcessesThePhotosWithStartLocked()
	{
		string sDir = Path.Combine(Path.GetTempPath(), "PhotoSizerStart-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(sDir);
		Bitmap bmp = new Bitmap(300, 200);
		bmp.Save(Path.Combine(sDir, "Photo.jpg"), ImageFormat.Jpeg);
		bmp.Dispose();

		StartForm frm = new StartForm();
		frm.Show();
		Find(frm, "txtFullSizeDir").Text = sDir;
		Find(frm, "txtThumbDir").Text = sDir;
		frm.AddInputFile(Path.Combine(sDir, "Photo.jpg"));
		Button cmdStart = (Button)Find(frm, "cmdStart");
		cmdStart.PerformClick();
		// a second batch can't start while this one runs
		Assert.False(cmdStart.Enabled);

		// close "Finished Processing!" and wait for the fields to unlock
		DateTime dtEnd = DateTime.Now.AddSeconds(30);
		// Each pass pumps the message queue and closes any form titled PhotoResizer through Invoke
		// on that form's thread; OpenForms is copied first because closing a form changes it.
		// After 30 seconds the loop gives up and the assert below fails.
		while (!cmdStart.Enabled && DateTime.Now < dtEnd)
		{
			Application.DoEvents();
			foreach (Form f in new ArrayList(Application.OpenForms))
				if (f.Text == "PhotoResizer")
					f.Invoke(new MethodInvoker(f.Close));
			Thread.Sleep(50);
		}
		Assert.True(cmdStart.Enabled);
		// Both output folders are the photo's own folder, so it holds the source, the full-size
		// copy and the thumbnail.
		Assert.Equal(3, Directory.GetFiles(sDir).Length);
		// Start stores its settings, so the folder shows up under the key the constructor cleared.
		Assert.Equal(sDir, Registry.CurrentUser.OpenSubKey(SETTINGS_KEY).GetValue("FullSizeDir"));
		frm.Dispose();
		Directory.Delete(sDir, true);
	}

	[Fact]
	public void EachSizeCheckboxSwitchesItsOwnSpinner()
	{
		frmPhotoSizer frm = new frmPhotoSizer();
		string[] asCheckBoxes = {"chkPercentScale", "chkMaxWidth", "chkMaxHeight", "chkTMaxWidth", "chkTMaxHeight"};
		string[] asSpinners = {"udPercent", "udMaxWidth", "udMaxHeight", "udTMaxWidth", "udTMaxHeight"};

		// Ten passes toggle each of the five boxes twice, so every box is both cleared and ticked
		// and ends as it began; after each toggle all five pairs are compared, which also catches
		// a box that switches another box's spinner.
		for (int i = 0; i < asCheckBoxes.Length * 2; i++)
		{
			// clear or tick one box, then every spinner must follow its own box
			CheckBox chk = (CheckBox)Find(frm, asCheckBoxes[i % asCheckBoxes.Length]);
			chk.Checked = !chk.Checked;
			for (int j = 0; j < asCheckBoxes.Length; j++)
				Assert.Equal(((CheckBox)Find(frm, asCheckBoxes[j])).Checked, Find(frm, asSpinners[j]).Enabled);
		}
		frm.Dispose();
	}

	[Fact]
	public void AboutShowsTheVersion()
	{
		frmAbout frm = new frmAbout();
		// The label must no longer hold its design-time placeholder and must equal the assembly's
		// informational version.
		Assert.NotEqual("#VERSION#", Find(frm, "lblVersion").Text);
		AssemblyInformationalVersionAttribute aiv = (AssemblyInformationalVersionAttribute)Attribute.GetCustomAttribute(
			typeof(frmAbout).Assembly, typeof(AssemblyInformationalVersionAttribute));
		Assert.Equal(aiv.InformationalVersion, Find(frm, "lblVersion").Text);
		frm.Dispose();
	}
}
