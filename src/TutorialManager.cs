using UnityEngine;

/// <summary>
/// Lives in the tutorial scene only; closing the menu with tutorialEndMenuID passes the tutorial.
/// </summary>
public class TutorialManager : MonoBehaviour
{
    public static TutorialManager instance;
    public int tutorialEndMenuID;

    void Awake()
    {
        instance = this;
    }

    public void OnCanvasMenuClosed(int menuID)
    {
        if (menuID == tutorialEndMenuID)
        {
            PlayerPrefs.SetInt("tutorialPassed", 1);
            PlayerPrefs.Save();
        }
    }
}
