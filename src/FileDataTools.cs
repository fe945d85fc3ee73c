using UnityEngine;
using System.IO;

/// <summary>
/// Reads and writes the editor's text data files.
/// </summary>
public class FileDataTools {

	/// <summary>
	/// Writes data to path, creating the folder if needed. With append the data is added to the end
	/// of the file, otherwise the file is replaced.
	/// </summary>
	public static void SaveFile(string path, string data, bool append)
	{
		string folder = Path.GetDirectoryName(path);
		if(!string.IsNullOrEmpty(folder)) Directory.CreateDirectory(folder);
		if(append) File.AppendAllText(path, data);
		else File.WriteAllText(path, data);
	}

	/// <summary>
	/// The text of the file at path, or an empty string when there is no such file.
	/// </summary>
	public static string ReadFile(string path)
	{
		return File.Exists(path) ? File.ReadAllText(path) : string.Empty;
	}
}
