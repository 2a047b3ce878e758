/*
 * Runs the main menu. On Awake it writes reward amounts, the highest level IDs and default killer
 * progress into PlayerPrefs; afterwards it switches between the default group and the parkour and
 * killer menus with fades. Opening a mode menu registers that menu with KeyEventHandler as the
 * close-event target before the cross-fade. Start asks wwwLoader for a release date.
 * StartUpdateWait shows a countdown to a given date, refreshed each second, and
 * FailedToLoadReleaseDate puts an error message in the same text.
 */
using System;    
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.SceneManagement;


public class MainMenuCanvas : MonoBehaviour
{


    public static string defaultVersionUpdateText = "Time until public ";
    public static string developerPageURL = "https://play.google.com/store/apps/dev?id=0000000000000000000";
    public ParkourModeMenu parkourModeMenu;
    public KillerModeMenu killerModeMenu;
    public GameObject defaultGroup;
    public Text leftTimeText;
    /// <summary>
    /// Step that later-pass rewards are rounded up to by RoundToPercistence.
    /// </summary>
    public int roundPercistence = 25;
    /// <summary>
    /// Share of a parkour level's firstPassReward paid on later passes, before rounding.
    /// </summary>
    public float parkourLevelsNextPassRewardMul = 0.2f;
    public float killerLevelsNextPassRewardMul = 0.2f;
    [Header("Parkour Levels")]
    public LevelInfo[] parkourLevels;
    [Header("Killer Levels")]
    public LevelInfo[] killerLevels;
    public WWWLoader wwwLoader;
    [Header("NextUpdate")]
    public Text versionText;
    [Header("FadeSettings")]
    public CanvasRenderer[] fadeExceptions;


    /// <summary>
    /// Method for fading default group
    /// </summary>
    /// <param name="inOrOut"></param>
    public void FadeAlphaDefaultGroup(bool inOrOut)
    {
        // true fades the group in from 0 to 1 over UIFader.standartFadeInTime and activates the
        // root; false fades it out to 0 in 0.1 s with activateRoot false.
        UIFader.instance.Fade(new FadeSettings() { fadeGroupRoot = defaultGroup, startAlpha = inOrOut ? 0 : 1, endAlpha = inOrOut ? 1 : 0, fadeTime = inOrOut ? UIFader.standartFadeInTime : 0.1f, fadeExceptions = fadeExceptions, activateRoot = inOrOut });
    }

    private void Awake()
    {
        InitializeLevelsRewards();
        // Stored as the last valid index, so each value follows the number of level buttons in
        // that menu; an empty array stores -1.
        PlayerPrefs.SetInt("maxParkourLevelID", parkourModeMenu.levelButtons.Length - 1);
        PlayerPrefs.SetInt("maxKillerLevelID", killerModeMenu.levelButtons.Length - 1);
        PlayerPrefs.Save();

        //Set up progress, keeping what is saved; the first level is unlocked by default
        for (int i = 0; i < 20; i++)
        {
            // Writes back the saved value, or the default when no key exists: level 0 defaults to
            // 1 and levels 1 to 19 default to 0, so saved progress is kept.
            PlayerPrefs.SetInt("killerLevelProgress_" + i, PlayerPrefs.GetInt("killerLevelProgress_" + i, i == 0 ? 1 : 0));
        }
        // Level 20 gets default 0 as well, outside the loop.
        PlayerPrefs.SetInt("killerLevelProgress_20", PlayerPrefs.GetInt("killerLevelProgress_20", 0));
    }

    public void SetVersion(string version)
    {
        versionText.text = defaultVersionUpdateText + version;
    }
    
