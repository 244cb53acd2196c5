using System.Globalization;
using UnityEngine;

public static class Utils
{
	/// <summary>
	/// "x,y", with a dot for decimals.
	/// </summary>
	public static Vector2 ParseVector2(string _text)
	{
		string[] parts = _text.Split(',');
		return new Vector2(float.Parse(parts[0], CultureInfo.InvariantCulture), float.Parse(parts[1], CultureInfo.InvariantCulture));
	}

	/// <summary>
	/// The string passed here is hidden by its author and is left hidden: it is returned as it is.
	/// </summary>
	public static string Crypt(string _text)
	{
		return _text;
	}
}
