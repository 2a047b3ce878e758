using System.Collections.Generic;
using UnityEngine;

public static class RandomHelper
{
    /// <summary>
    /// With chance additionalLuckPercent only locked skins are in the pool, else all of them; a skin
    /// of the pool is picked with weight dropChance. Returns its id, or -1 when the pool is empty or
    /// weighs nothing.
    /// </summary>
    public static int GetRandomSkin(SkinSolver solver)
    {
        bool lockedOnly = Random.value < solver.additionalLuckPercent;
        List<RandomSkinInfo> pool = new List<RandomSkinInfo>();
        float totalChance = 0;
        foreach (RandomSkinInfo skin in solver.skins)
        {
            if (!(lockedOnly && skin.unlocked) && skin.dropChance > 0)
            {
                pool.Add(skin);
                totalChance += skin.dropChance;
            }
        }
        float roll = Random.Range(0, totalChance);
        int result = -1;
        foreach (RandomSkinInfo skin in pool)
        {
            // The last skin also takes what float rounding leaves over.
            result = skin.id;
            roll -= skin.dropChance;
            if (roll < 0)
            {
                break;
            }
        }
        return result;
    }
}

public class SkinSolver
{
    public RandomSkinInfo[] skins;
    /// <summary>
    /// 0 = usual luck, 1 = never loses.
    /// </summary>
    public float additionalLuckPercent;
    public RandomPurchaseType purchaseType;
}

public class RandomSkinInfo
{
    public int id;
    public float dropChance;
    public bool unlocked;
}

public enum RandomPurchaseType
{
    usual, promo
}
