/*
 * When the current language is Chinese, it loads the AllChinese_Font text resource into this
 * object's UILabel and keeps the object across scene loads. Other languages leave it untouched.
 */
using UnityEngine;

public class UILoadAllChinese : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        if ( LocalizationManager.GetInstance().currentLanguage == SystemLanguage.Chinese )
        {
            TextAsset font = Resources.Load( "AllChinese_Font", typeof( TextAsset ) ) as TextAsset;

            if ( null != ( font ) )
            {
                UILabel lbChangeFont = GetComponent<UILabel>();
                lbChangeFont.text = font.text;

                font = null;
            }

            // This runs for Chinese even if the resource is missing, so the object persists with
            // its label unchanged.
            DontDestroyOnLoad( gameObject );
        }
    }

    // Update is called once per frame
    void Update()
    {
    }
}
