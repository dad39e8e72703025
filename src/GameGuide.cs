/*
 * Shows a guide panel of three icons and three pulsing arrows through an EasyTween, driven by the
 * GameGuide flag in DataManager. On start the panel is reset and toggled only when that flag is
 * false. The guide button flips the stored flag and toggles the tween again. SetGuide greys every
 * icon, colours the chosen one and restarts the arrow pulse with one arrow hidden.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameGuide : MonoBehaviour
{
    public GameIcon gameIcon;
    [Space]
    public EasyTween tween;

    [Space]
    public Image[] iconImage1;
    public Image[] iconImage2;
    public Image[] iconImage3;
    public Image[] arrowImage;

    private void Start()
    {
        Init();
    }

    private void Init()
    {
        bool guide = DataManager.GetBool(DataManager.boolData.GameGuide);

        if(guide == false)
        {
            GuideReset();
            tween.OpenCloseObjectAnimation();
        }
    }

    public void GuideReset()
    {
        IconAllGray();
        StopArrowAnimation();
    }

    public void _GuideButton()
    {
        bool guide = DataManager.GetBool(DataManager.boolData.GameGuide);
        DataManager.SetBool(DataManager.boolData.GameGuide, !guide);
        tween.OpenCloseObjectAnimation();
    }

    public void SetGuide(int _iconNum)
    {
        IconFunction(_iconNum);
        ArrowFunction(_iconNum);
    }

    /* public 과 private 사이 */

    private void IconFunction(int _iconNum)
    {
        IconAllGray();
        // _iconNum indexes parallel arrays, so it must be valid for all three image arrays and
        // gameIcon's colour arrays.
        iconImage1[_iconNum].color = gameIcon.iconColor[_iconNum];
        iconImage2[_iconNum].color = gameIcon.backgroundColor[_iconNum];
        iconImage3[_iconNum].color = new Color32(155, 255, 155, 255);
    }

    private void IconAllGray()
    {
        // Loops on iconImage1's length, so iconImage2, iconImage3 and gameIcon's gray colour
        // arrays need at least as many entries.
        for (int i = 0; i < iconImage1.Length; i++)
        {
            iconImage1[i].color = gameIcon.grayIconColor[i];   
            iconImage2[i].color = gameIcon.grayBackgroundColor[i]; 
            iconImage3[i].color = new Color(0.5f, 0.5f, 0.5f, 1);
        }
    }

    private void ArrowFunction(int _iconNum)
    {
        // Stopping first keeps a single pulse coroutine running and re-shows all arrows before one
        // is hidden; a value other than 0, 1 or 2 leaves all three visible.
        StopArrowAnimation();

        PlayArrowAnimation();
        
        switch (_iconNum)
        {
            case 0: //상점 버튼 의미
                arrowImage[1].gameObject.SetActive(false);
                break;
            case 1: //합체 버튼 의미
                arrowImage[2].gameObject.SetActive(false);
                break;
            case 2: //전투 버튼 의미
                arrowImage[0].gameObject.SetActive(false);
                break;
        }

    }

    private void PlayArrowAnimation()
    {
        StartCoroutine(IEArrowAnimation());
    }

    IEnumerator IEArrowAnimation()
    {
        float scale = 1;
        float speed = 0.02f;

        // Scale steps by 0.02 from 1 and reverses once it goes past 0.9 or 1.1, so it swings
        // slightly beyond that range; it runs until StopAllCoroutines.
        while (true)
        {
            scale -= speed;
            arrowImage[0].transform.localScale = new Vector2(scale, scale);
            arrowImage[1].transform.localScale = new Vector2(scale, scale);
            arrowImage[2].transform.localScale = new Vector2(scale, scale);
            
            if(scale < 0.9f || scale > 1.1f)
            {
                speed *= -1;
            }

            // Waiting the last frame's deltaTime gives roughly one step per frame, so the pulse
            // speed follows frame rate.
            yield return new WaitForSeconds(Time.deltaTime);
        }
    }

    private void StopArrowAnimation()
    {
        // Stops every coroutine on this component, not just the arrow pulse.
        StopAllCoroutines();
        arrowImage[0].transform.localScale = Vector2.one;
        arrowImage[1].transform.localScale = Vector2.one;
        arrowImage[2].transform.localScale = Vector2.one;
        arrowImage[0].gameObject.SetActive(true);
        arrowImage[1].gameObject.SetActive(true);
        arrowImage[2].gameObject.SetActive(true);
    }
}
