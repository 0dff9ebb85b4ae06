// Stand-in for NGUI 2.x's UIFilledSprite (written from its callers): a sprite shown up to its fillAmount.
public class UIFilledSprite : UISprite
{
}
