/*
 * Shows one level's lock state on a menu button and forwards clicks to the menu for its mode.
 * Setting progress switches the lock icon, number text and completed group, and the menu's
 * LevelClick decides whether the level opens.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelButton : MonoBehaviour {


    public LevelType type;
    private LevelButtonProgress _progress;
    public ParkourModeMenu parkourModeMenu;
    public KillerModeMenu killerModeMenu;
    public int id;
    [Header("Graphics")]
    public Image lockImage;
    public Text levelNumberText;
    public GameObject levelCompletedGroup;
    /// <summary>
    /// Assigning the value already held skips the switch, so the graphics change only when the
    /// state changes; a value outside the three cases is stored without touching the graphics.
    /// </summary>
    public LevelButtonProgress progress
    {
        get
        {
            return _progress;
        }
        set
        {
            if (_progress != value)
            {
                _progress = value;
                switch(_progress)
                {
                    case LevelButtonProgress.locked:
                        SetLocked();
                        break;
                    case LevelButtonProgress.unlocked:
                        SetUnlocked();
                        break;
                    case LevelButtonProgress.completed:
                        SetCompleted();
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Passes this button's id to the menu that matches type; any other type does nothing, and the
    /// menu field for that type must be set.
    /// </summary>
    public void Click()
    {
        if(type == LevelType.parkour)
        {
             parkourModeMenu.LevelClick(id);  
        }
        else
        if (type == LevelType.killer)
        {
            killerModeMenu.LevelClick(id);
        }
    }


    public void SetLocked()
    {
        lockImage.gameObject.SetActive(true);
        levelNumberText.gameObject.SetActive(false);
        levelCompletedGroup.SetActive(false);
    }

    public void SetCompleted()
    {
        lockImage.gameObject.SetActive(false);
        levelNumberText.gameObject.SetActive(true);
        levelCompletedGroup.SetActive(true);
    }

    public void SetUnlocked()
    {
        lockImage.gameObject.SetActive(false);
        levelNumberText.gameObject.SetActive(true);
        levelCompletedGroup.SetActive(false);
    }


}
