/*
 * Checks that ExifUtils turns the EXIF tags of a test photo into display strings, including a
 * rewritten exposure bias, and what each getter returns for a JPEG that has no EXIF at all.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using Xunit;

public class ExifUtilsTests
{
	[Fact]
	public void ExifTagsBecomeDisplayText()
	{
		// exif.jpg is read from the test's output folder, so it has to be copied there with the
		// build.
		Bitmap bmp = new Bitmap(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "exif.jpg"));
		Assert.Equal("TestCam 100", ExifUtils.GetModel(bmp));
		Assert.Equal("200", ExifUtils.GetISOSpeedRating(bmp));
		Assert.Equal("1/250 sec.", ExifUtils.GetExposureTime(bmp));
		Assert.Equal("f/5", ExifUtils.GetAperture(bmp));
		Assert.Equal("35 mm.", ExifUtils.GetFocalLength(bmp));
		Assert.Equal("Multi-segment", ExifUtils.GetMeteringMode(bmp));
		Assert.Equal("3.5 m.", ExifUtils.GetSubjectDistance(bmp));
		Assert.Equal("-.7", ExifUtils.GetExposureBiasValue(bmp));
		Assert.Equal("2010:05:01 12:00:00", ExifUtils.GetOriginalDate(bmp));

		// an exposure bias of +1/3
		PropertyItem pi = bmp.GetPropertyItem(0x9204);
		// Changing Value alone does not touch the bitmap; the edited item only takes effect once
		// SetPropertyItem stores it back.
		pi.Value = new byte[] {1, 0, 0, 0, 3, 0, 0, 0};
		bmp.SetPropertyItem(pi);
		Assert.Equal("1/3", ExifUtils.GetExposureBiasValue(bmp));
		bmp.Dispose();
	}

	[Fact]
	public void PhotoWithoutExifGetsTheDefaults()
	{
		// Saving a new Bitmap as JPEG and loading it back gives a real JPEG with no EXIF tags; the
		// stream is left open because the Bitmap reads from it.
		MemoryStream ms = new MemoryStream();
		Bitmap bmpNew = new Bitmap(40, 30);
		bmpNew.Save(ms, ImageFormat.Jpeg);
		Bitmap bmp = new Bitmap(ms);

		// Model, subject distance and exposure bias have their own fallback text, while the other
		// getters checked here return an empty string.
		Assert.Equal("Unknown", ExifUtils.GetModel(bmp));
		Assert.Equal("Not Recorded", ExifUtils.GetSubjectDistance(bmp));
		Assert.Equal("0", ExifUtils.GetExposureBiasValue(bmp));
		Assert.Equal("", ExifUtils.GetISOSpeedRating(bmp));
		Assert.Equal("", ExifUtils.GetFocalLength(bmp));
		Assert.Equal("", ExifUtils.GetMeteringMode(bmp));
		Assert.Equal("", ExifUtils.GetExposureTime(bmp));
		Assert.Equal("", ExifUtils.GetAperture(bmp));
	}
}
