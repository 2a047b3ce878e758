using System.Collections;
using UnityEngine;

/// <summary>
/// The roll items of the outfit shop: rolls for rollTime seconds, then has the OutfitCanvas solve
/// the roll.
/// </summary>
public class RollGroup : MonoBehaviour
{
    public OutfitCanvas outfitCanvas;
    public Animator rollItemsAnimator;
    public float rollTime = 2f;
    public RollState rollState;

    public void StartRollingProcess()
    {
        rollState = RollState.rolling;
        rollItemsAnimator.Play("roll");
        StartCoroutine(roll());
    }

    IEnumerator roll()
    {
        yield return new WaitForSeconds(rollTime);
        outfitCanvas.SolveOutfitRollRandom();
    }

    /// <summary>
    /// Stays unlocking until the new item animation calls NewItemAnimationCallback.
    /// </summary>
    public void UnlockNewItem()
    {
        rollState = RollState.unlocking;
    }

    public void UnlockNewItemFailed()
    {
        ReturnRollItemsToStartPoint();
    }

    public void ReturnRollItemsToStartPoint()
    {
        rollItemsAnimator.Play("start");
        rollState = RollState.standart;
    }

    public void PlayDrummRoll()
    {
        SoundManager.PlaySound(SoundManager.drummRollSoundPreset);
    }
}

public enum RollState
{
    standart, rolling, unlocking
}
