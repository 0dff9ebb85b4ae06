/// <summary>
/// Marks chest loot as its own type; all behaviour comes from LootScript.
/// </summary>
public class LootChest : LootScript
{
    // Use this for initialization
    void Start()
    {
	
    }
	
    // Update is called once per frame
    protected override void Update()
    {
        base.Update();
    }
}
