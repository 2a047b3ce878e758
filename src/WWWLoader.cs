using System;
using System.Collections;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Loads the next update's release info: the version on the first line, the release date
/// (ISO 8601) on the second.
/// </summary>
public class WWWLoader : MonoBehaviour
{
    public string releaseInfoURL;
    public MainMenuCanvas mainMenuCanvas;

    public void LoadReleaseDate()
    {
        StartCoroutine(loadReleaseDate());
    }

    IEnumerator loadReleaseDate()
    {
        WWW www = new WWW(releaseInfoURL);
        yield return www;
        string[] lines = string.IsNullOrEmpty(www.error) ? www.text.Split('\n') : new string[0];
        DateTime releaseDate;
        if (lines.Length >= 2 && DateTime.TryParse(lines[1].Trim(), CultureInfo.InvariantCulture, DateTimeStyles.None, out releaseDate))
        {
            mainMenuCanvas.SetVersion(lines[0].Trim());
            mainMenuCanvas.StartUpdateWait(releaseDate);
        }
        else
        {
            mainMenuCanvas.FailedToLoadReleaseDate();
        }
    }
}
