using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Tints a unit's materials through their "_AddColor": each EMainColorChange slot blinks in its
/// colour at its interval while started; the highest started slot shows. A hit flashes once.
/// </summary>
public class MainColorChangeBehaviour
{
    public static Color[] sColors = new Color[(int)EMainColorChange.NUM];
    public static float[] sIntervals = new float[(int)EMainColorChange.NUM];

    public GameUnit mOwner;
    private List<Material> mMaterials = new List<Material>();
    private float[] mStartTimes = new float[(int)EMainColorChange.NUM];
    private bool[] mActive = new bool[(int)EMainColorChange.NUM];

    public void AddMaterial(Material material)
    {
        mMaterials.Add(material);
    }

    public void CleanMaterial()
    {
        mMaterials.Clear();
    }

    public void StartChangeColor(EMainColorChange colorChange)
    {
        mActive[(int)colorChange] = true;
        mStartTimes[(int)colorChange] = Time.time;
    }

    public void StopChangeColor(EMainColorChange colorChange)
    {
        mActive[(int)colorChange] = false;
        SetColor(Color.black);
    }

    public void StopAllColorChange()
    {
        for (int i = 0; i < mActive.Length; i++)
        {
            mActive[i] = false;
        }
        SetColor(Color.black);
    }

    public void Update()
    {
        for (int i = mActive.Length - 1; i >= 0; i--)
        {
            if (!mActive[i])
            {
                continue;
            }
            float interval = Mathf.Max(sIntervals[i], 0.01f);
            float passTime = Time.time - mStartTimes[i];
            if (i == (int)EMainColorChange.HIT && passTime >= interval)
            {
                StopChangeColor(EMainColorChange.HIT);
                continue;
            }
            // Up to the colour in one interval and back in the next.
            float t = (passTime % (2 * interval)) / interval;
            SetColor(Color.Lerp(Color.black, sColors[i], t <= 1f ? t : 2f - t));
            return;
        }
    }

    private void SetColor(Color color)
    {
        foreach (Material material in mMaterials)
        {
            material.SetColor("_AddColor", color);
        }
    }
}
