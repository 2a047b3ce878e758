/*
 * Fills the outfit preview panel: star colors for a skin's rating, text for its three skill
 * multipliers, and a cross-fade of the skin name. UpdateSkinInfo sets stars and skills together.
 * ChangeSkinNameText keeps one name coroutine running at a time and completes any interrupted
 * change first.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;


/// <summary>
/// This script is for controling priview group in the outfit canvas
/// </summary>
public class PreviewGroup : MonoBehaviour
{
    public Text previewSkinName;
    /// <summary>
    /// Name the running coroutine is moving to, used to complete an interrupted change.
    /// </summary>
    private string lastTargetSkinNameText;
    [Header("Skin name")]
    private Coroutine changeSkinNameTextCoroutine;
    public Color standartSkinNameTextColor;
    [Header("Outfit stats")]
    public Image[] stars;
    public Color starDisabledColor;
    public Color starEnabledColor;
    public Text damageMultiplierText;
    public Text jumpForceMultiplierText;
    public Text rotateForceMultiplierText;
    public string standartNoSkillText = "none";

    public void UpdateSkinInfo(OutfitSkin skin)
    {
        SetStarsProgress(skin.starsCount);
        UpdateSkinSkills(skin);
    }

    public void UpdateSkinSkills(OutfitSkin skin)
    {
        //Setup damageMultiplier
        if(skin.skinSkills.damageMultiplier != 1)
        {
            // Shown as a percent change from 1: 1.25 becomes "+ 25%" and 0.9 becomes "- 10%".
            // Exactly 1 shows standartNoSkillText, while 1.004 still shows "+ 0%" after F0
            // rounding.
            float damageMultiplier = (skin.skinSkills.damageMultiplier - 1) * 100;
            damageMultiplierText.text = (damageMultiplier > 0 ? "+ " : "- ") + Mathf.Abs(damageMultiplier).ToString("F0") + "%";
        }
        else
        {
            damageMultiplierText.text = standartNoSkillText;
        }
        //Setup jumpForceMultiplier
        if(skin.skinSkills.jumpForceMultiplier != 1)
        {
            float jumpForceMultiplier = (skin.skinSkills.jumpForceMultiplier - 1) * 100;
            jumpForceMultiplierText.text = (jumpForceMultiplier > 0 ? "+ " : "- ") + Mathf.Abs(jumpForceMultiplier).ToString("F0") + "%";
        }
        else
        {
            jumpForceMultiplierText.text = standartNoSkillText;
        }
        //Setup rotateForceMultiplier
        if(skin.skinSkills.rotateForceMultiplier != 1)
        {
            float rotateForceMultiplier = (skin.skinSkills.rotateForceMultiplier - 1) * 100;
            rotateForceMultiplierText.text = (rotateForceMultiplier > 0 ? "+ " : "- ") + Mathf.Abs(rotateForceMultiplier).ToString("F0") + "%";
        }
        else
        {
            rotateForceMultiplierText.text = standartNoSkillText;
        }
    }

    public void SetStarsProgress(int progress)
    {
        for(int i = 0; i < stars.Length; i++)
        {
            // Lights the first progress stars: progress 3 with 5 stars lights indexes 0 to 2. A
            // value above stars.Length lights all stars, and 0 or below lights none.
            if(i < progress)
            {
                stars[i].color = starEnabledColor;
            }
            else
            {
                stars[i].color = starDisabledColor;
            }
        }
    }


    public void ChangeSkinNameText(string newName)
    {
        if (changeSkinNameTextCoroutine != null)
        {
            // Snaps the text to the previous target before stopping, so an interrupted change
            // still ends on the latest name set; the new coroutine fades from the standard color.
            previewSkinName.text = lastTargetSkinNameText;
            StopCoroutine(changeSkinNameTextCoroutine);
        }
        changeSkinNameTextCoroutine = StartCoroutine(changeSkinNameText(newName));
    }

    IEnumerator changeSkinNameText(string text)
    {
        lastTargetSkinNameText = text;
        float t = 0;
        float transitionSpeed = 5;
        // Fades to fully transparent black, and the text is swapped while it is hidden.
        Color targetColor = new Color(0, 0, 0, 0);
        while (t <= 1)
        {
            // t grows by 5 per second, so each half of the fade lasts about 0.2 s; Color.Lerp
            // clamps t above 1.
            t += Time.deltaTime * transitionSpeed;
            previewSkinName.color = Color.Lerp(standartSkinNameTextColor, targetColor, t);
            yield return new WaitForEndOfFrame();
        }
        previewSkinName.text = text;
        t = 0;
        while(t <= 1)
        {
            t += Time.deltaTime * transitionSpeed;
            previewSkinName.color = Color.Lerp(targetColor, standartSkinNameTextColor, t);
            yield return new WaitForEndOfFrame();
        }
        // Sets the exact color and clears the handle so ChangeSkinNameText knows nothing is
        // running.
        previewSkinName.color = standartSkinNameTextColor;
        changeSkinNameTextCoroutine = null;
    }
}
