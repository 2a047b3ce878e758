/*
 * Shows parkour levels as buttons whose state comes from the PlayerPrefs keys
 * parkourLevelProgress_N, where 0 is locked, 1 unlocked and 2 completed. OnEnable refreshes the
 * buttons and the completed count. A button click reaches LevelClick, which opens only unlocked or
 * completed levels. Closing fades the main menu's default group back in.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ParkourModeMenu : MonoBehaviour, ICloseEventHandler
{
    public MainMenuCanvas mainCanvas;
    public LevelButton[] levelButtons;
    public Text infoText;
    [Header("FadeSettings")]
    public CanvasRenderer[] fadeExceptions;

    public void FadeAlpha(bool inOrOut)
    {
        UIFader.instance.Fade(new FadeSettings() { fadeGroupRoot = gameObject, startAlpha = inOrOut ? 0 : 1, endAlpha = inOrOut ? 1 : 0, fadeTime = inOrOut ? UIFader.standartFadeInTime : 0.1f, fadeExceptions = fadeExceptions, activateRoot = inOrOut });
    }

    public int levelsCount
    {
        get
        {
            return levelButtons.Length;
        }
    }

    /// <summary>
    /// Returns the first level index with progress 0, or the last index if none is 0.
    /// </summary>
    public int lastUnlockedLevel
    {
        get
        {
            for(int i = 0; i < levelButtons.Length; i++)
            {
                int progressCurrent = PlayerPrefs.GetInt("parkourLevelProgress_" + i, 0);
                if (progressCurrent == 0)
                {
                    return i;
                }
            }
            return levelButtons.Length - 1;
        }
    }

    /// <summary>
    /// Counts completed levels from the start up to the first unlocked or locked one, so progress
    /// 2,2,1,0 gives 2. If every level up to the last is 2, it returns levelButtons.Length, so four
    /// finished levels show 4/4.
    /// </summary>
    public int lastCompletedLevel
    {
        get
        {
            for (int i = 0; i < levelButtons.Length; i++)
            {
                int progressCurrent = PlayerPrefs.GetInt("parkourLevelProgress_" + i, 0);
                if (progressCurrent == 0 || progressCurrent == 1)
                {
                    return i;
                }
                else
                   if(i == levelButtons.Length - 1 && progressCurrent == 2)
                {
                    return levelButtons.Length;
                }
            }
            return levelButtons.Length - 1;
        }
    }

    void OnEnable()
    {
        UpdateInfo();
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

    public void UpdateInfo()
    {
        //set up as completed thefirt level
        if (PlayerPrefs.GetInt("parkourLevelProgress_0", 1) == 2)
        {
            levelButtons[0].progress = LevelButtonProgress.completed;
        }
        else
        {//unlocked first level
            levelButtons[0].progress = LevelButtonProgress.unlocked;
        }
        //parsing player prefs into buttons progress
        for (int i = 1; i < levelButtons.Length; i++)
        {
            // Other levels default to 0 and show as locked; values other than 0, 1 or 2 leave the
            // button's state unchanged.
            int progressCurrent = PlayerPrefs.GetInt("parkourLevelProgress_" + i, 0);
            // if = 0 locked unlocked and completed
            if(progressCurrent == 0)
            {
                levelButtons[i].progress = LevelButtonProgress.locked;
            }
            else
            if (progressCurrent == 1)
            {
                levelButtons[i].progress = LevelButtonProgress.unlocked;
            }
            else
            if (progressCurrent == 2)
            {
                levelButtons[i].progress = LevelButtonProgress.completed;
            }
        }

        //update text
        infoText.text = "Parkour Mode (" + lastCompletedLevel + "/" + levelsCount + ")";
    }

    public void LevelClick(int id)
    {
        // Clicks on locked levels are ignored.
        if (levelButtons[id].progress == LevelButtonProgress.unlocked || levelButtons[id].progress == LevelButtonProgress.completed)
        {
            GotoLevel(id);
        }
    }


    public void GotoLevel(int id)
    {
        //if tutorial passed, load level, if not load tuttorial
        if (PlayerPrefs.GetInt("tutorialPassed", 0) == 1)
        {
            // currentLevel is written only when the level itself loads; each ParkourLevel_ id
            // scene must be in the build for LoadScene by name to work.
            PlayerPrefs.SetString("currentLevel", "Parkour_" + id);
            PlayerPrefs.Save();
            SceneManager.LoadScene("ParkourLevel_" + id);
        }
        else
        {
            // Until tutorialPassed is 1, every level button leads to the tutorial scene.
            SceneManager.LoadScene("TutorialLevel");
        }
    }
}
