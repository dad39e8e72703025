/*
 * Sets up and holds the shared state of a battle: each side's dino index, stats, spawned Dino
 * object and chosen action, all in two-element arrays with 0 for the player and 1 for the enemy.
 * Init runs once in Awake. It resolves each side's setting key, reads stats from saved dino data
 * or from BattleSelect's random-enemy values, spawns both dinos and refreshes both UI panels.
 * During play the other battle classes read actions through actionNum, settle rounds with
 * BattleResult and change health through SetHp.
 */
using System.Collections.Generic;
using UnityEngine;

public class Scene02GameData : MonoBehaviour {
    [Space(10)]
    public Scene02GameAI sceneAI;
    public Scene02GameUI sceneUI;
    public PublicData publicData;

    public int[] attackNum = new int[2];
    public int[] smashNum = new int[2];
    public int[] defenceNum = new int[2];
    public int[] skinNum = new int[2];

    /// <summary>
    /// indexList holds the dino indices used to pick prefabs and illustrations; numberList holds
    /// the matching keys into DinoSetting.setting and the saved data.
    /// </summary>
    [HideInInspector]
    public int[] indexList = new int[2];
    [HideInInspector]
    public int[] numberList = new int[2];
    [HideInInspector]
    public List<Dino> dinoList = new List<Dino>();
    [HideInInspector]
    public int[] actionNum = new int[2];

    private Dictionary<int, DinoSetting.Dino> setting;
    private Dictionary<int, DinoData.Dino> data;

    private void Awake () {
        Init();
    }

    private void Init () {

        setting = DinoSetting.setting;
        data = Singleton<GameData>.singleton.DinoData.data;

        sceneAI.SetDino();
        sceneAI.SetStat();
        indexList[0] = Singleton<GameData>.singleton.SystemData.playerIndex;
        indexList[1] = Singleton<GameData>.singleton.SystemData.enemyIndex;

        // Both sides are looked up on their own, so a shared index sets both numbers.
        foreach (KeyValuePair<int, DinoSetting.Dino> current in setting) {
            if (current.Value.index == indexList[0]) {
                numberList[0] = current.Key;
            }
            if (current.Value.index == indexList[1]) {
                numberList[1] = current.Key;
            }
        }
        // A random battle replaces the enemy's key and index after the lookup, so the enemy's
        // lookup result is discarded in that case.
        if (BattleSelect.randomBattle) {
            numberList[1] = BattleSelect.randomEnemyDinoNumber;
            indexList[1] = BattleSelect.randomEnemyDinoIndex;
        }

        attackNum[0] = data[numberList[0]].currentAttack;
        smashNum[0] = data[numberList[0]].currentSmash;
        defenceNum[0] = data[numberList[0]].currentDefence;
        skinNum[0] = data[numberList[0]].currentSkin;
        // In a random battle the enemy's stats come from BattleSelect instead of saved data; the
        // player's stats always come from saved data.
        if (BattleSelect.randomBattle) {
            attackNum[1] = BattleSelect.randomEnemyAttack;
            smashNum[1] = BattleSelect.randomEnemySmash;
            defenceNum[1] = BattleSelect.randomEnemyDefence;
            skinNum[1] = BattleSelect.randomEnemySkin;
        } else {
            attackNum[1] = data[numberList[1]].currentAttack;
            smashNum[1] = data[numberList[1]].currentSmash;
            defenceNum[1] = data[numberList[1]].currentDefence;
            skinNum[1] = data[numberList[1]].currentSkin;
        }

        GameObject s = Instantiate(
            publicData.spineSprite[indexList[0]],
            GameConst.PLAYER_VECTOR_START,
            Quaternion.identity);
        dinoList.Add(s.GetComponent<Dino>());
        s = Instantiate(
            publicData.spineSprite[indexList[1]],
            GameConst.ENEMY_VECTOR_START,
            Quaternion.identity);
        dinoList.Add(s.GetComponent<Dino>());

        // Both dinos start at 10 HP. If each hit removes GetDamage, a side falls after 4 normal
        // hits (10 → 7.5 → 5 → 2.5 → 0), while the cheat value of 100 ends the battle in one hit.
        dinoList[0].player = true;
        dinoList[1].player = false;
        dinoList[0].sceneData = this;
        dinoList[1].sceneData = this;
        dinoList[0].maxHp = 10;
        dinoList[1].maxHp = 10;
        dinoList[0].hp = 10;
        dinoList[1].hp = 10;
        dinoList[0].damage = DataManager.GetBool(DataManager.boolData.PlayerDamageCheat) ? 100 : 2.5f;
        dinoList[1].damage = DataManager.GetBool(DataManager.boolData.EnemyDamageCheat) ? 100 : 2.5f;
        // Runs after hp is set so both panels show the starting values.
        sceneUI.UpdateUI(true);
        sceneUI.UpdateUI(false);
    }

    //index 0 = 내가 이김, index 1 = 에너미가 이김 , index -1 = 비김
    public int BattleResult () {
        int result = -1;
        // A tie stays -1. Otherwise 0 beats 1, 1 beats 2 and 2 beats 0. For example, player 2
        // against enemy 0 gives 0 (player wins), and player 0 against enemy 2 gives 1.
        if (actionNum[0] != actionNum[1]) {
            if (actionNum[0] == 0) {
                if (actionNum[1] == 1) result = 0;
                if (actionNum[1] == 2) result = 1;
            } else if (actionNum[0] == 1) {
                if (actionNum[1] == 0) result = 1;
                if (actionNum[1] == 2) result = 0;
            } else if (actionNum[0] == 2) {
                if (actionNum[1] == 0) result = 0;
                if (actionNum[1] == 1) result = 1;
            }
        }
        return result;
    }

    public float GetTime (bool _player) {
        int player = _player ? 0 : 1;
        return dinoList[player].GetTime();

    }

    public void SetHp (bool _player, float _value) {
        int player = _player ? 0 : 1;
        // _value is added, so damage must be passed as a negative number. Reaching 0 or below
        // marks the dino as dead, and that side's UI is redrawn either way.
        dinoList[player].hp += _value;
        if (dinoList[player].hp <= 0) {
            dinoList[player].alive = false;
        }
        sceneUI.UpdateUI(_player);
    }

    public float GetHp (bool _player) {
        int player = _player ? 0 : 1;
        return dinoList[player].hp;
    }

    public float GetDamage (bool _player) {
        int player = _player ? 0 : 1;
        return dinoList[player].damage;
    }

}
