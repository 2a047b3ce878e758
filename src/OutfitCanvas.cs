/*
 * Runs the outfit shop: browsing unlocked skins on a preview stickman, buying a random roll with
 * coins or a rewarded advert, and saving the result. OnEnable loads the unlocked list from
 * PlayerPrefs and refreshes the view. A roll sets lastRollLaunchType and starts rollGroup;
 * SolveOutfitRollRandom then picks a skin, whose unlock is completed in NewItemAnimationCallback.
 * currentSkinID is a position in unlockedSkins, while the values in unlockedSkins are skin ids
 * used as indexes into skins and into the preview presets. Close saves, applies the chosen skin to
 * the player and fades back to the game canvas.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class OutfitCanvas : MonoBehaviour, INotificationValuable, ICloseEventHandler
{
    //_Animators
    public Animator previewStickmanAnimator;
    public Animator outfitCanvasAnimator;
    public OutfitManager previewStickmanOutfit;
    //Manager groups
    public RollGroup rollGroup;
    public PreviewGroup previewGroup;
    //Skin variables
    public int currentSkinID;
    /// <summary>
    /// Skin ids the player owns. After LoadData, entry 0 is always skin 0, and currentSkinID counts
    /// positions in this list.
    /// </summary>
    public List<int> unlockedSkins;
    public List<OutfitSkin> skins;
    /// <summary>
    /// Skin picked by the last roll, held until NewItemAnimationCallback adds it.
    /// </summary>
    private int lastUnlockedSkin;
    //MoneyText
    public Text moneyText;
    [Header("FadeSettings")]
    public GameObject rollBuyGroupRoot;
    public CanvasRenderer[] fadeExceptions;
    public GameObject unlockedAllBuyGroup;
    public GameObject usualBuyGroup;
    [Header("Prices")]
    public int oneRollPrice = 500;
    /// <summary>
    /// Set before each roll starts; SolveOutfitRollRandom reads it to choose the luck bonus and the
    /// purchase type.
    /// </summary>
    private RollLaunchType lastRollLaunchType;
    [Header("Roll settings")]
    [Tooltip("0% = usual luck | 100% = 100% luck without loosing!")]
    public float coinsAdditionalLuckPercent;
    [Tooltip("0% = usual luck | 100% = 100% luck without loosing!")]
    public float advertAdditionalLuckPercent = 0.3f;

    /// <summary>
    /// Rebuilt on each read as every shop id in skins minus the unlocked ids. List.Remove drops
    /// only the first match, so a duplicated shop id leaves a copy behind.
    /// </summary>
    public List<int> lockedSkins
    {
        get
        {
            List<int> result = new List<int>();
            for (int i = 0; i < skins.Count; i++)
            {
                result.Add(skins[i].outfitShopID);
            }
            for (int i = 0; i < unlockedSkins.Count; i++)
            {
                result.Remove(unlockedSkins[i]);
            }
            return result;
        }
    }

    /// <summary>
    /// Method for fading alpha of settings menu
    /// </summary>
    public void FadeAlpha(bool inOrOut)
    {
        UIFader.instance.Fade(new FadeSettings() { fadeGroupRoot = gameObject, startAlpha = inOrOut ? 0 : 1, endAlpha = inOrOut ? 1 : 0, fadeTime = inOrOut ? UIFader.standartFadeInTime : 0.15f, fadeExceptions = fadeExceptions, activateRoot = inOrOut });
    }

    /// <summary>
    /// Method for fading alpha of settings menu
    /// </summary>
    public void FadeAlphaBuyMenu(bool inOrOut)
    {
        UIFader.instance.Fade(new FadeSettings() { fadeGroupRoot = rollBuyGroupRoot, startAlpha = inOrOut ? 0 : 1, endAlpha = inOrOut ? 1 : 0, fadeTime = inOrOut ? UIFader.standartFadeInTime : 0.15f, fadeExceptions = fadeExceptions, activateRoot = inOrOut });
    }

    void Awake()
    {

    }

    void OnEnable()
    {
        //Load outfit data
        LoadData();
        // Must follow LoadData, because UpdateCanvas indexes unlockedSkins with the loaded
        // currentSkinID; a saved index at or beyond the list length throws
        // ArgumentOutOfRangeException.
        UpdateCanvas();
    }

    public void UpdateMoneyText()
    {
        moneyText.text = Economy.money + "$";
    }
    
    public void ShowRollBuy()
    {
        SoundManager.PlaySound(SoundManager.clickSoundPreset);
        // The buy menu opens only while rollGroup is in the standart state.
        if (rollGroup.rollState == RollState.standart)
        {
            //+Check if not all skins unlocked
            if (lockedSkins != null && lockedSkins.Count > 0)
            {
                // Sets the animator's roll_button_speed parameter to 0 while the menu is open;
                // CloseBuyMenu sets it back to 0.3.
                outfitCanvasAnimator.SetFloat("roll_button_speed", 0);
                FadeAlphaBuyMenu(true);
            }
            else
            {
                // When no skin is left to win, the usual buy group is swapped for the all-unlocked
                // group before the menu fades in.
                ChangeBuyMenuToUnlockedAllSkin();
                outfitCanvasAnimator.SetFloat("roll_button_speed", 0);
                FadeAlphaBuyMenu(true);
            }
        }
    }

    /// <summary>
    /// Called if every outfit is unlocked
    /// </summary>
    public void ChangeBuyMenuToUnlockedAllSkin()
    {
        unlockedAllBuyGroup.SetActive(true);
        usualBuyGroup.SetActive(false);
    }

    public void CloseEvent()
    {
        Close();
    }

    public void CloseBuyMenu()
    {
        SoundManager.PlaySound(SoundManager.clickSoundPreset);
        outfitCanvasAnimator.SetFloat("roll_button_speed", 0.3f);
        FadeAlphaBuyMenu(false);
    }

    public void BuyRoll()
    {
        // Money is checked and deducted here, before the roll starts. lastRollLaunchType is set to
        // coins before rollGroup starts, so the coin luck settings apply.
        if(Economy.money >= oneRollPrice)
        {
            SoundManager.PlaySound(SoundManager.clickSoundPreset);
            SoundManager.PlaySound(SoundManager.purchaseSoundPreset);
            Economy.money -= oneRollPrice;
            UpdateMoneyText();
            lastRollLaunchType = RollLaunchType.coins;
            rollGroup.StartRollingProcess();
            CloseBuyMenu();
        }
        else
        {
            DialogWindowsController.instance.CreateDefaultErrorWindow("You don't have enough money!");
        }
    }

    public void GetRollForAdvert()
    {
        StartCoroutine(command(delegate
        {
            // Runs after command's 0.05 s delay; GetRollForAdvertCallback receives the success
            // flag.
            AdvertsHandler.instance.ShowRewardedVideoCallback(GetRollForAdvertCallback, 2, "GetRollSpinRewarded");
        }, 0.05f));
    }

    public void GetRollForAdvertCallback(bool success)
    {
        // Waits 0.5 s of scaled time before acting on the result. On success it starts a roll
        // marked as advert without charging money; on failure it closes the buy menu and shows an
        // error.
        StartCoroutine(command(delegate
        {
            if (success)
            {
                SoundManager.PlaySound(SoundManager.clickSoundPreset);
                lastRollLaunchType = RollLaunchType.advert;
                rollGroup.StartRollingProcess();
                CloseBuyMenu();
            }
            else
            {
                CloseBuyMenu();
                DialogWindowsController.instance.CreateDefaultErrorWindow("We were unable to show you advert. Try again please.");
            }
        }, 0.5f));
    }

    public int GetNotificationValue()
    {
        LoadData();
        // Number of rolls the player can afford, capped by the count of skins still locked: 1750
        // money at 500 a roll gives 3, cut to 2 if only 2 skins are locked. Uses integer division,
        // so an oneRollPrice of 0 throws.
        int result = Economy.money / oneRollPrice;
        if(result > lockedSkins.Count)
        {
            result = lockedSkins.Count;
        }
        return result;
    }

    /// <summary>
    /// Method for loading outfit data
    /// </summary>
    void LoadData()
    { 
        //Set up unlocked outfits
        unlockedSkins = new List<int>(1){ 0 };
        // Reads unlocked_skins_1 onward until it finds a -1 value or has read skins.Count - 1
        // entries. SaveData writes -1 after the last entry, so stale later keys are not read.
        for(int i =  1; i < skins.Count; i++)
        {
            int skin = PlayerPrefs.GetInt("unlocked_skins_" + i, -1);
            if (skin != -1)
            {
                unlockedSkins.Add(skin);
            }
            else
            {
                break;
            }
        }
        //Set up last used outfit

        currentSkinID = PlayerPrefs.GetInt("current_skin_shop_id", 0);
    }

    public void UnlockNewItem()
    {
        outfitCanvasAnimator.Play("unlockNewItem");
    }

    public void UnlockNewItemFailed()
    {
        rollGroup.UnlockNewItemFailed();
        outfitCanvasAnimator.Play("unlockNewItemFailed");
    }

    public bool SkinIsUnlocked(int skinID)
	{
        for(int i = 0; i < unlockedSkins.Count; i++)
		{
            if (skinID == unlockedSkins[i])
            {
                return true;
            }
        }
        return false;
	}

    public void SolveOutfitRollRandom()
    {
        List<RandomSkinInfo> skinsInfo = new List<RandomSkinInfo>();
        for (int i = 0; i < skins.Count; i++)
        {
            // id is the position in skins, and unlocked compares that position against
            // unlockedSkins, so skin ids are expected to equal their index in skins.
            skinsInfo.Add(new RandomSkinInfo() { id = i, dropChance = skins[i].dropChance, unlocked = SkinIsUnlocked(i) });
        }
        // Coin rolls use coinsAdditionalLuckPercent with the usual purchase type; advert rolls use
        // advertAdditionalLuckPercent with promo.
        int result = RandomHelper.GetRandomSkin(new SkinSolver() { skins = skinsInfo.ToArray(), additionalLuckPercent = lastRollLaunchType == RollLaunchType.coins ? coinsAdditionalLuckPercent : advertAdditionalLuckPercent, purchaseType = lastRollLaunchType == RollLaunchType.coins ? RandomPurchaseType.usual : RandomPurchaseType.promo });
        //Check if skin exsists
        if (result == -1)
        {
            // A result of -1 from RandomHelper means no skin was chosen and counts as a failed
            // roll.
            UnlockNewItemFailed();
            return;
        }
        //Check if current skin is unlocked
        bool exists = false;
        for(int i = 0; i < unlockedSkins.Count; i ++)
		{
			if (result == unlockedSkins[i])
			{
                exists = true;
                break;
			}
		}
        // Drawing a skin already owned is also a failed roll; nothing is added and no money is
        // returned.
        if (exists)
        {
            UnlockNewItemFailed();
        }
        else
        {
            // The unlock is not recorded here; NewItemAnimationCallback adds and saves it later.
            lastUnlockedSkin = result;
            UnlockNewItem();
            rollGroup.UnlockNewItem();
        }
    }

    IEnumerator command(Action command, float delay)
    {
        yield return new WaitForSeconds(delay);
        // The delay uses WaitForSeconds, so it scales with Time.timeScale and stalls while that is
        // 0.
        command();
    }

    public void NewItemAnimationCallback()
    {
        // Order matters. SaveData here still stores the previous currentSkinID; afterwards
        // currentSkinID moves to the new last entry, which is saved by a later SaveData call such
        // as the one in Close.
        unlockedSkins.Add(lastUnlockedSkin);
        SaveData();
        LoadPreviewSkin(lastUnlockedSkin);
        previewGroup.ChangeSkinNameText(skins[lastUnlockedSkin].displayName);
        previewGroup.UpdateSkinInfo(skins[lastUnlockedSkin]);
        currentSkinID = unlockedSkins.Count - 1;
        rollGroup.ReturnRollItemsToStartPoint();
    }

    void SaveData()
    {
        //Save unlocked skins
        for (int i = 1; i < unlockedSkins.Count; i++)
        {
            // Entry 0 is always skin 0 and is never stored. Entries from 1 onward are written,
            // followed by a -1 end marker where LoadData stops.
            PlayerPrefs.SetInt("unlocked_skins_" + i, unlockedSkins[i]);
        }
        PlayerPrefs.SetInt("unlocked_skins_" + unlockedSkins.Count, -1);
        // current_skin holds the skin id itself, while current_skin_shop_id holds its position in
        // unlockedSkins.
        PlayerPrefs.SetInt("current_skin", unlockedSkins[currentSkinID]);
        //Save last used skin
        PlayerPrefs.SetInt("current_skin_shop_id", currentSkinID);
        PlayerPrefs.Save();
    }

    public void Close()
    {
        if (TutorialManager.instance)
        {
            TutorialManager.instance.OnCanvasMenuClosed(3);
        }			
        SoundManager.PlaySound(SoundManager.clickSoundPreset);
        //Save outfit data
        SaveData();
        //Load outfit
        PlayerController.instance.LoadStickmanAnimationSkinPreset(unlockedSkins[currentSkinID]);
        //Close menu
        GameCanvas.instance.FadeAlpha(true);
        FadeAlpha(false);
    }

    /// <summary>
    /// The skin id at currentSkinID drives the preview, name and stats, so skins must be ordered by
    /// id.
    /// </summary>
    void UpdateCanvas()
    {
        //Update money
        UpdateMoneyText();
        //Update outfit in preview stickman
        LoadPreviewSkin(unlockedSkins[currentSkinID]);
        //Set up name
        previewGroup.ChangeSkinNameText(skins[unlockedSkins[currentSkinID]].displayName);
        //Set up stars and other items
        previewGroup.UpdateSkinInfo(skins[unlockedSkins[currentSkinID]]);
        //Play preview stickman idle show outfit animations
        previewStickmanAnimator.Play("idle_outfit_show");
    }

    /// <summary>
    /// arrow buttons press response
    /// </summary>
    public void ListSkin(int direction)
    {
        // Wraps around the unlocked list: with 3 unlocked, +1 from 2 gives 0 and -1 from 0 gives
        // 2. A larger step past either end jumps to the opposite end rather than wrapping by
        // modulo.
        currentSkinID += direction;
        if (currentSkinID < 0)
        {
            currentSkinID = unlockedSkins.Count - 1;
        }
        else 
        if(currentSkinID >= unlockedSkins.Count)
        {
            currentSkinID = 0;
        }
        //Appliing skin vars
        ApplySkinSkills(skins[unlockedSkins[currentSkinID]]);
        SoundManager.PlaySound(SoundManager.clickSoundPreset);
        UpdateCanvas();
    }
    /// <summary>
    /// Method for applying information about current skins abilities
    /// </summary>
    /// <param name="currentSkin"></param>
    public void ApplySkinSkills(OutfitSkin currentSkin)
    {
        // Called from ListSkin, so the multipliers are stored on every browse step, not only on
        // Close.
        PlayerPrefs.SetFloat("skinDamageMultiplier", currentSkin.skinSkills.damageMultiplier);
        PlayerPrefs.SetFloat("skinJumpForceMultiplier", currentSkin.skinSkills.jumpForceMultiplier);
        PlayerPrefs.SetFloat("skinRotateForceMultiplier", currentSkin.skinSkills.rotateForceMultiplier);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Load the skin into preview stickman
    /// </summary>
    /// <param name="outfitManagerSkinID"></param>
    public void LoadPreviewSkin(int outfitManagerSkinID)
    {
        // The skin id indexes outfitPresets directly.
        previewStickmanOutfit.LoadPreset(previewStickmanOutfit.limbsHolder, previewStickmanOutfit.outfitPresets[outfitManagerSkinID]);
    }


    public enum RollLaunchType
    {
        coins, advert
    }
}
