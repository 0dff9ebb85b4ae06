// Stand-in for NGUI 2.x's ByteReader (written from its callers): reads the localization format, one
// "key = value" a line; blank lines and lines starting with // are skipped, and \n in a value is a line
// break.
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class ByteReader
{
	string mText;

	public ByteReader(byte[] bytes)
	{
		mText = new UTF8Encoding(false).GetString(bytes).TrimStart('\uFEFF');
	}

	public ByteReader(TextAsset asset) : this(asset.bytes)
	{
	}

	public Dictionary<string, string> ReadDictionary()
	{
		Dictionary<string, string> dict = new Dictionary<string, string>();
		foreach (string raw in mText.Split('\n'))
		{
			string line = raw.Trim();
			if (line.Length == 0 || line.StartsWith("//")) continue;
			int eq = line.IndexOf('=');
			if (eq < 0) continue;
			dict[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim().Replace("\\n", "\n");
		}
		return dict;
	}
}
