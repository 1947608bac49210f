using System;
using System.Collections.Generic;
using System.IO;

namespace Sollatro.Utilities
{
	/// <summary>
	/// Reads an INI file of [section] headers and key=value lines. Section and key names are
	/// matched without regard to case; lines starting with ';' or '#' are comments.
	/// </summary>
	public class IniFile
	{
		private Dictionary<string, Dictionary<string, string>> wSections =
			new Dictionary<string, Dictionary<string, string>>(StringComparer.OrdinalIgnoreCase);

		public IniFile(string file)
		{
			Dictionary<string, string> wSection = null;
			if (!File.Exists(file)) return;
			foreach (string wRaw in File.ReadAllLines(file))
			{
				string wLine = wRaw.Trim();
				if (wLine.Length == 0 || wLine.StartsWith(";") || wLine.StartsWith("#")) continue;
				if (wLine.StartsWith("[") && wLine.EndsWith("]"))
				{
					string wName = wLine.Substring(1, wLine.Length - 2).Trim();
					if (!wSections.TryGetValue(wName, out wSection))
					{
						wSection = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
						wSections.Add(wName, wSection);
					}
					continue;
				}
				int wPos = wLine.IndexOf('=');
				if (wSection == null || wPos <= 0) continue;
				wSection[wLine.Substring(0, wPos).Trim()] = wLine.Substring(wPos + 1).Trim();
			}
		}

		/// <summary>
		/// Returns the value of key in section, or defaultValue when either is missing.
		/// </summary>
		public string GetKeyValue(string section, string key, string defaultValue)
		{
			Dictionary<string, string> wSection;
			string wValue;
			if (wSections.TryGetValue(section, out wSection) && wSection.TryGetValue(key, out wValue))
				return wValue;
			return defaultValue;
		}
	}
}
