// Engine stand-in (not Unity): Resources.Load - registered assets, text files of the Resources folder, or a blank placeholder.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		internal string m_Text = "";
		public string text { get { return m_Text; } }
	}

	public static class Resources
	{
		internal static readonly Dictionary<string, Object> s_Assets = new Dictionary<string, Object>();

		public static Object Load(string path)
		{
			Object o;
			if (s_Assets.TryGetValue(path, out o) && o) return o;
			// a text file next to the running program (Resources/<path>.xml or .txt)
			foreach (string ext in new string[] { ".xml", ".txt" })
			{
				string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ext);
				if (File.Exists(file))
				{
					TextAsset t = new TextAsset();
					t.name = Path.GetFileName(path);
					t.m_Text = File.ReadAllText(file);
					s_Assets[path] = t;
					return t;
				}
			}
			// missing art: a blank prefab named after the asset
			GameObject go = new GameObject(Path.GetFileName(path));
			go.m_IsAsset = true;
			s_Assets[path] = go;
			return go;
		}

		public static void UnloadUnusedAssets() { }
	}
}
