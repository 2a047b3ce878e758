using System;
using UnityEngine;

/// <summary>
/// Dresses a stickman: each limb renderer under the holder takes the preset's material for it, in
/// order.
/// </summary>
public class OutfitManager : MonoBehaviour
{
    public Transform limbsHolder;
    public OutfitPreset[] outfitPresets;

    public void LoadPreset(Transform holder, OutfitPreset preset)
    {
        Renderer[] limbs = holder.GetComponentsInChildren<Renderer>(true);
        for (int i = 0; i < limbs.Length; i++)
        {
            limbs[i].material = preset.materials[i];
        }
    }
}

[Serializable]
public class OutfitPreset
{
    public Material[] materials;
}
