/*
 * Creates room entries for a multiplayer list in two columns under Grid and publishes itself as
 * the static instance in Start, along with a highlighted-room property. CreateRoom clones the Item
 * template, parents it to Grid, matches its layer and activates both the entry and the grid.
 * HandleMessage takes no action for any message.
 */
using UnityEngine;

public class MultiPlayerManage : MonoBehaviour
{
    public static MultiPlayerManage sInstance = null;

    public UIPanel DragPanel;
    public GameObject Grid;
    public GameObject Item;

    private UIRoom highLight;
    public UIRoom HighLight
    {
        set
        {
            this.highLight = value;
        }

        get
        {
            return this.highLight;
        }
    }

    public static MultiPlayerManage GetInstance()
    {
        return MultiPlayerManage.sInstance;
    }

    // Use this for initialization
    void Start()
    {
        MultiPlayerManage.sInstance = this;
    }

    // Update is called once per frame
    void Update()
    {
    }

    public GameObject CreateRoom(int i)
    {
        GameObject newObj = ( GameObject )GameObject.Instantiate( this.Item );
        Transform newT = newObj.transform;
        newT.parent = this.Grid.transform;
        if ( this.IsOdd( i ) )
        {
            // Rows use integer division, 120 units downward each: i = 5 gives (200, -240) and i =
            // 4 gives (-200, -240).
            newT.localPosition = new Vector3( 200, -( i / 2 ) * 120, 0 );
        }
        else
        {
            newT.localPosition = new Vector3( -200, -( i / 2 ) * 120, 0 );
        }
        newT.localRotation = Quaternion.identity;
        newT.localScale = Vector3.one;
        newObj.layer = this.Grid.layer;
        newObj.name = i + "item";
        newObj.SetActive(true);
        this.Grid.SetActive(true);
        return newObj;
    }

    private bool IsOdd( int n )
    {
        return ( ( n & 1 ) != 0 );
    }

    public void HandleMessage( MultiPlayerMessage message, GameObject sender )
    {
        switch ( message )
        {
            default:
                break;
        }
    }
}
