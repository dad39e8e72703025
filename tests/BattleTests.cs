/*
 * These tests drive the battle scene through its tap handlers and check what it shows and stores.
 * Battle restarts from the title scene, sets the enemy index and any cheat flags, then loads and
 * runs the battle up to its first round. Turn plays one round with the enemy's move overwritten,
 * so each outcome is fixed. The tests cover the round flow and hp bars, the result window with its
 * revive and doubled coins, surrender, the nine-pair outcome table and weighted random draws.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class BattleTests
{
    /// <summary>
    /// A fresh start as Play.Scene makes it, then Scene02 against dino index 1 with the given cheats, up to the
    /// first round.
    /// </summary>
    static Scene02GameData Battle(params DataManager.boolData[] _cheats)
    {
        // The enemy index and cheats are set between the two scene loads, so they are in place
        // before Scene02 is built.
        Play.Scene(GameConst.SCENE00);
        Play.System.enemyIndex = 1;
        foreach (DataManager.boolData cheat in _cheats)
        {
            DataManager.SetBool(cheat, true);
        }
        // LoadScene only queues the load until the end of a frame, so Scene02 exists only after
        // the Run below.
        SceneManager.LoadScene(GameConst.SCENE02);
        EngineLoop.Run(2.5f);
        // Looked up after the load, because the object comes with the new scene.
        return Play.Find<Scene02GameData>();
    }

    /// <summary>
    /// The player's pick, the enemy's move forced over the AI's draw, then the turn.
    /// </summary>
    static void Turn(Scene02GameData _data, string _pick, int _enemyMove, float _seconds)
    {
        // The handler name is GameInfo._ plus the pick, so "AttackButton" taps
        // GameInfo._AttackButton.
        Play.Tap("GameInfo._" + _pick, 0);
        // This is set after the pick and before the action button, so the enemy's move is fixed: 0
        // attack, 1 smash, 2 defence, the order of the table test.
        _data.actionNum[1] = _enemyMove;
        Play.Tap("GameInfo._ActionButton", _seconds);
    }

    static bool Plays(Dino _dino, SpineController.motion _motion)
    {
        return _dino.GetComponent<SpineController>().CompareCurrentMotion(_motion);
    }

    [Fact]
    public void BattleRunsRoundsWithPredictionPicksHitsHpBarsGuideAndCheats()
    {
        Scene02GameData data = Battle();
        GameInfo info = Play.Find<GameInfo>();
        // The player stands on the right near x 4.2 and the enemy mirrored on the left, with 0.3
        // of slack either way.
        Assert.InRange(data.dinoList[0].transform.position.x, 3.9f, 4.5f);
        Assert.InRange(data.dinoList[1].transform.position.x, -4.5f, -3.9f);
        Assert.Contains(Host.Text("aiActionText"), new[] { "Attack", "Smash", "Defence" });
        Assert.Matches("^[0-9]{1,3}%$", Host.Text("aiPercentText"));
        Assert.Equal(new[] { "Fryrigrail", "Chainchihydra" }, new[] { data.sceneUI.playerInfoContainer, data.sceneUI.enemyInfoContainer }.Select(c => c.nameText.text));

        GameGuide guide = Play.Find<GameGuide>();
        Assert.True(guide.tween.IsObjectOpened());
        Play.Tap("GameGuide._GuideButton", 0.1f);
        Assert.False(guide.tween.IsObjectOpened());
        Assert.True(DataManager.GetBool(DataManager.boolData.GameGuide));

        // With no pick made, the action button leaves the buttons usable, their colours those of
        // the icons and the player's hp at 10.
        Play.Tap("GameInfo._ActionButton", 0.5f);
        Assert.True(info.buttons[0].interactable);
        Assert.Equal(info.gameIcon.iconColor, info.buttonImages1.Select(i => i.color));
        Assert.Equal(10, data.GetHp(false));

        // Attack against smash: table[0,1] is 0, a player win, so the enemy is hit and the buttons
        // stay locked during the turn.
        Turn(data, "AttackButton", 1, 0.1f);
        Assert.False(info.buttons[0].interactable);
        EngineLoop.Run(1.5f);
        Assert.True(Plays(data.dinoList[1], SpineController.motion.BF_hit));
        EngineLoop.Run(1.6f);
        InfoContainer enemy = data.sceneUI.enemyInfoContainer;
        // One attack leaves the enemy at 7.5 of 10, compared to three decimals. That bar turns
        // yellow, while the player's untouched bar stays blue.
        Assert.Equal(7.5f, enemy.hpBar.value, 3);
        Assert.Equal(Color.yellow, enemy.hpBarImage.color);
        Assert.Equal(Color.blue, data.sceneUI.playerInfoContainer.hpBarImage.color);
        Assert.True(info.buttons[0].interactable);
        // A bar a tenth off the hp settles on it.
        data.dinoList[1].hp = 1.5f;
        // The bar is first given a second to reach 1.5, and then the 0.1 step is checked.
        enemy.SetHp(false);
        EngineLoop.Run(1);
        data.dinoList[1].hp = 1.4f;
        enemy.SetHp(false);
        EngineLoop.Run(0.5f);
        Assert.Equal(1.4f, enemy.hpBar.value, 3);

        // A second battle with all three cheats: the enemy's move shows as A, S or D, picked by
        // its action number, and each side deals 100 damage.
        data = Battle(DataManager.boolData.EnemyActionCheat, DataManager.boolData.PlayerDamageCheat, DataManager.boolData.EnemyDamageCheat);
        Assert.Equal("ASD".Substring(data.actionNum[1], 1), Host.Text("cheatText"));
        Assert.Equal(new[] { 100f, 100f }, new[] { data.GetDamage(true), data.GetDamage(false) });
        // Smash against defence: table[1,2] is 0. The 100 damage defeats the enemy in one hit, and
        // its bar turns red.
        Turn(data, "PowerAttackButton", 2, 4.6f);
        Assert.True(Plays(data.dinoList[1], SpineController.motion.BF_defeat));
        Assert.Equal(Color.red, data.sceneUI.enemyInfoContainer.hpBarImage.color);

        // The same dino on both sides: each side looks up its own number.
        Play.Scene(GameConst.SCENE02);
        data = Play.Find<Scene02GameData>();
        Assert.Equal(data.numberList[0], data.numberList[1]);
    }

    [Fact]
    public void ResultRevivesByAdAfterDefeatAndPaysDoubledVictoryCoinsWhenClosed()
    {
        // Both damage cheats are on, so a single hit ends the battle for whichever side loses.
        Scene02GameData data = Battle(DataManager.boolData.PlayerDamageCheat, DataManager.boolData.EnemyDamageCheat);
        ResultWindow result = Play.Find<Scene02>().resultWindow;
        // Attack against defence: table[0,2] is 1, so the player loses, the result window opens
        // and the game pauses with timeScale 0.
        Turn(data, "AttackButton", 2, 4.6f);
        Assert.True(result.gameObject.activeSelf);
        Assert.Equal("Defeat", Host.Text("resultText"));
        Assert.Equal(0, Time.timeScale);
        Assert.True(result.defeatActive[0].activeSelf);

        // The ad revives the player at full hp 10, closes the window and unlocks the buttons.
        Play.Tap("ResultWindow._AdButton", 2);
        Assert.False(result.gameObject.activeSelf);
        Assert.Equal(10, data.GetHp(true));
        Assert.True(Play.Find<GameInfo>().buttons[0].interactable);

        // Defence against attack: table[2,0] is 0, a player win.
        Turn(data, "DefenseButton", 0, 4.6f);
        Assert.Equal("Victory!", Host.Text("resultText"));
        // The label reads " X n", so Substring(3) drops the first three characters: " X 2" gives
        // 2.
        int coins = int.Parse(Host.Text("rewardText").Substring(3));
        Assert.InRange(coins, 1, 3);
        // After a win, the ad doubles the shown reward and disables its button, but it pays
        // nothing yet: DinoCoin stays 0.
        Play.Tap("ResultWindow._AdButton", 0.1f);
        Assert.Equal(" X " + coins * 2, Host.Text("rewardText"));
        Assert.False(result.victoriyRewardButton.interactable);
        Assert.Equal(0, Play.System.DinoCoin);

        // OK pays the doubled coins, returns to the lobby and sets timeScale back to 1.
        Play.Tap("ResultWindow._OkButton", 2);
        Assert.Equal(GameConst.SCENE01, SceneManager.GetActiveScene().name);
        Assert.Equal(coins * 2, Play.System.DinoCoin);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void SurrenderPausesForConfirmationCancelResumesAndOkEndsInDefeatWithoutRevive()
    {
        Battle();
        GameObject surrender = Play.Find<Scene02>().surrenderObject;
        // The text after the space is the argument passed: True opens the option window.
        Play.Tap("Buttons._OptionActive True", 0.2f);
        // In battle, the option window has a surrender object, unlike in the lobby.
        Assert.NotNull(GameObject.Find("surrenderObject"));
        // Surrender closes the option window, asks for confirmation and pauses the game.
        Play.Tap("Option._SurrenderButton", 0.2f);
        Assert.True(surrender.activeSelf);
        Assert.Null(GameObject.Find("Option(Clone)"));
        Assert.Equal("Give up this battle?", Host.Text("surrenderText"));
        Assert.Equal(0, Time.timeScale);

        Play.Tap("Scene02._SurrenderCancelButtonClick", 0.2f);
        Assert.False(surrender.activeSelf);
        Assert.Equal(1, Time.timeScale);

        Play.Tap("Buttons._OptionActive True", 0.2f);
        Play.Tap("Option._SurrenderButton", 0.2f);
        // Confirming ends in defeat with isGiveUp set, and defeatActive[0] stays hidden, unlike
        // after the lost round in the result test.
        Play.Tap("Scene02._SurrenderOkButton", 0.2f);
        ResultWindow result = Play.Find<ResultWindow>();
        Assert.Equal("Defeat", Host.Text("resultText"));
        Assert.False(result.defeatActive[0].activeSelf);
        Assert.True(ResultWindow.isGiveUp);
    }

    [Fact]
    public void BattleResultFollowsTheTableForAllNinePairs()
    {
        Scene02GameData data = Battle();
        // Rows: the player's attack, smash, defence; columns: the enemy's. 0 the player wins, 1 the enemy, -1 a draw.
        int[,] table = { { -1, 0, 1 }, { 1, -1, 0 }, { 0, 1, -1 } };
        // Both actions are set directly and BattleResult is called with no turn played. For
        // example, smash (1) against defence (2) gives table[1,2] = 0.
        for (int player = 0; player < 3; player++)
        {
            for (int enemy = 0; enemy < 3; enemy++)
            {
                data.actionNum[0] = player;
                data.actionNum[1] = enemy;
                Assert.Equal(table[player, enemy], data.BattleResult());
            }
        }
    }

    [Fact]
    public void GetRandomIntDrawsByWeightAndNeverAZeroWeight()
    {
        // The fixed seed makes the 4000 draws repeat from run to run, so the ranges below hold.
        Random.InitState(5);
        int[] hits = new int[4];
        for (int i = 0; i < 4000; i++)
        {
            // The weights sum to 40, so in 4000 draws index 2 should come up about 2000 times,
            // indexes 0 and 3 about 1000 each, and index 1 not at all.
            hits[GameMath.GetRandomInt(new float[] { 10, 0, 20, 10 })]++;
            // Only the last weight is above zero, so each draw must be index 2, even though the
            // weight is below 1.
            Assert.Equal(2, GameMath.GetRandomInt(new float[] { 0, 0, 0.5f }));
        }
        Assert.Equal(0, hits[1]);
        // These ranges allow 200 and 150 of slack around the expected 2000 and 1000. Index 3 is
        // not checked.
        Assert.InRange(hits[2], 1800, 2200);
        Assert.InRange(hits[0], 850, 1150);
    }
}
