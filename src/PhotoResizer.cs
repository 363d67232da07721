/*
 * Scales one photo at a time into a JPEG copy and a JPEG thumbnail. The caller fills the settings
 * fields through the constructor and properties, then calls ResizePhoto. ResizePhoto loads the
 * image and computes the copy size from the percentage and the optional width and height caps. It
 * draws the copy with high-quality bicubic interpolation, then computes the thumbnail size
 * separately from the same source size and a single thumbnail cap. Output names come from
 * ConstructFullName and ConstructThumbName, may be lowercased, and are prefixed with the formatted
 * stamp in mdtNew; SaveJPG writes each file through the system JPEG encoder at the chosen quality.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.IO;
using Microsoft.Win32;

public partial class PhotoResizer
{
	// Directory information
	private string  malFullSizeDir;
	private string	malThumbDir;
	/// <summary>
	/// Thumbnail name pattern; ConstructThumbName replaces %f with the source name without its
	/// extension.
	/// </summary>
	private string  malBackupFormat;  // mini-%f or %f-thumb
	
	// How much to scale full size photo (percentage);
	private double	mdPercentScale = 100;
		
	// alternative, constrain by max. width
	private int		mnMaxWidth  = 0;
	/// <summary>
	/// Together with mnMaxWidth, these are pixel caps that apply only while the matching mbUseMax
	/// flag is set.
	/// </summary>
	private int		mnMaxHeight = 0;
	
	// thumbnail constaints
	private int		mnThumbMax = 100;
	
	// Percentage scaling vs Max Width/Height
	private  bool		mbUsePercent     = true;
	private  bool		mbUseMaxWidth    = false;
	private  bool		mbUseMaxHeight   = false;
	/// <summary>
	/// One flag picks the thumbnail's capped side against mnThumbMax: true caps width and false
	/// caps height. TUseMaxWidth and TUseMaxHeight are two views of this same flag.
	/// </summary>
	private  bool		mbThumbMaxWidth  = false; // true for thumb instead of 100
		
	// compression
	private long	mnFSCompress = 65;
	/// <summary>
	/// Quality values from 0 to 100 passed to the JPEG encoder; FSQuality and ThumbQuality keep
	/// them in that range.
	/// </summary>
	private long	mnThumbCompress = 50;
	
	// Convert filenames to lower case?
	bool mbToLower = true;
	
	// Timezone Offset and new DateTime
	int mnTZOffset = 0;
	/// <summary>
	/// Date used as the file-name prefix; it is set when the object is built and recomputed only
	/// when TimezoneOffset is set, so every file of one run gets the same stamp.
	/// </summary>
	DateTime mdtNew = System.DateTime.Now;
	
	// temporary holder for file prefix	
	private string	FileNamePrefix = "";
		
	public int TimezoneOffset
	{
		get {return mnTZOffset;}
		set {
			mnTZOffset = value;
			// The current time shifted by the offset; for example, an offset of -5 at 01:00 moves
			// the stamp to the previous day at 20:00.
			mdtNew = System.DateTime.Now.AddHours(mnTZOffset);
		}
	}
	
	public string FilePrefix
	{
		get {return FileNamePrefix;}
		set {FileNamePrefix = value;}
	}

	public bool ChangeToLower
	{
		get {return mbToLower;}
		set {mbToLower = value;}
	}
	
	public bool UsePercent
	{
		get {return mbUsePercent;}
		set {mbUsePercent = value;}
	}
	
	public bool UseMaxWidth
	{
		get {return mbUseMaxWidth;}
		set {mbUseMaxWidth = value;}
	}
	
	public bool UseMaxHeight
	{
		get {return mbUseMaxHeight;}
		set {mbUseMaxHeight = value;}
	}
	
	public bool TUseMaxWidth
	{
		get {return mbThumbMaxWidth;}
		set {mbThumbMaxWidth = value;}
	}
	
	public bool TUseMaxHeight
	{
		get {return !mbThumbMaxWidth;}
		// Setting this to true is the same as setting TUseMaxWidth to false, so whichever of the
		// two setters runs last decides the capped side.
		set {mbThumbMaxWidth = !value;}
	}
	
	public int FSQuality
	{	get {return (int)mnFSCompress;}
		set {
			// Values above 100 are stored as 100 and negatives as 0; for example, 150 stores 100.
			mnFSCompress = (long)value;
			if (value > 100)
				mnFSCompress = 100;
			if (value < 0)
				mnFSCompress = 0;
		}
	}
	
	public int ThumbQuality
	{	get {return (int)mnThumbCompress;}
		set {
			mnThumbCompress = (long)value;
			if (value > 100)
				mnThumbCompress = 100;
			if (value < 0)
				mnThumbCompress = 0;
		}
	}
	
	public int Percent
	{	get {return (int)mdPercentScale;}
		set {
			if (value == 0) 	// avoid divide by zero
				value = 100;
			
			mdPercentScale = (double)value;
		}
	}
	
	public int MaxWidth
	{
		get {return mnMaxWidth;}
		set {mnMaxWidth = value;}
	}
	
	public int MaxHeight
	{
		get {return mnMaxHeight;}
		set {mnMaxHeight = value;}
	}
	
	public int TMaxWidth
	{
		get {return mnThumbMax;}
		set {
			// Stores the value only while width is the capped side, because the width and height
			// limits share mnThumbMax; callers must set TUseMaxWidth before this.
			if (mbThumbMaxWidth)
				mnThumbMax = value;
		}
	}
	
	public int TMaxHeight
	{
		get {return mnThumbMax;}
		set {
			// Writes the same shared field as TMaxWidth, and is ignored unless height is the
			// capped side.
			if (!mbThumbMaxWidth)
				mnThumbMax = value;
		}
	}
		
		
	// Constructor
	// Set default values
	public PhotoResizer(string strFullSizeDir, string strThumbDir, 
			  					string strBackupFormat, int nFSQuality, int nThumbQuality)
	{
		this.malFullSizeDir    = strFullSizeDir;
		this.malThumbDir	   = strThumbDir;
		this.malBackupFormat   = strBackupFormat;
		// Assigning through the properties rather than the fields clamps both qualities to 0..100.
		this.FSQuality		   = nFSQuality;
		this.ThumbQuality	   = nThumbQuality;	
	}
		
	public void	ResizePhoto (string strPhoto)
	{
		// get input file info
		FileInfo fi = new FileInfo(strPhoto);
		
		// read in the picture
		Bitmap photo	= new Bitmap(fi.FullName);
		ReadPhotoTime(strPhoto, photo);
		
		// get image information
		double dSrcWidth = photo.Width;
		double dSrcHeight = photo.Height;
				
		// get destination information
		// scaling or fixed?
		double dDestWidth = dSrcWidth;
		double dDestHeight = dSrcHeight;

		// check for scaling
		if (mbUsePercent)
		{
			// Percent scaling comes first; for example, 3000x2000 at 40 gives 1200x800.
			dDestWidth  = dDestWidth  * mdPercentScale / 100;
			dDestHeight = dDestHeight * mdPercentScale / 100;
		}			
		
		// check constraints
		if (mbUseMaxWidth && (dDestWidth > mnMaxWidth))
		{
			// The width cap keeps the aspect ratio: 1200x800 with a 640 cap gives a height of
			// (800/1200)*640 = 426.67.
			dDestHeight = (dDestHeight / dDestWidth) * ((double)mnMaxWidth);
			dDestWidth = mnMaxWidth;
		}
		
		// The height cap is tested after the width cap, on the already reduced size, so both caps
		// can hold at once.
		if (mbUseMaxHeight && (dDestHeight > mnMaxHeight))
		{
			dDestWidth = (dDestWidth/dDestHeight) * ((double)mnMaxHeight);
			dDestHeight = mnMaxHeight;
		}
		
		// The int casts truncate fractions, so 426.67 becomes 426 pixels.
		Bitmap  The1200picture= new Bitmap((int)dDestWidth,(int) dDestHeight,
				System.Drawing.Imaging.PixelFormat.Format32bppRgb);

		// Shrink photo 
		Graphics grD = Graphics.FromImage(The1200picture);
		grD.SmoothingMode 		= SmoothingMode.HighQuality;
		grD.CompositingQuality  = CompositingQuality.HighQuality;
		grD.InterpolationMode	= InterpolationMode.HighQualityBicubic;
		grD.DrawImage(photo, 0, 0, (int)dDestWidth, (int)dDestHeight);
		grD.Dispose();

		// Filename for Thumbnail
		String strThumbnailName = ConstructThumbName(fi, strPhoto);
		
		// Filename for full size photo
		String strFullSizeName = ConstructFullName(fi, strPhoto);

		// Save image
		if (mbToLower)
		{
			strThumbnailName 	= strThumbnailName.ToLower();
			strFullSizeName 	= strFullSizeName.ToLower();
		}
		
		// Saved in the full-size directory under the stamp formatted as MM-dd-yyyy- followed by
		// the name; the bitmap is released right after.
		SaveJPG(The1200picture, Path.Combine(malFullSizeDir, mdtNew.ToString("MM-dd-yyyy-") + strFullSizeName),  mnFSCompress);
		The1200picture.Dispose();
		
		// error checking for thumbnails not required
		double dThumbWidth = 0;
		double dThumbHeight = 0;
		
		// Make thumbnail size
		dThumbWidth = dSrcWidth;
		dThumbHeight = dSrcHeight;
		
		// Scale?
		if (mbUsePercent)
		{
			dThumbWidth  = dThumbWidth  * mdPercentScale / 100;
			dThumbHeight = dThumbHeight * mdPercentScale / 100;
		}		
		
		// Limit tumbnail size
		if (mbThumbMaxWidth && (dThumbWidth > mnThumbMax))
		{
			dThumbHeight = (dThumbHeight / dThumbWidth) * mnThumbMax;
			dThumbWidth = mnThumbMax;
		}
		
		if (!mbThumbMaxWidth && (dThumbHeight > mnThumbMax))
		{
			dThumbWidth = (dThumbWidth/dThumbHeight) * mnThumbMax;
			dThumbHeight = mnThumbMax;
		}
			
		// The thumbnail comes from the original bitmap, which is disposed only after this call.
		Image thumbnail = photo.GetThumbnailImage((int)dThumbWidth, (int)dThumbHeight,
									null, new System.IntPtr());
		photo.Dispose();

		// save thumbnail
		SaveJPG(thumbnail, Path.Combine(malThumbDir, mdtNew.ToString("MM-dd-yyyy-") + strThumbnailName), mnThumbCompress);
		thumbnail.Dispose();
	}
		
	
	private String ConstructThumbName(FileInfo fi, String strFullName)
	{
		String strThumbnailName;

		// An empty pattern reuses the source file name, extension included.
		if (this.malBackupFormat.Length == 0)
		{
			strThumbnailName = FileNamePrefix + fi.Name;
			return strThumbnailName;
		}

		// Check for %f, if not just set as name, otherwise replace
		if (malBackupFormat.IndexOf("%f") == -1)
		{
			strThumbnailName = FileNamePrefix + malBackupFormat;
			return strThumbnailName;
		}
		
		// replace %f with existing name
		strThumbnailName = malBackupFormat.Replace("%f", Path.GetFileNameWithoutExtension(strFullName));
		
		// Add extension
		strThumbnailName += ".jpg";
		
		// Add prefix
		strThumbnailName = FileNamePrefix + strThumbnailName;
		
		return strThumbnailName;
	}

	private String ConstructFullName(FileInfo fi, String strFullName)
	{
		// The full-size copy keeps the source name and extension behind the prefix; strFullName is
		// not used.
		return (FileNamePrefix + fi.Name);
	}
	
	
	/* SaveJPG 
	 * 
	 * This function saves the JPEG file with the specified compression
	 * quality value (0...100)
	 */
	private void SaveJPG(Image img,String img_location, long compression) {
        
        // The encoder is looked up on every save, and Quality is the only parameter passed.
        ImageCodecInfo myImageCodecInfo = GetEncoderInfo("image/jpeg");
		Encoder myEncoder	= System.Drawing.Imaging.Encoder.Quality;
		EncoderParameters myEncoderParameters = new EncoderParameters(1);

		EncoderParameter myEncoderParameter 
					= new EncoderParameter(myEncoder, compression);
		myEncoderParameters.Param[0] = myEncoderParameter;

		img.Save(img_location, myImageCodecInfo, myEncoderParameters);
		SetFileTime(img_location);
	}	
	
	/* Helper function to get jpeg encoder 
	 */
	private ImageCodecInfo GetEncoderInfo(String mimeType)
	{
		int j;
		ImageCodecInfo[] encoders;
		encoders = ImageCodecInfo.GetImageEncoders();
		
		// Linear search by exact MIME string; returns null when no installed encoder matches.
		for(j = 0; j < encoders.Length; ++j)
		{
			if(encoders[j].MimeType == mimeType)
				return encoders[j];
		}
		return null;
	}
}
