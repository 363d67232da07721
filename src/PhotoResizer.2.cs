using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Imaging;
using System.Text.RegularExpressions;
using System.IO;
using System.Text;

public partial class PhotoResizer
{
	// DateTime Adjusting
	protected bool mbSetTime = true;
	public bool AdjustTime { get { return mbSetTime; } set{ mbSetTime = value; } }

	// Initial Resize (Percent) properties
	public bool TUsePercent = false;

	public int TPercent = 100;
	// End Resize properties

	// Time given to each output file of the current photo
	protected DateTime mdtPhoto;

	// Get the photo's time, called once the photo is open
	private void ReadPhotoTime(string sInputFile, Bitmap oOrigFile)
	{
		DateTime dt;
		// Fallback when the image carries no usable original date.
		dt = File.GetLastWriteTime(sInputFile);

		// Get EXIF date
		string sDT = ExifUtils.GetOriginalDate(oOrigFile); 
		// EXIF dates use colons in the date part ("2010:05:01 12:00:00"); only the first ten
		// characters are rewritten to dashes so DateTime.Parse accepts "2010-05-01 12:00:00".
		if (sDT != string.Empty && Regex.IsMatch(sDT, @"\d{4}:\d{2}:\d{2} \d{2}:\d{2}:\d{2}"))
		{
			sDT = sDT.Substring(0, 10).Replace(":", "-") + sDT.Substring(10);
			// An unset camera clock ("0000:00:00 00:00:00") keeps the file's time
			if (!DateTime.TryParse(sDT, out dt))
				dt = File.GetLastWriteTime(sInputFile);
		}
		mdtPhoto = dt;
	}

	// Reset file's timestamp, called after each Save
	private void SetFileTime(string sOutput)
	{
		if (mbSetTime)
		{
			// Set after Save, since writing the file would otherwise stamp it with the current
			// time.
			File.SetLastWriteTime(sOutput, mdtPhoto.AddHours(mnTZOffset));
		}
	}
}
