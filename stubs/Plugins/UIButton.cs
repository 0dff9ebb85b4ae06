// Stand-in for NGUI 2.x's UIButton (written from its callers): the usual button, a UIButtonColor.
public class UIButton : UIButtonColor
{
}
