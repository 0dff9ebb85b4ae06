/*
 * Tracks hits by players and assistants as a hit counter and a combo slot value capped at a
 * configured maximum, and feeds every counted hit into the chain gauge. The public IncreaseValue
 * filters the hit and picks a type code, and the private one applies it. Update clears the counter
 * and the growing floating-hit gain once no hit has arrived within the combo interval. Init must
 * run before use, since it loads every rate and the maximum from the combo config.
 */
using UnityEngine;

public class ComboManager
{
    private static ComboManager ME = new ComboManager();
    
    public static ComboManager sGetInstance()
    {
        return ME;
    }

    public bool isFull
    {
        // Exact equality works because Mathf.Min clamps the value to the maximum, so a full slot
        // equals it exactly.
        get{ return mComboSlotMax == mValue; }
    }

    public bool isEmpty
    {
        get {return mValue == 0;}
    }

    private bool mIsEnable = false;
    public bool IsEnable
    {
        set
        {
            mIsEnable = value;
            // Writing the property also toggles the HUD combo display. Init sets the field
            // directly without touching the HUD, while Restart goes through the property.
            HUDManager.GetInstance().SetComboActive(mIsEnable);
        }
        get { return mIsEnable; }
    }

    private float mComboInterval = 0;

    //How much does one normal hit increase combo slot
    private float mComboSlotIncreaseEveryHit = 0;
    private float mComboSlotIncreaseEveryFloatingHit = 0;
    /// <summary>
    /// Current gain for a normal hit on a floating enemy. It starts at the normal-hit gain and
    /// grows with each floating hit, up to mComboSlotIncreaseMax.
    /// </summary>
    private float mComboSlotIncreaseEveryHitFloatingEnemy = 0;
    private float mComboSlotIncreaseMax = 0;
    //How much does one skill hit increase combo slot
    private float mComboSlotIncreaseEveryHitFloatingEnemyBySkill = 0;
    //total size of combo slot
    private float mComboSlotMax = 0;
    //unused.
    private float mComboSlotDecreaseTime = 0;
    //Combo slot decrease speed --mesconst
    private float mComboSlotDecreaseSpeed = 0;

    //the combo value
    private float mValue;
    
    private int mCombo;
    private float mLastComboTime;
    private float mLastAirComboTime;
    private bool isInCombo;
    private bool isInAirCombo;

    private bool mIsFloatingHit;

    public ComboManager()
    {}

    public void Init()
    {
        ComboConfig cc = GameWorld.GetInstance().CreatureParam.ComboConfig;
        mComboInterval = cc.ComboInterval;
        mComboSlotIncreaseEveryHit = cc.ComboSlotIncreaseEveryHit;
        mComboSlotIncreaseEveryFloatingHit = cc.ComboSlotIncreaseEveryFloatingHit;
        mComboSlotIncreaseMax = cc.ComboSlotIncreaseMax;
        mComboSlotIncreaseEveryHitFloatingEnemyBySkill = cc.ComboSlotIncreaseEveryHitFloatingEnemyBySkill;
        mComboSlotMax = cc.ComboSlotMax;
        mComboSlotDecreaseTime = cc.ComboSlotDecreaseTime;
        mComboSlotDecreaseSpeed = cc.ComboSlotDecreaseSpeed;

        mComboSlotIncreaseEveryHitFloatingEnemy = mComboSlotIncreaseEveryHit;

        mValue = 0;
        mCombo = 0;
        mLastComboTime = 0;
        isInCombo = false;
        isInAirCombo = false;
        mIsFloatingHit = false;
        mIsEnable = true;
    }

