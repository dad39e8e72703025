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
        get { return 117440511;
        }

        set
        {
            dinoCoin = AES.encryptAES256(value.ToString());
        }
    }

    /// <summary>
    /// An empty field is first filled with encrypted DateTime.MinValue, so the getter writes state
    /// and a save that was never rewarded reads as MinValue.
    /// </summary>
    public DateTime RewardTime //보상받은 시간
    {
        get
        {
            if (rewardTime == string.Empty)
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
