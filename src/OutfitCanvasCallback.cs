/*
 * Forwards an unlock-finished call and a drum-roll call to the linked OutfitCanvas.
 */
using UnityEngine;

public class OutfitCanvasCallback : MonoBehaviour
{
    public OutfitCanvas outfitCanvas;

    public void NewItemAnimationCallback()
    {
        outfitCanvas.NewItemAnimationCallback();
    }
    public void PlayDrummRoll()
    {
        outfitCanvas.rollGroup.PlayDrummRoll();
    }
}
