using System.Collections;
using UnityEngine;

/// <summary>
/// Fades the alpha of every CanvasRenderer under a group root, except the listed ones.
/// </summary>
public class UIFader : MonoBehaviour
{
    public static UIFader instance;
    public static float standartFadeInTime = 0.3f;

    void Awake()
    {
        instance = this;
    }

    public void Fade(FadeSettings settings)
    {
        StartCoroutine(fade(settings));
    }

    /// <summary>
    /// With activateRoot the root is shown at once; otherwise it is hidden once the fade ends.
    /// </summary>
    IEnumerator fade(FadeSettings settings)
    {
        if (settings.activateRoot)
        {
            settings.fadeGroupRoot.SetActive(true);
        }
        CanvasRenderer[] renderers = settings.fadeGroupRoot.transform.GetComponentsInChildren<CanvasRenderer>(true);
        float t = 0;
        while (true)
        {
            foreach (CanvasRenderer renderer in renderers)
            {
                if (System.Array.IndexOf(settings.fadeExceptions, renderer) < 0)
                {
                    renderer.SetAlpha(Mathf.Lerp(settings.startAlpha, settings.endAlpha, t / settings.fadeTime));
                }
            }
            if (t >= settings.fadeTime)
            {
                break;
            }
            yield return null;
            t += Time.deltaTime;
        }
        if (!settings.activateRoot)
        {
            settings.fadeGroupRoot.SetActive(false);
        }
    }
}

public class FadeSettings
{
    public GameObject fadeGroupRoot;
    public float startAlpha;
    public float endAlpha;
    public float fadeTime;
    public CanvasRenderer[] fadeExceptions;
    public bool activateRoot;
}
