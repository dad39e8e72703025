/*
 * Static formulas for resource caps and level-based costs, plus a weighted random index pick.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameMath : MonoBehaviour
{
    public static int GetCoinLimit()
    {
        return 100000;
    }

    public static int GetIronLimit()
    {
        return 100000;
    }

    public static int GetUpgradeCardCost( int _level)
    {
        return _level * 3;
    }

    public static int GetLevelUpCost(int _level)
    {
        return _level * 1000;
    }

    public static int GetStatChageCost(int _level)
    {
        // Level 1 costs 0; level 5 costs 1200.
        return ((_level - 1) * 300);
    }

    public static int GetUpgradeIronCost(int _level)
    {
        return _level;
    }

    /// <summary>
    ///  values의 개수만큼 index를 뽑는 함수. 
    ///  매개변수(백분율 값 배열)
    /// </summary>
    public static int GetRandomInt(float[] _value)
    {
        // Weights need not sum to 100: with {50, 30, 20} and Random.value 0.65, randomValue is 65,
        // fails 65 < 50, drops to 15, and 15 < 30 returns 1.
        float sum = 0;
        for (int i = 0; i < _value.Length; i++)
        {
            sum += _value[i];
        }

        float randomValue = Random.value * sum;

        for (int i = 0; i < _value.Length; i++)
        {
            if (randomValue < _value[i])
            {
                return i;
            }
            else
            {
                randomValue -= _value[i];
            }
        }
        // Reached when Random.value is exactly 1 or all weights are zero; an empty array gives -1.
        return _value.Length - 1;
    }
}
