// Stand-in for NGUI 2.x's UISlicedSprite (written from its callers): a sprite drawn in nine slices.
public class UISlicedSprite : UISprite
{
}
