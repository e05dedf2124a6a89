// Stand-in for the PreviewLabs PlayerPrefs replacement: a key/value store kept in
// <persistentDataPath>/PlayerPrefs.txt, one "key<TAB>value" line per entry with backslash, tab,
// CR and LF escaped. Loaded on first use, and again whenever the data folder changes.
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace PreviewLabs
{
	public static class PlayerPrefs
	{
		static Dictionary<string, string> data;
		static string loadedPath;

		static Dictionary<string, string> Data
		{
			get
			{
				string path = UnityEngine.Application.persistentDataPath + "/PlayerPrefs.txt";
				if (data == null || path != loadedPath)
				{
					data = new Dictionary<string, string>();
					loadedPath = path;
					if (File.Exists(path))
						foreach (string line in File.ReadAllLines(path, Encoding.UTF8))
						{
							int tab = line.IndexOf('\t');
							if (tab >= 0) data[Unescape(line.Substring(0, tab))] = Unescape(line.Substring(tab + 1));
						}
				}
				return data;
			}
		}

		public static bool HasKey(string key) { return Data.ContainsKey(key); }

		public static string GetString(string key, string defaultValue)
		{
			string value;
			return Data.TryGetValue(key, out value) ? value : defaultValue;
		}

		public static void SetString(string key, string value) { Data[key] = value ?? ""; }

		public static void Flush()
		{
			List<string> keys = new List<string>(Data.Keys);
			keys.Sort(System.StringComparer.Ordinal);
			StringBuilder sb = new StringBuilder();
			foreach (string key in keys)
				sb.Append(Escape(key)).Append('\t').Append(Escape(data[key])).Append('\n');
			Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(loadedPath)));
			File.WriteAllText(loadedPath, sb.ToString(), new UTF8Encoding(false));
		}

		public static void deleteAllRecord()
		{
			Data.Clear();
			Flush();
		}

		// The real plugin can hold several save records; this stand-in keeps one record only, so
		// the current record is every key.
		public static void deleteCurrentRecord()
		{
			Data.Clear();
			Flush();
		}

		static string Escape(string s)
		{
			return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\r", "\\r").Replace("\n", "\\n");
		}

		static string Unescape(string s)
		{
			StringBuilder sb = new StringBuilder(s.Length);
			for (int i = 0; i < s.Length; i++)
			{
				char c = s[i];
				if (c == '\\' && i + 1 < s.Length)
				{
					c = s[++i];
					c = c == 't' ? '\t' : c == 'r' ? '\r' : c == 'n' ? '\n' : c;
				}
				sb.Append(c);
			}
			return sb.ToString();
		}
	}
}
