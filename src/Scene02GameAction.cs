/*
 * Turns side-based requests from the battle flow into calls on the two Dino objects in
 * Scene02GameData.dinoList, with true meaning the player (index 0) and false the enemy (index 1).
 */
using UnityEngine;

public class Scene02GameAction : MonoBehaviour {

    public Scene02GameData sceneData;
    public Scene02GameAI sceneAI;
    public Scene02GameFlow sceneFlow;

    public void MoveAction (bool _player, bool _direction) {
        int player = _player ? 0 : 1;
        sceneData.dinoList[player].Move(_direction);
    }

    public void ChangeAction (bool _player, int _index) {
        int player = _player ? 0 : 1;
        // Moves the dino one way and then the other, in that order.
        sceneData.dinoList[player].Move(false);
        sceneData.dinoList[player].Move(true);
    }

    public void Action (bool _player) {
        int player = _player ? 0 : 1;
        // Plays the animation for the action stored for that side: 0 is attack, 1 power attack and
        // 2 defence; any other value does nothing.
        switch (sceneData.actionNum[player]) {
            case 0:
                sceneData.dinoList[player].Attack();
                break;
            case 1:
                sceneData.dinoList[player].PowerAttack();
                break;
            case 2:
                sceneData.dinoList[player].Defense();
                break;
        }
    }

    public void Hit (bool _player) {
        int player = _player ? 0 : 1;
        sceneData.dinoList[player].Hit();
    }

    public void Defeat (bool _player) {
        int player = _player ? 0 : 1;
        sceneData.dinoList[player].Defeat();
    }

    public void PlayerReviveAction () {
        // Reached from ResultWindow after a rewarded loss; the revive itself is handled by
        // Scene02GameFlow.
        sceneFlow.PlayerReviveFlow();
    }
}
