/*
 * Opens the outfit shop in a level scene and checks its skin list, coin and advert rolls, roll
 * notifications and closing back to the game. OpenShop starts the program on the given prefs,
 * loads the scene and fades the shop in. Each test then drives the shop with SceneTest commands
 * and reads texts, animator states, the RollGroup's roll state and saved prefs. The last test
 * calls RandomHelper.GetRandomSkin directly on a hand-made SkinSolver.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class OutfitShopTests : SceneTest
{
    /// <summary>Starts the program on the given PlayerPrefs and opens the shop in a level scene.</summary>
    static void OpenShop(string prefs, string scene = "TutorialLevel")
    {
        Start(prefs);
        Run("scene " + scene, "OutfitCanvas FadeAlpha true", "wait 1");
    }

    /// <summary>
    /// This property shares its name with its enum type, so RollState.unlocking below still reaches
    /// the enum member by C#'s rule for a member named like its type.
    /// </summary>
    static RollState RollState => Get<RollGroup>("RollGroup").rollState;

    [Fact]
    public void ShopOpensOnTheCurrentSkin()
    {
        OpenShop("money=1200");
        Assert.Equal("1200$", TextOf("MoneyText"));
        Assert.Equal("Stickman", TextOf("SkinName"));
        Assert.Equal(new Color(1, 0.8f, 0), Get<Image>("Star_0").color);
        Assert.Equal(new Color(0.3f, 0.3f, 0.3f), Get<Image>("Star_1").color);
        Assert.Equal("none", TextOf("DamageText"));
        Assert.Contains("\n      Head material stickman_Head", Run("show"));
    }

    [Fact]
    public void ListSkinWrapsAndSavesTheSkillsAndTexts()
    {
        // Unlocked skins here are 0, 2 and 3, so one step forward from 0 lands on 2, Knight; two
        // steps back go 2, 0, then wrap to 3, Robot.
        OpenShop("unlocked_skins_1=2 unlocked_skins_2=3");
        Run("OutfitCanvas ListSkin 1", "wait 1");
        Assert.Equal("Knight", TextOf("SkinName"));
        Assert.Equal(1.25f, PlayerPrefs.GetFloat("skinDamageMultiplier"));
        // The text is the multiplier's distance from 1 as a signed percent: 1.25 shows as + 25%.
        Assert.Equal("+ 25%", TextOf("DamageText"));
        Assert.Equal("- 10%", TextOf("JumpText"));
        Run("OutfitCanvas ListSkin -1", "OutfitCanvas ListSkin -1", "wait 1");
        Assert.Equal("Robot", TextOf("SkinName"));
        Assert.Equal(1.3f, PlayerPrefs.GetFloat("skinRotateForceMultiplier"));
    }

    [Fact]
    public void CoinRollUnlocksANewSkinThatStaysUnlocked()
    {
        OpenShop("money=600");
        // A luck of 1 draws only from locked skins, as the weighted-draw test shows, so this roll
        // has to unlock a new one.
        Run("set OutfitCanvas coinsAdditionalLuckPercent 1", "OutfitCanvas ShowRollBuy", "wait 1");
        Assert.True(Obj("UsualBuyGroup").activeInHierarchy);
        Run("OutfitCanvas BuyRoll", "wait 3");
        // A roll costs 500 here: 600 - 500 leaves 100.
        Assert.Equal(100, Economy.money);
        Assert.Equal("unlockNewItem", Get<Animator>("OutfitCanvas").state);
        Assert.Equal(RollState.unlocking, RollState);
        Assert.Contains("Sound drumm_roll", Run("OutfitCanvasCallback PlayDrummRoll"));
        Run("OutfitCanvasCallback NewItemAnimationCallback", "wait 1");
        int skin = PlayerPrefs.GetInt("unlocked_skins_1");
        Assert.InRange(skin, 1, 3);
        Assert.Equal(Get<OutfitCanvas>("OutfitCanvas").skins[skin].displayName, TextOf("SkinName"));
        Assert.Equal(RollState.standart, RollState);

        // Reloading the scene rebuilds the shop from PlayerPrefs, so the new skin must come back
        // from its saved slot after skin 0.
        Run("scene TutorialLevel", "OutfitCanvas FadeAlpha true");
        Assert.Equal(new[] { 0, skin }, Get<OutfitCanvas>("OutfitCanvas").unlockedSkins);
    }

    [Fact]
    public void RollOfAnUnlockedSkinFailsBackToTheStart()
    {
        // With skins 1 to 3 all unlocked, no roll can give a new skin.
        OpenShop("money=500 unlocked_skins_1=1 unlocked_skins_2=2 unlocked_skins_3=3");
        Run("OutfitCanvas ShowRollBuy", "wait 1");
        Assert.True(Obj("UnlockedAllBuyGroup").activeInHierarchy);
        Assert.False(Obj("UsualBuyGroup").activeSelf);
        Run("OutfitCanvas BuyRoll", "wait 3");
        Assert.Equal("unlockNewItemFailed", Get<Animator>("OutfitCanvas").state);
        Assert.Equal("start", Get<Animator>("RollGroup").state);
        Assert.Equal(RollState.standart, RollState);
    }

    [Fact]
    public void RollWithoutEnoughMoneyShowsTheError()
    {
        // This is one short of the 500 a roll costs, so nothing is charged.
        OpenShop("money=499");
        Run("OutfitCanvas BuyRoll", "wait 3");
        Assert.Equal("You don't have enough money!", TextOf("ErrorText"));
        Assert.True(Obj("ErrorWindow").activeSelf);
        Assert.Equal(499, Economy.money);
        Assert.Equal(RollState.standart, RollState);
    }

    [Fact]
    public void AdvertRollRollsOnlyAfterAWatchedVideo()
    {
        OpenShop("");
        Run("OutfitCanvas GetRollForAdvert", "wait 1");
        Assert.Equal("We were unable to show you advert. Try again please.", TextOf("ErrorText"));
        Assert.Equal(RollState.standart, RollState);
        // Only once the handler reports a watched video does the advert roll start.
        Run("set AdvertsHandler videoWatched true", "OutfitCanvas GetRollForAdvert", "wait 1");
        Assert.Equal(RollState.rolling, RollState);
    }

    [Theory]
    [InlineData("TutorialLevel", 1)]
    [InlineData("ParkourLevel_0", 0)]
    public void CloseDressesThePlayerAndPassesTheTutorial(string scene, int tutorialPassed)
    {
        OpenShop("unlocked_skins_1=2", scene);
        Run("OutfitCanvas ListSkin 1", "OutfitCanvas Close", "wait 1");
        // Only a close in TutorialLevel sets tutorialPassed; current_skin is 2 because listing
        // forward from 0 skipped locked skin 1.
        Assert.Equal(tutorialPassed, PlayerPrefs.GetInt("tutorialPassed"));
        Assert.Equal(2, PlayerPrefs.GetInt("current_skin"));
        Assert.Equal("knight_Body", Get<PlayerController>("Player").outfitManager.limbsHolder.children[1].gameObject.GetComponent<Renderer>().material.name);
        Assert.True(Obj("GameCanvas").activeSelf);
        Assert.False(Obj("OutfitCanvas").activeSelf);
    }

    [Theory]
    [InlineData("money=1700", "3")]
    [InlineData("money=1700 unlocked_skins_1=1", "2")]
    [InlineData("money=499", "0")]
    public void NotificationValueCountsAffordableRollsCappedByLockedSkins(string prefs, string value)
    {
        // This counts rolls affordable at 500 each, capped by the locked skins: 1700 buys 3 and 3
        // skins are locked; with skin 1 unlocked only 2 remain; 499 buys none.
        OpenShop(prefs);
        Assert.Equal(value, Run("OutfitCanvas GetNotificationValue").Trim());
    }

    [Fact]
    public void RandomSkinDrawsFromTheLuckyPoolByWeight()
    {
        RandomSkinInfo[] skins =
        {
            new RandomSkinInfo { id = 0, dropChance = 1, unlocked = true },
            new RandomSkinInfo { id = 1, dropChance = 0, unlocked = false },
            new RandomSkinInfo { id = 2, dropChance = 0.001f, unlocked = false },
        };
        // Full luck draws from the locked skins alone, and a skin of weight 0 is never drawn.
        Assert.Equal(2, RandomHelper.GetRandomSkin(new SkinSolver { skins = skins, additionalLuckPercent = 1 }));
        // Now the only locked skin has weight 0, so nothing can be drawn and -1 comes back, as it
        // does for an empty skin list.
        skins[2].unlocked = true;
        Assert.Equal(-1, RandomHelper.GetRandomSkin(new SkinSolver { skins = skins, additionalLuckPercent = 1 }));
        Assert.Equal(-1, RandomHelper.GetRandomSkin(new SkinSolver { skins = new RandomSkinInfo[0] }));
    }
}
