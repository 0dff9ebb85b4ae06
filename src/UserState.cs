// The player's role name; a name never chosen stays the default one.
public class UserState
{
    public const string DEFAULT_ROLE_NAME = "Player";

    protected string mRoleName = DEFAULT_ROLE_NAME;

    public string GetRoleName()
    {
        return mRoleName;
    }

    public void SetRoleName(string name)
    {
        mRoleName = name;
    }

    public bool IsDefault()
    {
        return mRoleName == DEFAULT_ROLE_NAME;
    }
}
