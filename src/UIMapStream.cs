/*
 * Loads the map atlas bundle for this object's level from the download folder, using the URL from
 * SceneConfig.GetWWWLevelMap. It puts the bundle's UIAtlas on this object's UISprite with the
 * sprite name "map" and resets the local rotation. Each KeepMapFill component is then set to
 * horizontal and refitted. OnDestroy unloads the bundle.
 */
using System.Collections;
using UnityEngine;

public class UIMapStream : MonoBehaviour
{
    public SeparateLevel level ;
   
    private AssetBundle assetsBundle;
    private GameObject atlas;

	// Use this for initialization
	IEnumerator Start () {

        var url = SceneConfig.GetSceneConfig().GetWWWLevelMap(level);

        Debug.Log("load url : "+url);

        WWW www = new WWW(url);
        www.threadPriority = Global.Priority;
        yield return www;

        // On a load error nothing here changes, and the sprite keeps whatever atlas it already
        // had.
        if (www.error == null && www.bytes != null)
        {
            assetsBundle = www.assetBundle;
            atlas = assetsBundle.mainAsset as GameObject;

             var sprite = GetComponent<UISprite>();
    
            sprite.atlas = atlas.GetComponent<UIAtlas>();
            sprite.spriteName = "map";
            
            this.transform.localRotation = Quaternion.identity;

            var filles = GetComponents<KeepMapFill>();
            foreach (var fill in filles)
            {
                fill.keepSide = KeepMapFill.KeepSide.Horizontal;
                fill.Fill();
            }
        }
	}

	// Update is called once per frame
	void Update () {
	
	}

    void OnDestroy()
    {
        if (assetsBundle != null)
        {
            // Unload(true) also destroys the atlas loaded from the bundle, so this runs only as
            // the object goes away.
            assetsBundle.Unload(true);
            assetsBundle = null;
        }
        
        if (atlas != null)
        {
            atlas = null;
        }
    }
}
