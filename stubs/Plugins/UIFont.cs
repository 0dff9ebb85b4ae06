// Stand-in for NGUI 2.x's UIFont (written from its callers). No glyph data is loaded, so a glyph is taken
// as half the font size wide, or the full size for wide (CJK) characters.
using UnityEngine;

public class UIFont : MonoBehaviour
{
	public enum SymbolStyle
	{
		None,
	}

	// Size of the printed text in font-size units (multiply by the label's scale for pixels): the widest
	// line by the number of lines.
	public Vector2 CalculatePrintedSize(string text, bool encoding, SymbolStyle symbolStyle)
	{
		string[] lines = text.Split('\n');
		float width = 0f;
		foreach (string line in lines)
		{
			float w = 0f;
			foreach (char c in line) w += c >= '\u2e80' ? 1f : 0.5f;
			width = Mathf.Max(width, w);
		}
		return new Vector2(width, lines.Length);
	}
}
