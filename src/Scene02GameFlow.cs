using System.Collections;
using UnityEngine;

/// <summary>
/// Runs the battle: both dinos run in, then round after round until one falls. Every wait is a
/// WaitForSeconds, so the surrender dialog and the result window (timeScale 0) pause the flow.
/// </summary>
public class Scene02GameFlow : MonoBehaviour {

    public Scene02 scene02;
    public Scene02GameData sceneData;
    public Scene02GameAI sceneAI;
    public Scene02GameAction sceneAction;
    public Scene02GameUI sceneUI;

    [Space(10)]
    public GameInfo gameInfo;
    public GameIcon gameIcon;
    public ResultWindow resultWindow;

    // Dino.Move covers 0.6 of the way per second, so both stand after about 1.67 seconds.
    private float runTime = 1.7f;

    void Start () {
        StartCoroutine(IEBattleStart());
    }

    IEnumerator IEBattleStart () {
        // The give-up flag is static and still holds the last battle's surrender.
        ResultWindow.isGiveUp = false;
        sceneData.dinoList[(int)GameConst.PLAYER.player].alive = true;
        sceneData.dinoList[(int)GameConst.PLAYER.enemy].alive = true;

        sceneAction.MoveAction(true, true);
        sceneAction.MoveAction(false, true);
        yield return new WaitForSeconds(runTime);

        Round();
    }

    void Round () {
        // The enemy's real move is drawn first, since GameInfo shows odds from the same roll; the
        // viewer opens before Set, as opening it greys the buttons that Set colours.
        sceneAI.SetAIActionPercent();
        gameInfo._Viewer(true);
        gameInfo.Set();
        gameInfo.SelectImageAnimationStart();

        if (DataManager.GetBool(DataManager.boolData.EnemyActionCheat)) {
            scene02._AIActionCheat();
        }
    }

    public void ActionTurn () {
        StartCoroutine(IEActionTurn());
    }

    IEnumerator IEActionTurn () {
        gameInfo.SelectImageAnimationStop();

        gameIcon.PlayIconEffect(true, sceneData.actionNum[(int)GameConst.PLAYER.player]);
        gameIcon.PlayIconEffect(false, sceneData.actionNum[(int)GameConst.PLAYER.enemy]);
        sceneAction.Action(true);
        sceneAction.Action(false);

        // 0 the player wins, 1 the enemy, -1 a draw.
        int result = sceneData.BattleResult();
        gameIcon.PlayResultEffect(result);

        // The longer of the two motions ends the exchange.
        yield return new WaitForSeconds(Mathf.Max(sceneData.GetTime(true), sceneData.GetTime(false)));

        if (result != -1) {
            bool winner = (result == 0);
            bool loser = !winner;

            sceneAction.Hit(loser);
            sceneData.SetHp(loser, -sceneData.GetDamage(winner));
            yield return new WaitForSeconds(sceneData.GetTime(loser));

            if (sceneData.GetHp(loser) <= 0) {
                sceneAction.Defeat(loser);
                InfoContainer info = loser ? sceneUI.playerInfoContainer : sceneUI.enemyInfoContainer;
                info.PlayDefeat();
                // The fall plays out before the result window stops the time.
                yield return new WaitForSeconds(sceneData.GetTime(loser));

                resultWindow._ViewGameResultWindow(winner);
                yield break;
            }
        }

        gameIcon.IconEffectEnd();
        Round();
    }

    public void PlayerReviveFlow () {
        StartCoroutine(IEPlayerRevive());
    }

    IEnumerator IEPlayerRevive () {
        Dino player = sceneData.dinoList[(int)GameConst.PLAYER.player];
        player.hp = player.maxHp;
        player.alive = true;
        sceneUI.UpdateUI(true);
        sceneUI.playerInfoContainer.PlayerDefeatRemove();

        // The dino cries and gets up; the last round's icons stay until then.
        player.Crying();
        yield return new WaitForSeconds(sceneData.GetTime(true));

        gameIcon.IconEffectEnd();
        Round();
    }
}
