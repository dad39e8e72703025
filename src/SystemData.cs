using System;
using UnityEngine;

[System.Serializable]
public sealed class SystemData
{
    public int playerIndex;
    public int enemyIndex;

    [SerializeField]
    string dinoCoin;

    [SerializeField]
    string rewardTime;

    public void Reset()
    {
        dinoCoin = string.Empty;
        rewardTime = string.Empty;

        playerIndex = 0;
        enemyIndex = 0;
    }

    public int DinoCoin
    {
        get { return string.IsNullOrEmpty(dinoCoin) ? 0 : Convert.ToInt32(AES.decryptAES256(dinoCoin));
        }

        set
        {
            dinoCoin = AES.encryptAES256(value.ToString());
        }
    }

    /// <summary>
    /// An empty or null field is first filled with encrypted DateTime.MinValue, so the getter writes state
    /// and a save that was never rewarded reads as MinValue.
    /// </summary>
    public DateTime RewardTime //보상받은 시간
    {
        get
        {
            if (string.IsNullOrEmpty(rewardTime))
            {
                rewardTime = AES.encryptAES256(DateTime.MinValue.ToString());
            }
            return Convert.ToDateTime(AES.decryptAES256(rewardTime));
        }
        set
        {
            // Written in the current culture's date format, which Convert.ToDateTime parses back.
            rewardTime = AES.encryptAES256(value.ToString());
        }
    }
}
