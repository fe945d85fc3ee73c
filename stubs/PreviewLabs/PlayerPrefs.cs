// A small working replacement of the PreviewLabs.PlayerPrefs library, not that library itself: int values by key, kept in a plain text file.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace PreviewLabs
{
	/// <summary>
	/// Int values by key. The file (one "key&lt;TAB&gt;value" line per key) is read on first use and
	/// written again on every change, so values outlive the run.
	/// </summary>
	public static class PlayerPrefs
	{
		static string filePath = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");
		static Dictionary<string, int> values;

		/// <summary>
		/// Where the values are kept; setting it drops what was read, the new file is read on next use.
		/// </summary>
		public static string FilePath
		{
			get { return filePath; }
			set { filePath = value; values = null; }
		}

		public static int GetInt(string key)
		{
			return GetInt(key, 0);
		}

		public static int GetInt(string key, int defaultValue)
		{
			int value;
			return Values.TryGetValue(key, out value) ? value : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			Values[key] = value;
			Save();
		}

		public static void DeleteKey(string key)
		{
			if (Values.Remove(key)) Save();
		}

		public static void DeleteAll()
		{
			values = new Dictionary<string, int>();
			Save();
		}

		static Dictionary<string, int> Values
		{
			get
			{
				if (values == null)
				{
					values = new Dictionary<string, int>();
					if (File.Exists(filePath))
					{
						foreach (string line in File.ReadAllLines(filePath, Encoding.UTF8))
						{
							int tab = line.LastIndexOf('\t');
							int value;
							if (tab > 0 && int.TryParse(line.Substring(tab + 1), NumberStyles.Integer, CultureInfo.InvariantCulture, out value))
								values[line.Substring(0, tab)] = value;
						}
					}
				}
				return values;
			}
		}

		static void Save()
		{
			StringBuilder sb = new StringBuilder();
			foreach (KeyValuePair<string, int> pair in values)
				sb.Append(pair.Key).Append('\t').Append(pair.Value.ToString(CultureInfo.InvariantCulture)).Append('\n');
			File.WriteAllText(filePath, sb.ToString(), Encoding.UTF8);
		}
	}
}
