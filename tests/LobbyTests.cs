/*
 * These tests drive the title and lobby scenes through their tap handlers and check what they show
 * and store: coins, the reward timer, cheats, gacha draws, dino management, battle select, the
 * shop and the option window. The helpers read the shared dino table, keyed by dino number, and
 * flatten each dino's unlock record into one list of flags. Draws and purchases can then be
 * checked as changes in the count of true flags. Every test starts with Play.Scene, then taps
 * handlers by name, giving each a time to run before its asserts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Spine.Unity;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class LobbyTests
{
    /// <summary>
    /// The key is the dino number, which need not be the list index plus one: the random-battle
    /// test pairs number 60 with index 20.
    /// </summary>
    static Dictionary<int, DinoData.Dino> Data
    {
        get { return GameData.singleton.DinoData.data; }
    }

    /// <summary>
    /// The flags come in a fixed order: the dino itself, its story, each skin, then every motion
    /// list in turn. Tests compare these lists or count their true entries.
    /// </summary>
    static List<bool> Flags(DinoData.Dino.Unlock _unlock)
    {
        List<bool> flags = new List<bool> { _unlock.dino, _unlock.story };
        flags.AddRange(_unlock.skin);
        foreach (DoubleList.BoolList motions in _unlock.motion)
        {
            flags.AddRange(motions);
        }
        return flags;
    }

    /// <summary>
    /// This is the count of true flags over all dinos, so a draw that unlocks one item raises it by
    /// exactly one.
    /// </summary>
    static int UnlockedFlags()
    {
        return Data.Values.Sum(d => Flags(d.unlock).Count(f => f));
    }

    /// <summary>
    /// The lobby's displayed dino is an instance under spinePosition, and its SpineController tells
    /// which motion is playing.
    /// </summary>
    static SpineController LobbySpine()
    {
        return Play.Find<Scene01>().spinePosition.GetComponentInChildren<SpineController>();
    }

    /// <summary>
    /// Inactive children are included, so the tests filter by activeSelf where paging hides cards.
    /// </summary>
    static List<DinoCard> Cards(Transform _content)
    {
        List<DinoCard> cards = new List<DinoCard>();
        foreach (Transform child in _content)
        {
            cards.Add(child.GetComponent<DinoCard>());
        }
        return cards;
    }

    [Fact]
    public void TitleShowsVersionAndTapLoadsLobby()
    {
        Play.Scene(GameConst.SCENE00);
        Assert.Equal("v 1.0.0", Host.Text("versionText"));
        Assert.Equal("Tap to start", Host.Text("startText"));
        Play.Tap("Buttons._Loading1 01");
        Assert.Equal(GameConst.SCENE01, SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void LobbyStartsWithLabelsTitleFadeDinoBgmTimerAndOpensWindowsOnlyAfterStart()
    {
        // The player index and skin are set between the title and lobby loads. The single Frame
        // then lets the queued lobby load happen.
        Play.Scene(GameConst.SCENE00);
        Play.System.playerIndex = 1;
        Data[2].currentSkin = 2;
        SceneManager.LoadScene(GameConst.SCENE01);
        EngineLoop.Frame();
        Scene01 scene01 = Play.Find<Scene01>();
        // A window button tapped at once does nothing, because windows open only after the
        // start-up that the 5-second run below finishes.
        Play.Tap("Scene01._SceneButtonClick 0", 0);
        Assert.False(scene01.gachaObject.activeSelf);

        // After a second, the labels are set, the title image still shows, and the player's dino
        // appears in skin 2 as an instance named "1(Clone)".
        EngineLoop.Run(1);
        Assert.Equal(new[] { "Dino Gacha", "Dino Battle", "Shop", "Dino Setting", "Receive" },
            new[] { "gacha", "dinoBattle", "shop", "dinoSetting", "rewardTimerText" }.Select(Host.Text));
        Assert.True(scene01.titleImage.gameObject.activeSelf);
        Assert.Equal("skin2", scene01.spinePosition.GetComponentInChildren<SkeletonGraphic>().Skeleton.Skin.Name);
        Assert.Equal("1(Clone)", scene01.spinePosition.GetChild(0).name);
        // Exactly one looping AudioSource must exist, and it must be playing the scene's bgm clip.
        AudioSource bgm = UnityEngine.Object.FindObjectsOfType<AudioSource>().Single(a => a.loop);
        Assert.True(bgm.isPlaying && bgm.clip == scene01.bgm);

        Play.Tap("Scene01._SpineClick", 0.1f);
        Assert.True(LobbySpine().CompareCurrentMotion(SpineController.motion.N_cry));

        // After five more seconds, the title image is gone. Buttons 0 to 3 then open gacha,
        // management, shop and battle select, and "back" closes each one.
        EngineLoop.Run(5);
        Assert.False(scene01.titleImage.gameObject.activeSelf);
        GameObject[] windows = { scene01.gachaObject, scene01.managementObject, scene01.shopObject, scene01.battleObject };
        for (int i = 0; i < windows.Length; i++)
        {
            Play.Tap("Scene01._SceneButtonClick " + i, 0.1f);
            Assert.True(windows[i].activeSelf);
            Play.Tap("back", 0.1f);
            Assert.False(windows[i].activeSelf);
        }
    }

    [Fact]
    public void CoinBannerShowsBalanceAndFollowsSetResource()
    {
        Play.Scene(GameConst.SCENE01);
        Assert.Equal("X 0", Host.Text("dinoCoinText"));
        // Setting DinoCoin alone leaves the banner at X 0. It is redrawn only when SetResource is
        // triggered.
        Play.System.DinoCoin = 42;
        Assert.Equal("X 0", Host.Text("dinoCoinText"));
        EventManager.TriggerEvent(EventManager.Events.SetResource);
        Assert.Equal("X 42", Host.Text("dinoCoinText"));
    }

    [Fact]
    public void CheatPanelGivesCoinsMovesRewardTimeUnlocksResetsAndTogglesSwitches()
    {
        Play.Scene(GameConst.SCENE01);
        Scene01 scene01 = Play.Find<Scene01>();
        Play.Tap("Scene01._Cheat_SetActive True", 0.1f);
        Assert.True(scene01.cheatObejct.activeSelf);

        // The coin cheat adds 100 to the starting 0.
        Play.Tap("Scene01._Cheat_DinoCoin", 0.1f);
        Assert.Equal("X 100", Host.Text("dinoCoinText"));

        DateTime taken = DateTime.Now;
        Play.System.RewardTime = taken;
        // RewardTime moves back about 29 minutes 50 seconds, so of the 30-minute wait about 10
        // seconds remain. After the 1.1-second run, the timer reads about 00:09, inside the 5 to
        // 11 second pattern.
        Play.Tap("Scene01._Cheat_RewardTime", 1.1f);
        Assert.InRange((taken - Play.System.RewardTime).TotalSeconds, 29 * 60 + 49, 29 * 60 + 51);
        Assert.Matches("^00:(0[5-9]|1[01])$", Host.Text("rewardTimerText"));

        Play.Tap("Scene01._Cheat_Unlock", 0.1f);
        // Each kind is a pair: kind[0] unlocked, kind[1] total, as the later sums show. After the
        // unlock cheat, every pair matches.
        Assert.All(Management.GetUnlockCount(), kind => Assert.Equal(kind[1], kind[0]));
        // After UnlockOne, exactly one item in all is locked, and it is dino 1's motion[0][1].
        Play.Tap("Scene01._Cheat_UnlockOne", 0.1f);
        Assert.False(Data[1].unlock.motion[0][1]);
        Assert.Equal(1, Management.GetUnlockCount().Sum(kind => kind[1] - kind[0]));

        // Reset brings coins to 0, RewardTime to MinValue and the unlocked total to 15, which is 3
        // + 3 + 0 + 9 as at the start of the unlock-count test.
        Play.Tap("Scene01._Cheat_Reset", 0.1f);
        Assert.Equal("X 0", Host.Text("dinoCoinText"));
        Assert.Equal(DateTime.MinValue, Play.System.RewardTime);
        Assert.Equal(15, Management.GetUnlockCount().Sum(kind => kind[0]));

        Text[] texts = { scene01.aiActionCheatButtonText, scene01.playerDamageCheatButtonText, scene01.enemyDamageCheatButtonText };
        DataManager.boolData[] flags = { DataManager.boolData.EnemyActionCheat, DataManager.boolData.PlayerDamageCheat, DataManager.boolData.EnemyDamageCheat };
        string[] handlers = { "_Cheat_AIActionView", "_Cheat_PlayerDamage", "_Cheat_EnemyDamage" };
        // Each switch starts off with grey text, and a tap turns it white and sets its flag. A
        // second tap on one switch turns only that one off.
        for (int i = 0; i < 3; i++)
        {
            Assert.Equal(Color.gray, texts[i].color);
            Play.Tap("Scene01." + handlers[i], 0.1f);
            Assert.Equal(Color.white, texts[i].color);
            Assert.True(DataManager.GetBool(flags[i]));
        }
        Play.Tap("Scene01._Cheat_PlayerDamage", 0.1f);
        Assert.Equal(Color.gray, texts[1].color);
        Assert.False(DataManager.GetBool(flags[1]));
        Assert.Equal(Color.white, texts[0].color);
    }

    [Fact]
    public void GachaDrawCostsThreeCoinsUnlocksOneItemAndRefusesWithoutCoinsOrItems()
    {
        Play.Scene(GameConst.SCENE01);
        // The fixed seed makes the draws the same on every run.
        UnityEngine.Random.InitState(3);
        // Four coins allow one 3-coin draw, which leaves 1, too few for a second.
        Play.System.DinoCoin = 4;
        Play.Tap("Scene01._SceneButtonClick 0", 0.5f);
        Gacha gacha = Play.Find<Gacha>();
        int unlocked = UnlockedFlags();

        Play.Tap("Gacha._GachaButton", 5);
        Assert.Equal(1, Play.System.DinoCoin);
        Assert.Equal("X 1", Host.Text("dinoCoinText"));
        Assert.Equal(unlocked + 1, UnlockedFlags());
        Assert.StartsWith("New Dino", Host.Text("newDinoText"));
        // Text rebuilds its quads through its enabled mesh effects, so the first vertex carries
        // the gradient's first colour.
        Assert.Equal((Color32)gacha.textGradient.m_color1, gacha.newDinoText.vertices[0].color);
        // The first line of the result text must be a dino name from the name table.
        string name = Host.Text("dinoGachaText").Split('\n')[0];
        Assert.Contains(name, Xml.DinoName.Values);

        SpineController spine = gacha.dinoPosition.GetComponentInChildren<SpineController>();
        Assert.True(spine.CompareCurrentMotion(SpineController.motion.N_stand));
        // Tapping the drawn dino moves it off the N_stand motion.
        Play.Tap("Gacha._GachaDinoClick", 0.1f);
        Assert.False(spine.CompareCurrentMotion(SpineController.motion.N_stand));

        // A second draw with only 1 coin opens the alert and unlocks nothing.
        Play.Tap("Gacha._GachaButton", 0.1f);
        Assert.True(gacha.alert.activeSelf);
        Assert.Equal("Not enough coins", Host.Text("alertText1"));
        Assert.Equal(unlocked + 1, UnlockedFlags());

        Play.Tap("Gacha._GachaCancelButton", 0.1f);
        Play.Tap("Scene01._Cheat_Unlock", 0.1f);
        Play.System.DinoCoin = 3;
        Play.Tap("Scene01._SceneButtonClick 0", 0.5f);
        // With everything unlocked, the gacha button is disabled even at 3 coins, and calling its
        // handler directly spends nothing.
        Assert.False(gacha.gachaButton.interactable);
        Play.Tap("Gacha._GachaButton", 0.5f);
        Assert.Equal(3, Play.System.DinoCoin);
    }

    [Fact]
    public void ManagementShowsCardsChoosesDinoEquipsAndBuysThroughBuyQuestion()
    {
        Play.Scene(GameConst.SCENE01);
        Play.Tap("Scene01._SceneButtonClick 1", 0.2f);
        Management management = Play.Find<Management>();
        List<DinoCard> cards = Cards(management.content);
        // There are 27 cards, one per dino, the 27 of the unlock counts. At the start, only dinos
        // 21 and 66 carry the new mark.
        Assert.Equal(27, cards.Count);
        DinoCard first = cards.Single(c => c.number == 1);
        Assert.False(first.lockImageObject.activeSelf);
        Assert.True(cards.Single(c => c.number == 4).lockImageObject.activeSelf);
        Assert.Equal(new[] { 21, 66 }, cards.Where(c => c.newTextObject.activeSelf).Select(c => c.number));
        Assert.Equal("5/31", first.sliderText.text);
        Assert.Equal(new Color32(70, 250, 70, 255), (Color32)first.selectImage.color);

        // DinoClick takes a list index: index 1 makes Chainchihydra the player's dino and swaps
        // the lobby's instance.
        Play.Tap("Management.DinoClick 1", 0.2f);
        Assert.Equal(1, Play.System.playerIndex);
        Assert.Equal("Chainchihydra", management.dinoNameText.text);
        Assert.Equal("1(Clone)", Play.Find<Scene01>().spinePosition.GetChild(0).name);

        // Skin 2 and motion 1 of skin 0 are unlocked by hand, so they are owned before being
        // equipped.
        Data[2].unlock.skin[2] = true;
        Data[2].unlock.motion[0][1] = true;
        // Equipping motion 1 sets currentAttack, and equipping skin 2 sets currentSkin and the
        // lobby skeleton's skin.
        Play.Tap("Management._MotionButton 1", 0.2f);
        Assert.Equal(1, Data[2].currentAttack);
        Play.Tap("Management._SkinButton 2", 0.2f);
        Assert.Equal(2, Data[2].currentSkin);
        Assert.Equal("skin2", LobbySpine().GetComponent<SkeletonGraphic>().Skeleton.Skin.Name);

        // With 25 coins, the dino at index 3 costs 20 and leaves 5, which is not enough for index
        // 4 below.
        Play.System.DinoCoin = 25;
        Play.Tap("Management.DinoClick 3", 0.2f);
        Assert.Equal("20", management.buyQuestion.priceNumberText.text);
        Play.Tap("BuyQuestion._OkButtonClick", 0.2f);
        Assert.Equal(5, Play.System.DinoCoin);
        Assert.True(Data[4].unlock.dino);
        Assert.False(management.buyQuestion.gameObject.activeSelf);
        // Buying closes the question and unlocks the same card object that was listed before.
        Assert.False(cards.Single(c => c.number == 4).lockImageObject.activeSelf);

        Play.Tap("Management.DinoClick 4", 0.2f);
        Play.Tap("BuyQuestion._OkButtonClick", 0.2f);
        Assert.True(management.buyQuestion.alert.activeSelf);
        Assert.Equal("Not enough coins", Host.Text("alertText1"));
        Assert.Equal(5, Play.System.DinoCoin);
        Assert.False(Data[5].unlock.dino);
    }

    [Fact]
    public void ShopShowsLocalizedPricesRefusesUnpaidPurchaseAndRewardsVideoOncePer30Minutes()
    {
        Play.Scene(GameConst.SCENE01);
        Play.Tap("Scene01._SceneButtonClick 2", 0.2f);
        // Prices show as an amount followed by the currency in a smaller size tag. After the
        // switch to Korean, the next open shows won instead.
        Assert.Equal("4.99 <size=18>USD</size>", Host.Text("ConsumableproductPriceText0"));
        Assert.Equal("Dino Coin X 220", Host.Text("ConsumableproductInfoText3"));
        Play.Tap("back", 0.1f);
        LanguageUtil.Language = SystemLanguage.Korean;
        Play.Tap("Scene01._SceneButtonClick 2", 0.2f);
        Assert.Equal("33,000 <size=18>₩</size>", Host.Text("ConsumableproductPriceText3"));
        // The language goes back to English before the purchase checks.
        LanguageUtil.Language = SystemLanguage.English;

        // An unpaid purchase shows the failure alert and leaves coins at 0.
        Play.Tap("Shop._Consumable1", 0.2f);
        Assert.Equal("Purchase failed.", Host.Text("alertText"));
        Assert.Equal(0, Play.System.DinoCoin);

        // The video reward gives 5 coins and starts the 30-minute wait, so after 1.2 seconds the
        // timer reads 29:5x. A second tap within the wait pays nothing.
        Play.Tap("Shop._ShowVideoRewardButton", 1.2f);
        Assert.Equal(5, Play.System.DinoCoin);
        Assert.Equal("X 5", Host.Text("dinoCoinText"));
        Assert.Matches("^29:5[0-9]$", Host.Text("rewardTimerText"));
        Play.Tap("Shop._ShowVideoRewardButton", 0.2f);
        Assert.Equal(5, Play.System.DinoCoin);
    }

    [Fact]
    public void BattleSelectPagesCardsRefusesLockedOrOwnDinoAndStartsBattles()
    {
        Play.Scene(GameConst.SCENE01);
        Play.Tap("Scene01._SceneButtonClick 3", 0.2f);
        BattleSelect select = Play.Find<BattleSelect>();
        List<DinoCard> cards = Cards(select.content);
        // Page 1 holds 16 cards and page 2 the other 11, 27 in all.
        Assert.Equal(16, cards.Count(c => c.gameObject.activeSelf));
        Play.Tap("click Page2", 0.1f);
        Assert.Equal(11, cards.Count(c => c.gameObject.activeSelf));
        Play.Tap("click Page1", 0.1f);

        // Neither pick becomes the enemy: index 3 is locked and index 0 is the player's own dino.
        // So enemyIndex stays 0, and the start leaves the lobby active.
        Play.Tap("BattleSelect.DinoClick 3", 0.1f);
        Play.Tap("BattleSelect.DinoClick 0", 0.1f);
        Assert.Equal(0, Play.System.enemyIndex);
        Play.Tap("BattleSelect._BattleStart", 2);
        Assert.Equal(GameConst.SCENE01, SceneManager.GetActiveScene().name);

        // Index 2, dino number 3, is accepted. Its card turns red, and the battle loads with 3 as
        // the enemy's number.
        Play.Tap("BattleSelect.DinoClick 2", 0.1f);
        Assert.Equal(2, Play.System.enemyIndex);
        Assert.Equal(new Color32(250, 130, 130, 255), (Color32)cards[2].selectImage.color);
        Play.Tap("BattleSelect._BattleStart", 2);
        Assert.Equal(GameConst.SCENE02, SceneManager.GetActiveScene().name);
        Assert.Equal(3, Play.Find<Scene02GameData>().numberList[1]);

        Play.Scene(GameConst.SCENE01);
        Play.Tap("Scene01._SceneButtonClick 3", 0.2f);
        // A random start also loads the battle, and it sets randomBattle.
        Play.Tap("BattleSelect._RandomBattleStart", 2);
        Assert.Equal(GameConst.SCENE02, SceneManager.GetActiveScene().name);
        Assert.True(BattleSelect.randomBattle);
    }

    [Fact]
    public void OptionWindowSwitchesLanguageOfEveryListeningText()
    {
        Play.Scene(GameConst.SCENE01);
        Play.Tap("Buttons._OptionActive True", 0.2f);
        Assert.Equal("Option", Host.Text("optionText"));
        Assert.Equal("English", Host.Text("languageText"));
        // The lobby's option window has no surrender object, unlike the one in battle.
        Assert.Null(GameObject.Find("surrenderObject"));

        // The language button toggles. The first tap turns every listening text, inside and
        // outside the window, to Korean, and the second turns them back.
        Play.Tap("Option._LanguageButton", 0.2f);
        Assert.Equal(new[] { "옵션", "한국어", "디노 뽑기", "디노 배틀", "로그인", "옵션" },
            new[] { "optionText", "languageText", "gacha", "dinoBattle", "sign", "optionButtonText" }.Select(Host.Text));
        Play.Tap("Option._LanguageButton", 0.2f);
        Assert.Equal("Dino Gacha", Host.Text("gacha"));
        Assert.Equal("Option", Host.Text("optionButtonText"));
        Assert.Equal("Sign in", Host.Text("sign"));

        // Close removes the window instance, and OptionActive False after True leaves none either.
        Play.Tap("Option._CloseButton", 0.1f);
        Assert.Null(GameObject.Find("Option(Clone)"));
        Play.Tap("Buttons._OptionActive True", 0.1f);
        Play.Tap("Buttons._OptionActive False", 0.1f);
        Assert.Null(GameObject.Find("Option(Clone)"));
    }

    [Fact]
    public void RewardTimerWaits30MinutesAndPullsAFutureRewardTimeToNow()
    {
        Play.Scene(GameConst.SCENE01);
        Scene01 scene01 = Play.Find<Scene01>();
        // At 29 minutes ago, one minute of the 30 is left: the timer reads 00:58 to 01:00, and the
        // button top is grey.
        Play.System.RewardTime = DateTime.Now.AddMinutes(-29);
        EngineLoop.Run(1.1f);
        Assert.False(scene01.CheckRewardTime());
        Assert.Matches("^(00:5[89]|01:00)$", Host.Text("rewardTimerText"));
        Assert.Equal(Color.gray, scene01.rewardButtotTopImage.color);

        // Just over 30 minutes ago, the reward is ready: the label reads Receive, and the top
        // turns white.
        Play.System.RewardTime = DateTime.Now.AddMinutes(-30).AddSeconds(-1);
        EngineLoop.Run(1.1f);
        Assert.True(scene01.CheckRewardTime());
        Assert.Equal("Receive", Host.Text("rewardTimerText"));
        Assert.Equal(Color.white, scene01.rewardButtotTopImage.color);

        // A RewardTime 45 minutes ahead is pulled back to now, which starts a full 30-minute wait.
        Play.System.RewardTime = DateTime.Now.AddMinutes(45);
        EngineLoop.Run(1.1f);
        Assert.InRange(Play.System.RewardTime, DateTime.Now.AddSeconds(-5), DateTime.Now);
        Assert.False(scene01.CheckRewardTime());
        Assert.Matches("^(29:5[0-9]|30:00)$", Host.Text("rewardTimerText"));
    }

    [Fact]
    public void GachaDrawsOnlyUnhiddenItemsAndSlot4OnlyOnSkin0WithAtk5()
    {
        Play.Scene(GameConst.SCENE01);
        Play.Tap("Scene01._Cheat_Unlock", 0.1f);
        // Left locked: dino 5 with its own items (hidden), slot 4 of skins 1-3 and of dino 61 (no Atk5).
        Data[5].unlock = new DinoData.Dino.Unlock();
        // Only two items are left drawable, dino 1's story and dino 3's slot 4 on skin 0, so the
        // two draws with 6 coins must take exactly these.
        Data[1].unlock.story = false;
        Data[3].unlock.motion[0][4] = false;
        // This keeps a copy of dino 5's flags, which must come out of both draws unchanged.
        List<bool> hidden = Flags(Data[5].unlock);
        UnityEngine.Random.InitState(11);
        Play.System.DinoCoin = 6;
        Play.Tap("Scene01._SceneButtonClick 0", 0.5f);
        Play.Tap("Gacha._GachaButton", 5);
        Play.Tap("Gacha._GachaButton", 5);

        Assert.Equal(0, Play.System.DinoCoin);
        Assert.True(Data[1].unlock.story && Data[3].unlock.motion[0][4]);
        Assert.Equal(hidden, Flags(Data[5].unlock));
        // Dino 61 has no Atk5, so its slot 4 stays locked, and slot 4 stays locked on every skin
        // after skin 0.
        Assert.False(Data[61].unlock.motion[0][4]);
        Assert.All(Data.Values, d => Assert.DoesNotContain(d.unlock.motion.Skip(1), m => m[4]));
    }

    [Fact]
    public void GachaDrawsALockedDinoWhenOnlyDinosAreLocked()
    {
        Play.Scene(GameConst.SCENE01);
        Play.Tap("Scene01._Cheat_Unlock", 0.1f);
        // With all else unlocked and dino 5 reset to a fresh record, the one draw must unlock dino
        // 5 itself.
        Data[5].unlock = new DinoData.Dino.Unlock();
        UnityEngine.Random.InitState(3);
        Play.System.DinoCoin = 3;
        Play.Tap("Scene01._SceneButtonClick 0", 0.5f);
        Play.Tap("Gacha._GachaButton", 5);

        Assert.Equal(0, Play.System.DinoCoin);
        Assert.True(Data[5].unlock.dino);
    }

    [Fact]
    public void UnlockCountSkipsLockedDinosItemsAndClassRankFollowsUnlocks()
    {
        Play.Scene(GameConst.SCENE01);
        // These are pairs of unlocked and total for four kinds: 3 of 27, 3 of 95, 0 of 27 and 9 of
        // 596. The rank text reads 6 of 20.
        Assert.Equal(new[] { 3, 27, 3, 95, 0, 27, 9, 596 }, Management.GetUnlockCount().SelectMany(k => k));
        Assert.Equal("NextLevel (6 / 20)", Host.Text("expText"));

        // The cheat alone leaves the rank text at 6 / 20.
        Play.Tap("Scene01._Cheat_UnlockOne", 0.1f);
        Assert.Equal("NextLevel (6 / 20)", Host.Text("expText"));
        Play.System.DinoCoin = 6;
        Play.Tap("Scene01._SceneButtonClick 1", 0.2f);
        // Buying the one locked motion through Management fills every kind, moves the rank to 122
        // / 150 and shows class sprite 5.
        Play.Tap("Management._MotionButton 1", 0.2f);
        Play.Tap("BuyQuestion._OkButtonClick", 0.2f);
        Assert.Equal(new[] { 27, 27, 95, 95, 27, 27, 596, 596 }, Management.GetUnlockCount().SelectMany(k => k));
        Assert.Equal("NextLevel (122 / 150)", Host.Text("expText"));
        GameServiceUI serviceUI = Play.Find<GameServiceUI>();
        Assert.Same(serviceUI.classSprites[5], serviceUI.classIcon.sprite);
    }

    [Fact]
    public void RandomBattleDrawsOnlyUnlockedEnemiesOtherThanThePlayersDino()
    {
        Play.Scene(GameConst.SCENE01);
        // The player is index 1, and dino 60 is unlocked with skin 2 on top of the start state.
        Play.System.playerIndex = 1;
        Data[60].unlock.dino = true;
        Data[60].unlock.skin[2] = true;
        Play.Tap("Scene01._SceneButtonClick 3", 0.2f);
        SortedSet<string> draws = new SortedSet<string>();
        // Only the first tap loads the battle; each tap draws again.
        for (int i = 0; i < 200; i++)
        {
            // Host.Tap runs no time between taps, so the draws pile up before the Run below.
            Host.Tap("BattleSelect._RandomBattleStart");
            draws.Add(BattleSelect.randomEnemyDinoNumber + "/" + BattleSelect.randomEnemyDinoIndex + "/" + BattleSelect.randomEnemySkin);
        }
        EngineLoop.Run(2);
        // Over the 200 draws, only unlocked dinos other than the player's appear: 1 and 3 in skin
        // 0, and 60 in skins 0 and 2. The strings are sorted by the SortedSet.
        Assert.Equal(new[] { "1/0/0", "3/2/0", "60/20/0", "60/20/2" }, draws);
        // The battle that loaded has the final draw's number as its enemy.
        Assert.Equal(BattleSelect.randomEnemyDinoNumber, Play.Find<Scene02GameData>().numberList[1]);
    }
}
