// Stand-in for the EasyTween UI asset (EasyTween): opening and closing flip at once, with no tween and no SetActive.
using System;
using UnityEngine;

public class EasyTween : MonoBehaviour
{
    [NonSerialized] private bool opened;

    public void OpenCloseObjectAnimation()
    {
        opened = !opened;
    }

    public bool IsObjectOpened()
    {
        return opened;
    }
}
