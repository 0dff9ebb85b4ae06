/*
 * Holds the reward for one level as a count per reward type in values. Index i means the same type
 * in rows, icons, values and ERewardType, so these four must keep the same eight entries in the
 * same order. GetItems lists the type indices that have a positive count, and GetIcon and GetNum
 * look up one of those indices.
 */
using System;
using System.Collections.Generic;
using System.Linq;

[System.Serializable]
public class LevelRewardItem
{
    public static string[] rows = new string[]{"金币", "矿石", "回复药", "复活药", "守护铜像lv1", "邪恶之牙lv1", "凝神项链lv1", "强壮之心lv1"};
    public static string[] icons = new string[] { "gold_04", "ore_04","BOTTLE_HP","BOTTLE_LIFE", "BRONZE", "TOOTH","NECKLACE" , "STRONGHEART"};
    /// <summary>
    /// The array is sized from rows.Length when the object is constructed, so an index valid for
    /// rows is valid here.
    /// </summary>
    public int [] values = new int[rows.Length];
    public enum ERewardType
    {
        GOLD = 0,                   //金币
        ORE,                        //矿石
        BOTTLE_HP,                  //血瓶
        BOTTLE_LIFE,                //复活药
        BRONZE,                     //守护铜像
        TOOTH,                      //邪恶之牙
        NECKLACE,                   //凝神项链
        STRONG_HEART,               //强壮之心
    }
    

    /// <summary>
    /// 获取物品ID列表
    /// </summary>
    /// <returns></returns>
    public int[] GetItems()
    {
        List<int> items = new List<int>();    
        // Returns type indices, not counts: values {100, 0, 3, 0, 0, 0, 0, 0} gives {0, 2}, and
        // all zeros gives an empty array.
        for(int i=0; i<rows.Length; ++i )
        {
            if(values[i] > 0)
            {
                items.Add(i);
            }
        }

        return items.ToArray();
    }


    /// <summary>
    /// 获取图标
    /// </summary>
    /// <param name="iType"></param>
    /// <returns></returns>
    public string GetIcon(int iType)
    {
        return icons[iType];
    }

    /// <summary>
    /// 获取数量
    /// </summary>
    /// <param name="iType"></param>
    /// <returns></returns>
    public int GetNum(int iType)
    {
        return values[iType];
    }   
}