    public void InitializeLevelsRewards()
    {
        //Killer levels set up
        for (int i = 0; i < killerLevels.Length; i++)
        {
            PlayerPrefs.SetInt("KillerLevelRewardFirst_" + i, killerLevels[i].firstPassReward);
            // The later-pass reward is firstPassReward times the multiplier, rounded to the
            // nearest int, then rounded up to a multiple of roundPercistence. For example, 1234 *
            // 0.2 = 246.8 rounds to 247, which becomes 250.
            PlayerPrefs.SetInt("KillerLevelRewardNotFirst_" + i, RoundToPercistence(Mathf.RoundToInt(killerLevels[i].firstPassReward * killerLevelsNextPassRewardMul), roundPercistence));
        }
        //Parkour levels set up
        for (int i = 0; i < parkourLevels.Length; i++)
        {
            PlayerPrefs.SetInt("ParkourLevelRewardFirst_" + i, parkourLevels[i].firstPassReward);
            PlayerPrefs.SetInt("ParkourLevelRewardNotFirst_" + i, RoundToPercistence(Mathf.RoundToInt(parkourLevels[i].firstPassReward * parkourLevelsNextPassRewardMul), roundPercistence));
        }
        // Overrides what the loop wrote for killer level 19, so its later passes pay 0; this line
        // must stay after the loop.
        PlayerPrefs.SetInt("KillerLevelRewardNotFirst_19", 0);
        PlayerPrefs.Save();
    }

    private void Start()
    {
        // Only starts the request; the countdown text changes only through StartUpdateWait or
        // FailedToLoadReleaseDate.
        wwwLoader.LoadReleaseDate();
        StartCoroutine(command(delegate
        {
            if (AdvertsHandler.instance)
            {
            }
            if (SoundManager.instance)
            {
            }
        }, 0.05f));
    }

    public void StartUpdateWait(DateTime releaseDate)
    {
        // Each call starts another endless coroutine that writes to leftTimeText; each one runs
        // until this GameObject is deactivated or destroyed.
        StartCoroutine(updateWait(releaseDate));
    }

    IEnumerator command(Action action, float delay)
    {
        yield return new WaitForSeconds(delay);
        if (action != null)
        {
            action();
        }
    }

    IEnumerator updateWait(DateTime releaseDate)
    {
        while (true)
        {
            // Real-time wait, so the countdown keeps going while Time.timeScale is 0. Once the
            // date has passed, the TimeSpan is negative and each field shows a negative number.
            yield return new WaitForSecondsRealtime(1);
            TimeSpan leftTime = releaseDate - DateTime.Now;
            leftTimeText.text = leftTime.Days + " Days " + leftTime.Hours + " Hours " + leftTime.Minutes + " Minutes " + leftTime.Seconds + " Seconds";
        }
    }

    public void FailedToLoadReleaseDate()
    {
        leftTimeText.text = "Failed to load update info. Check internet connection";
    }

    public void OpenParkourModeMenu()
    {
        // Registered first so the back key closes the parkour menu, which then fades the default
        // group back in.
        KeyEventHandler.instance.SetCloseEventHandler(parkourModeMenu);
        parkourModeMenu.FadeAlpha(true);
        FadeAlphaDefaultGroup(false);
    }

    public void OpenKillerModeMenu()
    {
        KeyEventHandler.instance.SetCloseEventHandler(killerModeMenu);
        killerModeMenu.FadeAlpha(true);
        FadeAlphaDefaultGroup(false);
    }

    public void OpenMoreGames()
    {
        URIOpener.OpenURI(developerPageURL);
    }

    /// <summary>
    /// Method for rouding to percistene
    /// value = 12 percistence = 25 return 25
    /// value = 61, percistence = 25, return 75
    ///  30 - modulo(30 % 25) = 25 + 25 = 50 !
    ///  15 - modulo(15 % 25) = 0  + 25 = 25 !
    /// </summary>
    /// <param name="value"></param>
    /// <param name="percistence"></param>
    /// <returns></returns>
    public int RoundToPercistence(int value, int percistence)
    {
        // Rounds up to the next multiple unless the value already is one: 200 stays 200 and 247
        // becomes 250. A negative value keeps its sign in the C# remainder, so -10 becomes 25. A
        // percistence of 0 throws DivideByZeroException.
        int result = value;
        if (result % percistence != 0)
        {
            result -= result % percistence;
            result += percistence;
        }
        return result;
    }
}

/// <summary>
/// Fields containing level info for game rewarding and outher purposes
/// </summary>
[Serializable]
public class LevelInfo
{
    public LevelType type;
    public int firstPassReward;
    public int otherPassReward;
}
