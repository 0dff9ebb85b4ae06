/// <summary>
/// Holds the listener told when the online menu closes (the room list, which then drops the game
/// server connection unless a room is joined).
/// </summary>
public class InGameMenuManager
{
    static InGameMenuManager sInstance = new InGameMenuManager();

    InGameMenuListener mListener;

    public static InGameMenuManager GetInstance()
    {
        return sInstance;
    }

    public void SetListener(InGameMenuListener listener)
    {
        mListener = listener;
    }

    public void CloseMenu()
    {
        if (mListener != null)
        {
            mListener.OnCloseButtonClick();
        }
    }
}
