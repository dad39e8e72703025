using UnityEngine;

public class Scene02GameUI : MonoBehaviour {

    public InfoContainer playerInfoContainer;
    public InfoContainer enemyInfoContainer;

    public void UpdateUI (bool _player) {
        // HP bar, name and head of that side.
        InfoContainer info = _player ? playerInfoContainer : enemyInfoContainer;
        info.UpdateInfo(_player);
    }
}
