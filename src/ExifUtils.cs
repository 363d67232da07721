using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Collections;
using System.Text;

/// <summary>
/// Static helpers that turn GDI+ EXIF property items into display text. A missing tag yields an
/// empty string, which some getters replace with their own default.
/// </summary>
public class ExifUtils
{     
	/// <summary>
	/// Private so the class is used only through its static methods.
	/// </summary>
	private ExifUtils()  {}  
	public static string GetPIString(PropertyItem pi)
	{
		/* Table of EXIF tag type values */
		const short UByteType = 1, AsciiStrType = 2, UShortType = 3, ULongType = 4, 
					URationalType = 5, SByteType = 6, UndefinedType = 7, SShortType = 8, 
					SLongType = 9, SRationalType = 10, SingleType = 0xb, DoubleType = 0xc;
		int numer, denom;
		uint unumer, udenom;
		double res;
		ASCIIEncoding enc = new ASCIIEncoding();
		
		byte[] bytes = pi.Value;	// Get the bytes associated with this PropertyItem
		string s;
				
		switch (pi.Type) 
		{
			case UByteType: 	// If 1, just return the byte as a string
				return bytes[0].ToString();
			case AsciiStrType:	// If 2, return it as a string; secretly fails if there are embedded NULLs
				// EXIF ASCII values end in a NUL, so the text is cut at the first one and anything
				// after it is dropped.
				s = enc.GetString(pi.Value);
				int i = s.IndexOf((char)0);
				if (i < 0) i = s.Length;
				return s.Substring(0, i);
			case UShortType:	// Fall-through for stuff that we don't worry about overflow for.
			case ULongType:
				s = (pi.Type == ULongType ? BitConverter.ToUInt32(bytes, 0) : BitConverter.ToUInt16(bytes, 0)).ToString();
				i = s.IndexOf((char)0);
				if (i < 0) i = s.Length;
				return s.Substring(0, i);
			case SRationalType:
				numer = BitConverter.ToInt32(bytes, 0);
				denom = BitConverter.ToInt32(bytes, 4);
				// A numerator of 1 returns the fraction, so 1/3 reads "1/3".
				if (numer == 1) return "1/" + denom.ToString();
				res = (double)numer / denom;
				// The # placeholders drop leading and trailing zeros: 0.5 reads ".5" and 2.0 reads
				// "2".
				return res.ToString("###.###"); 
			case URationalType:
				unumer = BitConverter.ToUInt32(bytes, 0);
				udenom = BitConverter.ToUInt32(bytes, 4);
				// The division is done in double, so a zero denominator produces no exception.
				res = (double)unumer / udenom;
				return res.ToString("###.###"); 
		}
		return string.Empty;
	}
	public static string GetModel(Bitmap bmp)
	{
		/* As far as I'm aware, there's no support for obtaining the camera model, so I need to do this. */
		string str = GetEXIFPropertyByID(bmp, 0x0110);
		if (str.Length == 0) str = "Unknown";
		return str;
	}
	public static string GetImageWidth(Bitmap bmp)
	{
		return bmp.Width.ToString();
	}
	public static string GetImageHeight(Bitmap bmp)
	{
		return bmp.Height.ToString();		
	}
	public static string GetISOSpeedRating(Bitmap bmp)
	{
		return GetEXIFPropertyByID(bmp, 0x8827);	
	}
	public static string GetSubjectDistance(Bitmap bmp)
	{
		string str = GetEXIFPropertyByID(bmp, 0x9206);
		if (str.Length > 0) return str + " m.";
		else return "Not Recorded";
		
	}
	public static string GetExposureBiasValue(Bitmap bmp)
	{
		string str = GetEXIFPropertyByID(bmp, 0x9204);
		if (str.Length == 0) str = "0";
		return str;
	}	
	public static string GetFocalLength(Bitmap bmp)
	{
		string str = GetEXIFPropertyByID(bmp, 0x920a);	
		if (str.Length > 0) return str + " mm.";
		return str;
	}	
	public static string GetOriginalDate(Bitmap bmp)
	{
		return GetEXIFPropertyByID(bmp, 0x9003);
	}
    public static string GetEXIFPropertyByID(Bitmap bmp, int ID)
	{
		/* Given a PropertyID, retrieve the associated PropertyItem. */
		int[] properties = bmp.PropertyIdList;			// Get a list of the properties associated with the bitmap (*shudder*)
		
		ArrayList al = new ArrayList(properties.Length);
		al.AddRange(properties);						// Make an ArrayList out of the list, it has a nifty contains method
		// Checked first because GetPropertyItem throws for an ID the image lacks.
		int loc= al.IndexOf(ID);						// Look for the value we're after
		if (loc<0) return string.Empty;					// ArrayList.IndexOf returns -1 on failure

		PropertyItem pi = bmp.GetPropertyItem(ID);		// Get the associated PropertyItem
		if (pi == null) return string.Empty;			// Exceptions .. I'd rather call IsDefined on the Properties.

		return ExifUtils.GetPIString(pi);
	}
	public static string GetMeteringMode(Bitmap bmp)
	{
		/* Retrieve the name associated with the current Metering Mode.  Nasty way to get at this, but it works. */
		int[] properties = bmp.PropertyIdList;
		if (properties.Length == 0) return string.Empty;
		int idx = Array.IndexOf(properties, 0x9207);
		if (idx < 0) return string.Empty;					// -1 returned on failure

		// Relies on PropertyItems being in the same order as PropertyIdList, since the index found
		// in one selects the item from the other.
		PropertyItem pi = (PropertyItem)bmp.PropertyItems.GetValue(idx);
		if (pi == null) return string.Empty;				// Exceptions again.
		short type = BitConverter.ToInt16(pi.Value, 0);
		switch (type)
		{
			case 0: return "Unknown";
			case 1: return "Average";
			case 2: return "Center weighted average";
			case 3: return "Spot";
			case 4: return "Multi-spot";
			case 5: return "Multi-segment";
			case 6: return "Partial";
			default: return "Other";
		}

	}
	public static string GetExposureTime(Bitmap bmp)
	{
		/* This is identical to above, however we re-interpret the values as a rational number (SRATIONAL). */
		int[] properties = bmp.PropertyIdList;
		if (properties.Length == 0) return string.Empty;
		int idx = Array.IndexOf(properties, 0x829a);
		if (idx < 0) return string.Empty;

		PropertyItem pi = (PropertyItem)bmp.PropertyItems.GetValue(idx);
		if (pi == null) return string.Empty;
		int numer;
		string str;
		numer = BitConverter.ToInt32(pi.Value, 0);
		str = BitConverter.ToInt32(pi.Value, 4).ToString();
		// 1/250 gives "1/250 sec.", 2/1 gives "2 sec.", and 10/1000 stays "10/1000 sec." because
		// the fraction is not reduced.
		if (numer == 1) return "1/" + str + " sec.";
		if (str == "1") return str + " sec.";
		return numer.ToString() + "/" + str + " sec.";
	}
	public static string GetAperture(Bitmap bmp)
	{
		/* More of the same, though we have to do a little more work to figure out fractional values. */
		int[] properties = bmp.PropertyIdList;
		if (properties.Length == 0) return string.Empty;
		int idx = Array.IndexOf(properties, 0x9202);
		if (idx < 0) return string.Empty;
			
		PropertyItem pi = (PropertyItem)bmp.PropertyItems.GetValue(idx);
		if (pi == null) return string.Empty;
		
		byte[] bytes = pi.Value;
		uint unumer, udenom;
		double res;

		unumer = BitConverter.ToUInt32(bytes, 0);
		udenom = BitConverter.ToUInt32(bytes, 4);
		res = (double)unumer / udenom;
		// The tag holds an APEX value, and the f-number is sqrt(2) raised to it: 5 gives 2^2.5 =
		// 5.657, shown as "f/5.7".
		return "f/" + Math.Round(Math.Pow(Math.Sqrt(2), res), 1).ToString();
	}
}
