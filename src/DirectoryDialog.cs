using System;
using System.Text;
using System.Windows.Forms;
using System.Runtime.InteropServices;

/// <summary>
/// Asks for a directory: the shell's folder browser (SHBrowseForFolder) on Windows, WinForms'
/// FolderBrowserDialog where shell32 is not there (Mono on Linux).
/// </summary>
public class DirectoryDialog
{
	private string msTitle = "";
	private string msSelected = "";

	[DllImport("shell32.dll", CharSet=CharSet.Unicode)]
	private static extern IntPtr SHBrowseForFolder(ref BROWSEINFO bi);

	[DllImport("shell32.dll", CharSet=CharSet.Unicode)]
	private static extern bool SHGetPathFromIDList(IntPtr pidl, StringBuilder sbPath);

	public string Title
	{
		get {return msTitle;}
		set {msTitle = value;}
	}

	public string Selected
	{
		get {return msSelected;}
	}

	public DialogResult ShowDialog()
	{
		try
		{
			return ShowShellDialog();
		}
		catch (DllNotFoundException)
		{
			// no shell32, use the WinForms dialog
		}

		FolderBrowserDialog fbd = new FolderBrowserDialog();
		fbd.Description = msTitle;
		if (fbd.ShowDialog() != DialogResult.OK)
			return DialogResult.Cancel;

		msSelected = fbd.SelectedPath;
		return DialogResult.OK;
	}

	private DialogResult ShowShellDialog()
	{
		BROWSEINFO bi = new BROWSEINFO();
		bi.pszDisplayName = new string(' ', 260);	// MAX_PATH buffer
		bi.lpszTitle = msTitle;

		IntPtr pidl = SHBrowseForFolder(ref bi);
		if (pidl == IntPtr.Zero)
			return DialogResult.Cancel;

		// read the path, then free the item list the shell returned
		StringBuilder sbPath = new StringBuilder(260);
		bool bHasPath = SHGetPathFromIDList(pidl, sbPath);
		Marshal.FreeCoTaskMem(pidl);
		if (!bHasPath)
			return DialogResult.Cancel;

		msSelected = sbPath.ToString();
		return DialogResult.OK;
	}
}
