/*
 * Holds references to sprites and labels for HP, attack and defense team effects. Each stat has an
 * up sprite, a down sprite, a value label and a compare label; Start and Update are empty.
 */
using UnityEngine;

public class TeamEffect : MonoBehaviour
{
    #region member
    public UISprite EffectHpUp;
    public UISprite EffectHpDown;

    public UISprite EffectAtkUp;
    public UISprite EffectAtkDown;

    public UISprite EffectDefUp;
    public UISprite EffectDefDown;

    public UILabel EffectHp;
    public UILabel EffectAtk;
    public UILabel EffectDef;

    public UILabel EffectCompareHp;
    public UILabel EffecttCompareAtk;
    public UILabel EffecttCompareDef;


    #endregion

    #region API
    void Start()
    {
        
    }

    void Update()
    {
        
    }
    
    #endregion
}
