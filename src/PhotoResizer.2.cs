using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Imaging;
using System.Text.RegularExpressions;
using System.IO;
using System.Text;

public class PhotoResizer
{
	protected string msOutputDir;
	protected string msThumbOutputDir;
	protected string msThumbScheme;

	protected ImageCodecInfo moFSCodec;
	protected ImageCodecInfo moThumbCodec;

	protected EncoderParameters moFSParams;
	protected EncoderParameters moThumbParams;

	// DateTime Adjusting
	protected bool mbSetTime = true;
	public bool AdjustTime { get { return mbSetTime; } set{ mbSetTime = value; } }
	protected int mnTimezoneAdjust = 0;
	public int TimezoneOffset { get { return mnTimezoneAdjust; } set{ mnTimezoneAdjust = value; } }

	// Prefix
	public string FilePrefix
	{
		get { return msFilePrefix; }
		set { msFilePrefix = value; }
	}
	protected string msFilePrefix = "";

	// Initial Resize (Percent) properties
	public bool UsePercent = true;
	public bool UseMaxWidth = true;
	public bool UseMaxHeight = true;
	public bool TUsePercent = false;
	public bool TUseMaxWidth = false;
	public bool TUseMaxHeight = false;

	public int Percent = 40;
	public int MaxWidth = 640;
	public int MaxHeight = 640;

	public int TPercent = 100;
	public int TMaxWidth = 100;
	public int TMaxHeight = 75;
	// End Resize properties

