/*
 * Runs PhotoResizer on small generated JPEGs in a temporary folder with separate full-size and
 * thumbnail subfolders, checking output sizes, names, file times and the clamping of settings.
 * xUnit makes a new instance for each test, so every test gets its own folder from the
 * constructor, and Dispose deletes that folder with everything written into it. Output names start
 * with the current day in month-day-year form, so the tests build that prefix themselves.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Text;
using Xunit;

public class PhotoResizerTests : IDisposable
{
	private string msDir;
	private string msFullDir;
	private string msThumbDir;

	public PhotoResizerTests()
	{
		// A GUID in the name keeps repeated or parallel runs from sharing a folder.
		msDir = Path.Combine(Path.GetTempPath(), "PhotoSizerTests-" + Guid.NewGuid().ToString("N"));
		msFullDir = Path.Combine(msDir, "full");
		msThumbDir = Path.Combine(msDir, "thumb");
		Directory.CreateDirectory(msFullDir);
		Directory.CreateDirectory(msThumbDir);
	}

	public void Dispose()
	{
		Directory.Delete(msDir, true);
	}

	// Writes a plain JPEG, without EXIF
	private string MakePhoto(string sName, int nWidth, int nHeight)
	{
		string sPath = Path.Combine(msDir, sName);
		Bitmap bmp = new Bitmap(nWidth, nHeight);
		bmp.Save(sPath, ImageFormat.Jpeg);
		bmp.Dispose();
		return sPath;
	}

	// Set up the way frmPhotoSizer.ProcessImages sets it up, with the form's defaults
	private PhotoResizer MakeResizer(string sScheme, int nTZOffset)
	{
		// The fourth and fifth arguments become FSQuality and ThumbQuality.
		PhotoResizer pr = new PhotoResizer(msFullDir, msThumbDir, sScheme, 65, 50);
		pr.TimezoneOffset = nTZOffset;
		pr.FilePrefix = "Web-";
		pr.UsePercent = true;
		pr.Percent = 40;
		pr.UseMaxWidth = true;
		pr.MaxWidth = 640;
		pr.UseMaxHeight = false;
		pr.MaxHeight = 480;
		pr.TUseMaxWidth = false;
		pr.TMaxWidth = 100;
		pr.TUseMaxHeight = true;
		pr.TMaxHeight = 100;
		pr.ChangeToLower = true;
		return pr;
	}

	private Size SizeOf(string sPath)
	{
		// Disposing the image releases the file so Dispose can delete the folder.
		Image img = Image.FromFile(sPath);
		Size size = img.Size;
		img.Dispose();
		return size;
	}

	[Fact]
	public void ResizePhotoWritesFullSizeCopyAndThumbnail()
	{
		string sPhoto = MakePhoto("Photo1.JPG", 3000, 2000);
		// 40 percent of 3000x2000 is 1200x800, and the 640 width limit cuts that to 640x426, the
		// height of 426.67 truncated; the thumbnail's height limit of 100 gives 150x100.
		// ChangeToLower lowers both the Web- prefix and the name.
		MakeResizer("mini-%f", 0).ResizePhoto(sPhoto);

		string sDate = DateTime.Now.ToString("MM-dd-yyyy-");
		Assert.Equal(new Size(640, 426), SizeOf(Path.Combine(msFullDir, sDate + "web-photo1.jpg")));
		Assert.Equal(new Size(150, 100), SizeOf(Path.Combine(msThumbDir, sDate + "web-mini-photo1.jpg")));

		// without TimezoneOffset set, the date stamp is still today's
		new PhotoResizer(msFullDir, msThumbDir, "mini-%f", 65, 50).ResizePhoto(MakePhoto("Photo2.jpg", 30, 20));
		Assert.True(File.Exists(Path.Combine(msFullDir, sDate + "photo2.jpg")));
	}

	[Fact]
	public void OutputTimeIsExifDateElseSourceTimePlusOffset()
	{
		string sExif = Path.Combine(msDir, "exif.jpg");
		File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "exif.jpg"), sExif);
		string sPlain = MakePhoto("plain.jpg", 300, 200);
		DateTime dtSource = new DateTime(2001, 2, 3, 4, 5, 6);
		File.SetLastWriteTime(sPlain, dtSource);
		// a camera with an unset clock writes a date of zeros
		string sZero = Path.Combine(msDir, "zero.jpg");
		// The file is rewritten with its EXIF date text replaced, using one encoding for both
		// directions.
		Encoding enc = Encoding.GetEncoding(28591);
		File.WriteAllBytes(sZero, enc.GetBytes(enc.GetString(File.ReadAllBytes(sExif)).Replace("2010:05:01", "0000:00:00")));
		File.SetLastWriteTime(sZero, dtSource);

		// The offset of 2 is added in hours: the EXIF time of 12:00 comes out as 14:00, and the
		// plain and zeroed photos get the source file time plus two hours.
		PhotoResizer pr = MakeResizer("%f-thumb", 2);
		pr.ResizePhoto(sExif);
		pr.ResizePhoto(sPlain);
		pr.ResizePhoto(sZero);

		DateTime dtExif = new DateTime(2010, 5, 1, 14, 0, 0);
		Assert.Equal(dtExif, File.GetLastWriteTime(Directory.GetFiles(msFullDir, "*-web-exif.jpg")[0]));
		Assert.Equal(dtExif, File.GetLastWriteTime(Directory.GetFiles(msThumbDir, "*-web-exif-thumb.jpg")[0]));
		Assert.Equal(dtSource.AddHours(2), File.GetLastWriteTime(Directory.GetFiles(msFullDir, "*-web-plain.jpg")[0]));
		Assert.Equal(dtSource.AddHours(2), File.GetLastWriteTime(Directory.GetFiles(msThumbDir, "*-web-plain-thumb.jpg")[0]));
		Assert.Equal(dtSource.AddHours(2), File.GetLastWriteTime(Directory.GetFiles(msFullDir, "*-web-zero.jpg")[0]));
	}

	[Fact]
	public void QualityIsClampedAndPercentZeroMeansFullSize()
	{
		// 150 is clamped down to 100 and -5 up to 0.
		PhotoResizer pr = new PhotoResizer(msFullDir, msThumbDir, "mini-%f", 150, -5);
		Assert.Equal(100, pr.FSQuality);
		Assert.Equal(0, pr.ThumbQuality);

		// A Percent of 0 is stored as 100, so the photo is not scaled.
		pr.Percent = 0;
		Assert.Equal(100, pr.Percent);
	}

	[Fact]
	public void ThumbnailLimitFollowsTheFormsAssignmentOrder()
	{
		string sPhoto = MakePhoto("pic.jpg", 300, 200);
		PhotoResizer pr = MakeResizer("%f", 0);
		// With percent scaling off, only the thumbnail limits act on the 300x200 source.
		pr.UsePercent = false;
		string sThumb = Path.Combine(msThumbDir, DateTime.Now.ToString("MM-dd-yyyy-") + "web-pic.jpg");

		// only width ticked: the width limit applies
		pr.TUseMaxWidth = true;
		pr.TMaxWidth = 90;
		pr.TUseMaxHeight = false;
		pr.TMaxHeight = 50;
		pr.ResizePhoto(sPhoto);
		// Width 90 scales 300x200 by 0.3 to 90x60; the unticked height of 50 is ignored.
		Assert.Equal(new Size(90, 60), SizeOf(sThumb));

		// both ticked: height is assigned last and wins
		pr.TUseMaxWidth = true;
		pr.TMaxWidth = 90;
		pr.TUseMaxHeight = true;
		pr.TMaxHeight = 50;
		pr.ResizePhoto(sPhoto);
		// Height 50 gives 75x50 even though the width limit of 90 would allow more; the thumbnail
		// keeps the same name and is overwritten.
		Assert.Equal(new Size(75, 50), SizeOf(sThumb));
	}

	[Fact]
	public void ThumbnailNameFollowsTheScheme()
	{
		string sPhoto = MakePhoto("Pic.JPG", 300, 200);
		string sDate = DateTime.Now.ToString("MM-dd-yyyy-");

		// empty: the full-size copy's name
		MakeResizer("", 0).ResizePhoto(sPhoto);
		Assert.True(File.Exists(Path.Combine(msThumbDir, sDate + "web-pic.jpg")));

		// without %f: the scheme as it is, no extension added
		MakeResizer("Thumb", 0).ResizePhoto(sPhoto);
		// The scheme is lowered like the rest of the name.
		Assert.True(File.Exists(Path.Combine(msThumbDir, sDate + "web-thumb")));

		// with %f: the name without extension, then .jpg
		MakeResizer("%f-small", 0).ResizePhoto(sPhoto);
		Assert.True(File.Exists(Path.Combine(msThumbDir, sDate + "web-pic-small.jpg")));
	}
}
