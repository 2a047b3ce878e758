/*
 * Lists killer levels: each enable refreshes every button's progress from PlayerPrefs, clicks
 * start only non-locked levels, and closing fades the main menu's default group in and this panel
 * out.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Killer level list; progress is read from PlayerPrefs as 0 locked, 1 unlocked and 2 completed.
/// </summary>
public class KillerModeMenu : MonoBehaviour, ICloseEventHandler
{
    public MainMenuCanvas mainCanvas;
    public LevelButton[] levelButtons;
    [Header("FadeSettings")]
    public CanvasRenderer[] fadeExceptions;

    public void FadeAlpha(bool inOrOut)
    {
        // Fading in activates the panel first; fading out takes 0.1 s, then deactivates it.
        UIFader.instance.Fade(new FadeSettings() { fadeGroupRoot = gameObject, startAlpha = inOrOut ? 0 : 1, endAlpha = inOrOut ? 1 : 0, fadeTime = inOrOut ? UIFader.standartFadeInTime : 0.1f, fadeExceptions = fadeExceptions, activateRoot = inOrOut });
    }

    void OnEnable()
    {
        //the first level is unlocked by default
        for (int i = 0; i < levelButtons.Length; i++)
        {
            // With no saved keys, button 0 reads 1 (unlocked) and button 2 reads 0 (locked).
            levelButtons[i].progress = (LevelButtonProgress)PlayerPrefs.GetInt("killerLevelProgress_" + i, i == 0 ? 1 : 0);
        }
    }

    public void CloseEvent()
    {
        Close();
    }

    public void Close()
    {
        mainCanvas.FadeAlphaDefaultGroup(true);
        FadeAlpha(false);
    }

    public void LevelClick(int id)
    {
        if (levelButtons[id].progress != LevelButtonProgress.locked)
        {
            GotoLevel(id);
        }
    }

    public void GotoLevel(int id)
    {
        //if tutorial passed, load level, if not load tuttorial
        if (PlayerPrefs.GetInt("tutorialPassed", 0) == 1)
        {
            // Id 3 saves "Killer_3" and loads scene "KillerLevel_3"; the tutorial path saves
            // nothing.
            PlayerPrefs.SetString("currentLevel", "Killer_" + id);
            PlayerPrefs.Save();
            SceneManager.LoadScene("KillerLevel_" + id);
        }
        else
        {
            SceneManager.LoadScene("TutorialLevel");
        }
    }
}
