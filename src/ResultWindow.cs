/*
 * Shows the end-of-battle window: it plays the win or loss sound and sets the title, the
 * illustration and the coin reward, then opens the matching set of extra objects. Game time is
 * frozen while the window is enabled. When the window closes after a win, the reward in
 * dinoCoinValue is added to the player's coins. The ad button either doubles a win's reward or,
 * after a loss, closes the window and asks Scene02GameAction to revive the player.
 */
using UnityEngine;
using UnityEngine.UI;

public class ResultWindow : MonoBehaviour {

    /// <summary>
    /// When set, a defeat opens the window without the defeat objects, so the revive offer is not
    /// shown.
    /// </summary>
    public static bool isGiveUp = false;

    [Space(10)]
    public Scene02GameData sceneData;
    public Scene02GameAction sceneAction;
    public PublicData publicData;
    [Space(10)]
    public Text resultText;
    public Text rewardText;
    [Space(10)]
    public Text rewardDoubleText;
    public Text rewardAgainText;
    [Space(10)]
    public GameObject[] victoriyActive;
    public GameObject[] defeatActive;
    [Space(10)]
    public Image victoriyRewardButtonInnerImage;
    public Image defeatRewardButtonInnerImage;
    public Button victoriyRewardButton;
    public Button defeatRewardButton;
    [Space(10)]
    public Image ilustImage;
    [Header("Sound")]
    public AudioClip audioClipViectory;
    public AudioClip audioClipDefeat;

    /// <summary>
    /// Holds the coin reward for a win, 1 to 3; it is doubled at most once, because the reward
    /// button is disabled after use.
    /// </summary>
    private int dinoCoinValue;
    private bool gameResult;

    private void OnEnable () {
        // A time scale of 0 stops scaled time while the window is up; OnDisable sets it back to 1.
        Time.timeScale = 0f;
        SetUIText();
    }

    private void OnDisable () {
        Time.timeScale = 1f;
        // Coins are credited only on a win and only on closing, so a doubling made before closing
        // is included; a loss adds nothing.
        if (gameResult && Singleton<GameData>.singleton != null) {
            Singleton<GameData>.singleton.SystemData.DinoCoin += dinoCoinValue;
        }
    }

    public void _OkButton () {
        LoadingScene.Execute("Scene01", 2);
    }

    public void _AdButton () {
        // On a device the reward waits for the ad callback; elsewhere it is granted at once.
        if (Util.IsDevice()) {
            Singleton<AdManager>.singleton.ShowReward((bool reward) => {
                if (reward) {
                    RewardClick(gameResult);
                } else {
                    print("reward_Error");
                    if (gameResult) {
                        Alert.instance.Execute(Xml.GetXmlString(Xml.ResourceElement.RewardFail2), false, 32);
                    } else {
                        Alert.instance.Execute(Xml.GetXmlString(Xml.ResourceElement.RewardFail3), false, 32);
                    }
                }
            });
        } else {
            RewardClick(gameResult);
        }
    }

    private void RewardClick (bool _gameResult) {
        Image image = _gameResult ? victoriyRewardButtonInnerImage : defeatRewardButtonInnerImage;
        Button button = _gameResult ? victoriyRewardButton : defeatRewardButton;
        // Disables the used button and fades it to half alpha so the reward cannot be claimed
        // twice.
        button.interactable = false;
        image.color = new Color(image.color.r, image.color.g, image.color.b, 0.5f);
        if (_gameResult) {
            // For example, a roll of 3 becomes 6, and the reward text is redrawn to show it.
            dinoCoinValue *= 2;
            SetRewardText();
        } else {
            // Disabling the window runs OnDisable, which restores the time scale before the
            // revive; no coins are added because gameResult is false.
            gameObject.SetActive(false);
            foreach (GameObject obj in defeatActive) {
                obj.SetActive(false);
            }
            sceneAction.PlayerReviveAction();
        }
    }

    public void _ViewGameResultWindow (bool _gameResult) {
        gameResult = _gameResult;
        // Index 0 on a win and 1 on a loss, so the illustration shows the winning side's dino.
        int player = gameResult ? 0 : 1;
        int playerIndex = sceneData.indexList[player];
        
        if (gameResult) {
            Singleton<SoundManager>.singleton.SEPlay(audioClipViectory);
            // Int Random.Range excludes its upper bound, so the roll is 1, 2 or 3.
            dinoCoinValue = UnityEngine.Random.Range(1, 4);
            resultText.text = Xml.GetXmlString(Xml.BattleElement.Victory3) + "!";
        } else {
            Singleton<SoundManager>.singleton.SEPlay(audioClipDefeat);
            Transform trans = ilustImage.transform;
            // Negating x mirrors the illustration after a loss.
            trans.localScale *= new Vector2(-1, 1);
            resultText.text = Xml.GetXmlString(Xml.BattleElement.Defeat3);
        }
        
        ilustImage.sprite = publicData.illust[playerIndex];

        SetActive();
        SetRewardText();
    }

    private void SetActive () {
        if (gameResult) {
            foreach (GameObject obj in victoriyActive) {
                obj.SetActive(true);
            }
        } else {
            if (!isGiveUp) {
                foreach (GameObject obj in defeatActive) {
                    obj.SetActive(true);
                }
            }
        }
        // Activating the window itself triggers OnEnable, which freezes time.
        gameObject.SetActive(true);
    }

    private void SetRewardText() {
        rewardText.text = " X " + dinoCoinValue.ToString();
    }

    private void SetUIText () {
        rewardDoubleText.text = Xml.GetXmlString(Xml.ResourceElement.RewardDouble);
        rewardAgainText.text = Xml.GetXmlString(Xml.BattleElement.AdContinue);

    }
}
