/*
 * Builds the level-select list on start: it clones the template once per level that GameLevel
 * reports, stores each clone's zero-based index in its ItemInformation, then asks the UIGrid to
 * lay the children out.
 */
using UnityEngine;

public class LevelItemBuilt : MonoBehaviour
{
    public GameObject template;

    // Use this for initialization
    void Start()
    {
        for ( byte i = 0; i < GameLevel.GetInstance().LevelNum(); i++ )
        {
            this.AddOneItem( i );
        }

        UIGrid grid = base.GetComponent<UIGrid>();
        grid.repositionNow = true;
    }

    // Update is called once per frame
    void Update()
    {
    }

    public GameObject AddOneItem( int i )
    {
        GameObject go = NGUITools.AddChild(base.gameObject, this.template);
        NGUITools.SetActive(go, true);
        go.transform.localScale = Vector3.one;
        // The template must have an ItemInformation on itself or on a child, or this line fails.
        go.transform.GetComponentInChildren<ItemInformation>().id = i;

        return go;
    }
}
