using System;
using System.Runtime.InteropServices;

///<summary>Wraps the standard struct used in SHBrowseForFolder
///P/Invoke calls.</summary> 
[StructLayout(LayoutKind.Sequential,     
 CharSet=CharSet.Unicode)]public struct BROWSEINFO{

	///<summary>The handle of the owner window for the 
	///dialog box.</summary> 
	public IntPtr hWndOwner;     
	///<summary>An item identifier list that specifies the 
	///location of the root folder to browse 
	///from.</summary> 
	public Int32 pIDLRoot;     
	///<summary>A pointer to a buffer to receive the 
	///display name of the folder selected by the 
	///user.</summary>     
	[MarshalAs(UnmanagedType.LPTStr)]    
	public string pszDisplayName;     
	///<summary>A pointer to a null-terminated string that 
	///is displayed above the tree view control in 
	///the dialog box. This string can be used to 
	///specify instructions to the user.</summary>     
	[MarshalAs(UnmanagedType.LPTStr)]     
	public string lpszTitle;   
	///<summary>A value or combination of the 
	///<see cref="Win32Declarations.BrowseFlags"/> flags that 
	///specify the types of folders to return and 
	///the user interface options.</summary>     
	public Int32 ulFlags;     
	///<summary>A user-defined function for the browse 
	///dialog box to call when an event occurs.</summary>     
	public Int32 lpfnCallback;     
	///<summary>An application-defined value that the 
	///browse dialog box passes to the callback 
	///function.</summary>     
	public Int32 lParam;     
	///<summary>The returned image number, if any.  
	///</summary> 
	public Int32 iImage;  
}