	public PhotoResizer(string sOutputDir, string sThumbOutputDir, string sThumbName, int FSQual, int ThumbQual)
	{
		msOutputDir = sOutputDir;
		msThumbOutputDir = sThumbOutputDir;
		msThumbScheme = sThumbName;

		// Paths are built by plain concatenation, so both directories must end with a backslash.
		if (!msOutputDir.EndsWith("\\"))
		{ msOutputDir += "\\"; }
		if (!msThumbOutputDir.EndsWith("\\"))
		{ msThumbOutputDir += "\\"; }

		mnFSQuality = FSQual;
		mnThumbQuality = ThumbQual;

		moFSCodec = GetEncoderInfo("image/jpeg");
		moThumbCodec = GetEncoderInfo("image/jpeg");

		moFSParams = new EncoderParameters(2);
		moFSParams.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.RenderMethod, (long)EncoderValue.RenderProgressive);
		moFSParams.Param[1] = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, (long)mnFSQuality);

		moThumbParams = new EncoderParameters(2);
		moThumbParams.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.RenderMethod, (long)EncoderValue.RenderProgressive);
		moThumbParams.Param[1] = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, (long)mnThumbQuality);
	}

	protected int mnFSQuality = 100;
	protected int mnThumbQuality = 100;

	/// <summary>
	/// Force all file names to lower-case.
	/// </summary>

	protected bool mbChangeToLower = true;
	public bool ChangeToLower
	{
		set { mbChangeToLower = value; }
		get { return mbChangeToLower; }
	}

	// Process picture and convert to thumbnail
	public void ResizePhoto(string sInputFile)
	{
		DateTime dt;
		Bitmap oOrigFile = new Bitmap(sInputFile);
		// Fallback when the image carries no usable original date.
		dt = File.GetLastWriteTime(sInputFile);

		// Get EXIF date
		string sDT = ExifUtils.GetOriginalDate(oOrigFile); 
		// EXIF dates use colons in the date part ("2010:05:01 12:00:00"); only the first ten
		// characters are rewritten to dashes so DateTime.Parse accepts "2010-05-01 12:00:00".
		if (sDT != string.Empty && Regex.IsMatch(sDT, @"\d{4}:\d{2}:\d{2} \d{2}:\d{2}:\d{2}"))
		{
			sDT = sDT.Substring(0, 10).Replace(":", "-") + sDT.Substring(10);
			dt = DateTime.Parse(sDT);
		}

		// Scale it if needs be
		Size ScaleSize = oOrigFile.Size;
		Size TScaleSize = oOrigFile.Size;
		if (UsePercent)
		{
			ScaleSize.Width = (int)(oOrigFile.Size.Width * (Percent / 100.0));
			ScaleSize.Height = (int)(oOrigFile.Size.Height * (Percent / 100.0));
		}

		// Both bounds use the original aspect ratio, not the percent-scaled size, so a later cap
		// overrides earlier ones. Example: 4000x3000 at 40% gives 1600x1200, then MaxWidth 640
		// gives 640x480.
		if (UseMaxWidth && ScaleSize.Width > MaxWidth)
		{
			ScaleSize.Width = MaxWidth;
			ScaleSize.Height = (int)(MaxWidth * ((double)oOrigFile.Size.Height / (double)oOrigFile.Size.Width));
		}

		// Runs after the width cap, so the result fits both limits; the width is recomputed from
		// the original ratio.
		if (UseMaxHeight && ScaleSize.Height > MaxHeight)
		{
			ScaleSize.Height = MaxHeight;
			ScaleSize.Width = (int)(MaxHeight * ((double)oOrigFile.Size.Width / (double)oOrigFile.Size.Height));
		}

		// The thumbnail starts from the original size; TUsePercent and TPercent are never applied
		// here.
		if (TUseMaxWidth && TScaleSize.Width > TMaxWidth)
		{
			TScaleSize.Width = TMaxWidth;
			TScaleSize.Height = (int)(TMaxWidth * ((double)oOrigFile.Size.Height/(double)oOrigFile.Size.Width));
		}

		if (TUseMaxHeight && TScaleSize.Height > TMaxHeight)
		{
			TScaleSize.Height = TMaxHeight;
			TScaleSize.Width = (int)(TMaxHeight * ((double)oOrigFile.Size.Width/(double)oOrigFile.Size.Height));
		}

		Bitmap oNewFile  = new Bitmap(oOrigFile, ScaleSize);
		Bitmap oNewThumb = new Bitmap(oOrigFile, TScaleSize);

		FileInfo oFI = new FileInfo(sInputFile);
		string sFileName = oFI.Name.Substring(0, (oFI.Name.Length - oFI.Extension.Length));
		// The base name is always lower-cased, so the prefix and scheme text keep their case only
		// when ChangeToLower is off.
		sFileName = sFileName.ToLower();

		// Save the output
		string sOutput = msOutputDir + msFilePrefix + sFileName + ".jpg";
		if (mbChangeToLower)
		{
			sOutput = sOutput.ToLower();
		}

		// An existing output is removed first so it is replaced rather than appended to or merged.
		if (File.Exists(sOutput))
		{
			File.Delete(sOutput);
		}

		oNewFile.Save(sOutput, this.moFSCodec, this.moFSParams);

		// Reset file's timestamp
		if (mbSetTime)
		{
			// Set after Save, since writing the file would otherwise stamp it with the current
			// time.
			File.SetLastWriteTime(sOutput, dt.AddHours(mnTimezoneAdjust));
		}

		// Save ze thumbnail
		sOutput = msThumbOutputDir + msThumbScheme.Replace("%f", msFilePrefix + sFileName) + ".jpg";

		if (mbChangeToLower)
		{
			sOutput = sOutput.ToLower();
		}

		if (File.Exists(sOutput))
		{
			File.Delete(sOutput);
		}

		oNewThumb.Save(sOutput, this.moThumbCodec, this.moThumbParams);

		// Reset file's timestamp
		if (mbSetTime)
		{
			File.SetLastWriteTime(sOutput, dt.AddHours(mnTimezoneAdjust));
		}
	}

	// Get encoder codec
	private static ImageCodecInfo GetEncoderInfo(String mimeType)
	{
		// The JPEG codec is looked up among the decoders by MIME type; null is returned when none
		// matches.
		IEnumerator myEnumerator = ImageCodecInfo.GetImageDecoders().GetEnumerator();
		while(myEnumerator.MoveNext())
		{
			if(((ImageCodecInfo) myEnumerator.Current).MimeType == mimeType)
			{
				return((ImageCodecInfo) myEnumerator.Current);
			}
		}

		return null;
	}
}
