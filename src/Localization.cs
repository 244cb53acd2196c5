using System.Collections.Generic;

/// <summary>
/// Texts by key from Localization.txt, one "key,text" a line. One language is shipped.
/// </summary>
public static class Localization
{
	private static readonly Dictionary<string, string> texts = new Dictionary<string, string>();

	public static void Load(string[] _lines)
	{
		foreach (string line in _lines)
		{
			int comma = line.IndexOf(',');
			if (comma > 0)
			{
				Localization.texts[line.Substring(0, comma)] = line.Substring(comma + 1);
			}
		}
	}

	/// <summary>
	/// The key itself when it has no text.
	/// </summary>
	public static string Get(string _key, string _language)
	{
		string text;
		return Localization.texts.TryGetValue(_key, out text) ? text : _key;
	}
}
