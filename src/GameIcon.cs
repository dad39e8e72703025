/*
 * Shows and animates the two sides' action icons during a battle round, with slot 0 for the player
 * and slot 1 for the enemy. PlayIconEffect first paints a slot with the sprite and colors of the
 * chosen action, then pops it in. PlayResultEffect animates the outcome on those same icons.
 * IconEffectEnd returns every slot to hidden, unit scale, its base height and opaque white. The
 * per-action sprite and color arrays are indexed by action number 0 to 2, and GameInfo also reads
 * them for its buttons and prediction panel.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class GameIcon : MonoBehaviour {

    [Space(10)]
    public GameObject[] icon;
    public Image[] iconImage1;
    public Image[] iconImage2;
    public Image[] iconImage3;
    [Space(10)]
    public Sprite[] iconSprite;
    public Color[] iconColor;
    public Color[] backgroundColor;
    [Space(10)]
    public Color[] grayIconColor;
    public Color[] grayBackgroundColor;

    private void SetImage (bool _player, int _actionNum) {
        int player = _player ? 0 : 1;
        iconImage1[player].sprite = iconSprite[_actionNum];
        iconImage1[player].color = iconColor[_actionNum];
        iconImage2[player].color = backgroundColor[_actionNum];
        iconImage3[player].color = backgroundColor[_actionNum];
    }

    //플레이어 , 에너미 플레이 이펙트
    public void PlayIconEffect (bool _player, int _actionNum) {
        SetImage(_player, _actionNum);
        StartCoroutine(IEIconEffect(_player));
    }

    private IEnumerator IEIconEffect (bool _player) {
        int player = _player ? 0 : 1;
        icon[player].gameObject.SetActive(true);
        // The icon starts at 1.4 and, after a 0.2 second hold, shrinks by 0.06 per step until x is
        // 1 or below. Since 1.4 - 7 × 0.06 = 0.98, it settles just under unit scale.
        Vector3 scaleSize = new Vector3(0.06f, 0.06f);
        icon[player].transform.localScale = new Vector2(1.4f, 1.4f);
        yield return new WaitForSeconds(0.2f);
        while (true) {
            icon[player].transform.localScale -= scaleSize;
            if (icon[player].transform.localScale.x <= 1f) {
                break;
            }
            // Waiting Time.deltaTime seconds paces the loop at about one step per frame.
            yield return new WaitForSeconds(Time.deltaTime);
        }
    }

    //플레이어, 에너미 승패 이펙트
    public void PlayResultEffect (int _result) {
        // _result follows Scene02GameData.BattleResult: 0 means the player won, 1 the enemy won
        // and -1 a draw. On a decisive result the winner grows while the loser drops and fades at
        // the same time.
        if (_result != -1) {
            bool player = _result == 0;
            StartCoroutine(IEPlayWinEffect(player));
            StartCoroutine(IEPlayFailEffect(!player));
        } else {
            StartCoroutine(IEPlayDrawEffect());
        }
    }

    private IEnumerator IEPlayWinEffect (bool _player) {
        int player = _player ? 0 : 1;
        while (true) {
            // The check comes before the step, so an icon already at 1.2 or more is left as is.
            // From the 0.98 left by IEIconEffect it takes four steps to reach about 1.22.
            if (icon[player].transform.localScale.x >= 1.2f) {
                break;
            }
            icon[player].transform.localScale += new Vector3(0.06f, 0.06f);
            yield return new WaitForSeconds(Time.deltaTime);
        }
    }

    private IEnumerator IEPlayFailEffect (bool _player) {
        int player = _player ? 0 : 1;
        RectTransform rect = icon[player].GetComponent<RectTransform>();
        Vector2 drop = new Vector2(0f, 4f);
        Color fade = new Color(0f, 0f, 0f, 0.05f);

        // Alpha falls by 0.05 per step, so from full opacity the loop runs about 20 steps, sliding
        // the icon down 4 units each time (about 80 in total). Only iconImage1's alpha is tested,
        // and the other two images fade in step with it.
        while (true) {
            if (iconImage1[player].color.a <= 0f) {
                break;
            }
            rect.anchoredPosition -= drop;
            iconImage1[player].color -= fade;
            iconImage2[player].color -= fade;
            iconImage3[player].color -= fade;
            yield return new WaitForSeconds(Time.deltaTime);
        }
    }

    private IEnumerator IEPlayDrawEffect () {
        RectTransform rect1 = icon[0].GetComponent<RectTransform>();
        RectTransform rect2 = icon[1].GetComponent<RectTransform>();
        Vector2 shake = new Vector2(12f, 0f);
        for (int i = 0; i < 6; i++) {
            rect1.anchoredPosition += shake;
            rect2.anchoredPosition += shake;
            yield return new WaitForSeconds(Time.deltaTime);
            // Flipping the sign after each move gives six moves of +12, -12 and so on, so both
            // icons end where they started.
            shake *= -1;
        }
        yield return null;
    }

    public void IconEffectEnd() {
        IconReset();
    }

    private void IconReset () {
        for (int i = 0; i < icon.Length; i++) {
            icon[i].SetActive(false);
            // Undoes every effect: scale from the pop and the win growth, height from the fail
            // drop (x is kept), and alpha from the fade.
            icon[i].transform.localScale = Vector3.one;
            RectTransform rect = icon[i].GetComponent<RectTransform>();
            rect.anchoredPosition = new Vector2(rect.anchoredPosition.x, 50f);
            iconImage1[i].color = new Color(1, 1, 1, 1);
            iconImage2[i].color = new Color(1, 1, 1, 1);
            iconImage3[i].color = new Color(1, 1, 1, 1);
        }
    }
}
