// Stand-in for NGUI 2.x's UILabel (written from its callers): a widget that keeps its text and font.
public class UILabel : UIWidget
{
	public UIFont font;
	string mText = "";

	public string text { get { return mText; } set { mText = value ?? ""; } }
}
