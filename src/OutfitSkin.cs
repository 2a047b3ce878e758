using UnityEngine;
using UnityEngine.UI;
using System;

[Serializable]
public class OutfitSkin
{
    public int outfitManagerID;
    public int outfitShopID;            //Outfit id for shop and all
    public string operationalName;
    public string displayName;
    public int price;
    [Range(1, 5)]
    public int starsCount;
    public float dropChance;
    public SkinSkills skinSkills;
}

/// <summary>
/// Class for stats comparising unlocked skins/skill saving
/// </summary>
[Serializable]
public class SkinSkills
{
    /// <summary>
    /// 1 means no change; PreviewGroup shows "none" for exactly 1.
    /// </summary>
    public float damageMultiplier = 1f;
    public float jumpForceMultiplier = 1f;
    public float rotateForceMultiplier = 1f;
}
