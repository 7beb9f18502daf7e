public static class FileSystemUtil
{
	/// <summary>
	/// Writes the text to the file, replacing it if it exists.
	/// </summary>
	public static void SaveTxtInFile(string _Txt, string _FileName)
	{
		KoFile.SaveTxtInFile(_Txt, _FileName);
	}
}
