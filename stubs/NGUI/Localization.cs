// Stand-in for NGUI (Localization, UILocalize): a key -> text table per language, read from the
// "Localization" CSV text asset (first row: KEY,<language>,<language>...); a missing key comes back as itself.
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public static class Localization
{
	public delegate void OnLocalizeNotification();

	/// <summary>Called after the language changes (UIRoot objects also get the OnLocalize message).</summary>
	public static OnLocalizeNotification onLocalize;

	static bool mLoaded = false;
	static string[] mLanguages = new string[] { "English" };
	static Dictionary<string, string[]> mDictionary = new Dictionary<string, string[]>();
	static int mLanguageIndex = -1;
	static string mLanguage;

	public static string[] knownLanguages { get { Load(); return mLanguages; } }

	/// <summary>The current language; setting it stores it in PlayerPrefs ("Language") and relocalizes.</summary>
	public static string language
	{
		get
		{
			if (string.IsNullOrEmpty(mLanguage))
			{
				Load();
				mLanguage = PlayerPrefs.GetString("Language", mLanguages[0]);
				mLanguageIndex = System.Array.IndexOf(mLanguages, mLanguage);
			}
			return mLanguage;
		}
		set
		{
			if (mLanguage == value) return;
			Load();
			mLanguage = value;
			mLanguageIndex = System.Array.IndexOf(mLanguages, value);
			PlayerPrefs.SetString("Language", value);
			if (onLocalize != null) onLocalize();
			UIRoot.Broadcast("OnLocalize");
		}
	}

	public static string Get(string key, bool warnIfMissing = true)
	{
		if (string.IsNullOrEmpty(key)) return null;
		string lang = language;
		string[] vals;
		if (mDictionary.TryGetValue(key, out vals))
		{
			if (mLanguageIndex >= 0 && mLanguageIndex < vals.Length && !string.IsNullOrEmpty(vals[mLanguageIndex])) return vals[mLanguageIndex];
			if (vals.Length > 0 && !string.IsNullOrEmpty(vals[0])) return vals[0];
		}
		if (warnIfMissing) Debug.LogWarning("Localization key not found: '" + key + "' for language " + lang);
		return key;
	}

	static void Load()
	{
		if (mLoaded) return;
		mLoaded = true;
		TextAsset asset = Resources.Load("Localization", typeof(TextAsset)) as TextAsset;
		if (asset != null) LoadCSV(asset);
	}

	/// <summary>Replaces the table with the CSV's rows; returns false when it has no language columns.</summary>
	public static bool LoadCSV(TextAsset asset)
	{
		mLoaded = true;
		List<List<string>> rows = ParseCSV(asset.text);
		if (rows.Count == 0 || rows[0].Count < 2) return false;
		mLanguages = rows[0].GetRange(1, rows[0].Count - 1).ToArray();
		mDictionary.Clear();
		for (int i = 1; i < rows.Count; ++i)
		{
			List<string> r = rows[i];
			if (r.Count < 2 || string.IsNullOrEmpty(r[0])) continue;
			mDictionary[r[0]] = r.GetRange(1, r.Count - 1).ToArray();
		}
		mLanguageIndex = mLanguage == null ? -1 : System.Array.IndexOf(mLanguages, mLanguage);
		return true;
	}

	/// <summary>Comma separated fields; a quoted field may hold commas, line breaks and doubled quotes.</summary>
	static List<List<string>> ParseCSV(string text)
	{
		List<List<string>> rows = new List<List<string>>();
		List<string> row = new List<string>();
		StringBuilder field = new StringBuilder();
		bool quoted = false;
		for (int i = 0; i < text.Length; ++i)
		{
			char c = text[i];
			if (quoted)
			{
				if (c != '"') field.Append(c);
				else if (i + 1 < text.Length && text[i + 1] == '"') { field.Append('"'); ++i; }
				else quoted = false;
			}
			else if (c == '"') quoted = true;
			else if (c == ',') { row.Add(field.ToString()); field.Length = 0; }
			else if (c == '\n' || c == '\r')
			{
				if (c == '\r' && i + 1 < text.Length && text[i + 1] == '\n') ++i;
				row.Add(field.ToString()); field.Length = 0;
				rows.Add(row); row = new List<string>();
			}
			else field.Append(c);
		}
		if (field.Length > 0 || row.Count > 0) { row.Add(field.ToString()); rows.Add(row); }
		return rows;
	}
}

/// <summary>Shows the localized text of key on the label (or sprite name on the sprite) of its object.</summary>
public class UILocalize : MonoBehaviour
{
	public string key;
	bool mStarted = false;

	public string value
	{
		set
		{
			if (string.IsNullOrEmpty(value)) return;
			UILabel lbl = GetComponent<UILabel>();
			if (lbl != null) { lbl.text = value; return; }
			UISprite sp = GetComponent<UISprite>();
			if (sp != null) { sp.spriteName = value; sp.MakePixelPerfect(); }
		}
	}

	void OnEnable() { if (mStarted) OnLocalize(); }

	void Start() { mStarted = true; OnLocalize(); }

	void OnLocalize()
	{
		if (string.IsNullOrEmpty(key)) { UILabel lbl = GetComponent<UILabel>(); if (lbl != null) key = lbl.text; }
		if (!string.IsNullOrEmpty(key)) value = Localization.Get(key);
	}
}
