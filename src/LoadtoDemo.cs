/*
 * Marks a level entry as unlocked or not by reading a PlayerPrefs integer keyed by the
 * GameObject's name. A click starts the battle scene only when that value is 1.
 */
using UnityEngine;

public class LoadtoDemo : MonoBehaviour
{
    public string WillLevelScene;

    public static string mItem;
    public static string id;

    // Use this for initialization
    void Start()
    {
        if ( PlayerPrefs.GetInt( gameObject.name ) == 1 )
        {
            // GetComponentsInChildren includes this object's own components first, so index 1 is
            // the second UISprite found. It shows a checkmark when unlocked and a screw otherwise.
            UISprite us = GetComponentsInChildren<UISprite>()[1];
            us.spriteName = "Checkmark";
        }
        else
        {
            UISprite us = GetComponentsInChildren<UISprite>()[1];
            us.spriteName = "Screw";
        }
    }

    void OnClick()
    {
        if ( PlayerPrefs.GetInt( gameObject.name ) == 1 )
        {
            GameStateController.sBeginBattleState( WillLevelScene );
        }
    }

    // Update is called once per frame
    void Update()
    {
    }
}
