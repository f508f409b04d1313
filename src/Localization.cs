using System.Collections.Generic;

/// <summary>
/// The English text of each key.
/// </summary>
public class Localization {

	private static Dictionary<string, string> texts = new Dictionary<string, string> {
		{ "win", "Level complete!" },
		{ "lose", "Level failed" },
		{ "setting", "Settings" },
	};

	/// <summary>
	/// An unknown key reads as itself.
	/// </summary>
	public static string getText(string key) {
		string text;
		return texts.TryGetValue(key, out text) ? text : key;
	}
}