    private void IncreaseValue(byte IncreaseType)
    {
        mLastComboTime = Time.time;

        mCombo++;
        // Type 1 is a hit on a grounded target, 0 a normal hit on a floating one, and 2 a skill
        // hit on a floating one. Only type 0 uses the growing gain.
        float increase = IncreaseType == 1 ? mComboSlotIncreaseEveryHit : (IncreaseType == 0 ? mComboSlotIncreaseEveryHitFloatingEnemy : mComboSlotIncreaseEveryHitFloatingEnemyBySkill);
        mValue = Mathf.Min(mValue + increase, mComboSlotMax);
        if (IncreaseType == 0 || IncreaseType == 2)
        {
            mIsFloatingHit = true;
        }
        else
        {
            mIsFloatingHit = false;
        }

        Achievement.GetInstance().SetMaxComboNum(mCombo);

        ChainManager.GetInstance().IncreaseValue();
    }

    public void IncreaseValue(GameUnit unit, GameUnit attacker, DamageProperty dp)
    {
        if (dp.IsNormalAttack() || dp.IsSkill())
        {
            if (IsEnable && attacker != null)
            {
                if (attacker.GameUnitType == EGameUnitType.PLAYER ||
                    attacker.GameUnitType == EGameUnitType.ASSISTANT)
                {
                    isInCombo = true;

                    //need this unit beeing hit to float up
                    Creature creature = unit as Creature;

                    // A floating target counts as an air hit: the gain is applied first, then
                    // raised for the next hit. Example: normal gain 1, floating step 0.5 and max 2
                    // give gains of 1, 1.5, 2, 2 and so on.
                    if (creature != null && creature.IsFloating)
                    {
                        if (dp.IsNormalAttack())
                        {
                            //this hits is a normal hit.
                            IncreaseValue((byte)0);
                        }
                        else
                        {
                            IncreaseValue((byte)2);
                        }
                        mComboSlotIncreaseEveryHitFloatingEnemy += mComboSlotIncreaseEveryFloatingHit;
                        if (mComboSlotIncreaseEveryHitFloatingEnemy > mComboSlotIncreaseMax)
                        {
                            mComboSlotIncreaseEveryHitFloatingEnemy = mComboSlotIncreaseMax;
                        }
                        isInAirCombo = true;
                        mLastAirComboTime = Time.time;
                    }
                    else
                    {
                        IncreaseValue((byte)1);
                    }
                }
            }
        }
    }

    private void DecreaseValue()
    {
        if (!isEmpty)
        {
            mValue -= mComboSlotDecreaseSpeed * Time.deltaTime;
            if (mValue < 0) mValue = 0;
        }

        UpdateShowCombo();
    }

    public void Update()
    {
        if (IsEnable && isInCombo)
        {

            // Both checks share one interval and only run while isInCombo holds. A lapse resets
            // the hit count, and a lapse since the last floating hit drops the floating gain back
            // to the normal-hit gain.
            if (Time.time - mLastComboTime > mComboInterval)
            {
                isInCombo = false;
                mCombo = 0;
            }

            if (Time.time - mLastAirComboTime > mComboInterval)
            {
                isInAirCombo = false;
                mComboSlotIncreaseEveryHitFloatingEnemy = mComboSlotIncreaseEveryHit;
            }
            
        }
        else
        {
        }
    }

    public void Restart()
    {
        // Unlike Init, leaves the floating-hit gain, the air-combo flag and the floating flag as
        // they are.
        mValue = 0;
        mCombo = 0;
        mLastComboTime = 0;
        isInCombo = false;

        IsEnable = true;
    }

    public int GetCombo()
    {
        return mCombo;
    }

    public void UseComboSlot()
    {
        mValue = 0;
    }

    public bool IsFloatingCombo
    {
        get { return mIsFloatingHit;  }
    }

    public float GetPercent()
    {
        // Fraction of the slot filled, from 0 to 1; relies on Init having set a nonzero maximum.
        return mValue / mComboSlotMax;
    }

    public string GetInfo()
    {
        // Example: 3.5 of 10 reads "3.50 / 10".
        return mValue.ToString("F2") + " / " + mComboSlotMax;
    }
    private void UpdateShowCombo()
    {
    }
}
