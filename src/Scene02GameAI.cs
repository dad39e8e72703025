/*
 * Holds the enemy's stats and picks its action each round. It draws three random weights, turns
 * them into whole percentages and lets GameMath.GetRandomInt choose an index, which is written to
 * Scene02GameData.actionNum[1].
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Scene02GameAI : MonoBehaviour {

    public Scene02GameData sceneData;

    [HideInInspector]
    public int index;

    public List<float> aiPercent;
    [HideInInspector]
    public int damage = 6;

    [HideInInspector]
    public int hp;

    public void SetAIActionPercent () {

        aiPercent = new List<float> { 0, 0, 0 };
        int total = 0;

        for (int i = 0; i < aiPercent.Count; i++) {
            int value = UnityEngine.Random.Range(0, 100);
            aiPercent[i] = value;
            total += value;
        }
        for (int i = 0; i < aiPercent.Count; i++) {
            // Each weight becomes its floored share of the total. For example, 10, 20 and 30
            // (total 60) give 16, 33 and 50, so the shares can sum to less than 100.
            aiPercent[i] = Mathf.FloorToInt((aiPercent[i] / total) * 100f);
        }

        int result = GameMath.GetRandomInt(aiPercent.ToArray());
        sceneData.actionNum[1] = result;
    }

    public int CurrentDinoDamage () {
        return damage;
    }

    public void SetDino () {
        index = Singleton<GameData>.singleton.SystemData.enemyIndex;
    }

    public void SetStat () {
        damage = 10;
        hp = 100;
    }
}
