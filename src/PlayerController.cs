/*
 * Registers the player on Awake and dresses its stickman in its OutfitManager's preset at the
 * given index.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour
{
    public static PlayerController instance;
    public OutfitManager outfitManager;

    void Awake()
    {
        instance = this;
    }

    public void LoadStickmanAnimationSkinPreset(int presetID)
    {
        outfitManager.LoadPreset(outfitManager.limbsHolder, outfitManager.outfitPresets[presetID]);
    }
}
