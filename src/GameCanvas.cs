using UnityEngine;

/// <summary>
/// The in-level interface, shown again when the outfit shop closes.
/// </summary>
public class GameCanvas : MonoBehaviour
{
    public static GameCanvas instance;
    [Header("FadeSettings")]
    public CanvasRenderer[] fadeExceptions;

    void Awake()
    {
        instance = this;
    }

    public void FadeAlpha(bool inOrOut)
    {
        UIFader.instance.Fade(new FadeSettings() { fadeGroupRoot = gameObject, startAlpha = inOrOut ? 0 : 1, endAlpha = inOrOut ? 1 : 0, fadeTime = inOrOut ? UIFader.standartFadeInTime : 0.1f, fadeExceptions = fadeExceptions, activateRoot = inOrOut });
    }
}
