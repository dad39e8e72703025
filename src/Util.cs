/*
 * Static helpers hosted on a Singleton<Util> component: platform checks against
 * Application.platform, a cached lookup of named objects under the scene's Canvas, a PNG
 * screenshot of a strip of the screen, hex colour parsing, and an alpha blink. The blink coroutine
 * runs on the singleton instance so static callers can start it.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public sealed class Util : Singleton<Util> {


    private static Transform canvas;

    /// <summary>
    /// 例外OFF (platformを指定可能)
    /// </summary>
    public static bool BoolByPlatform(RuntimePlatform _platform, bool _set)
    {
        // == binds tighter than ^, so this is (platform matches) XOR !_set. On Android, (Android,
        // true) gives true ^ false = true, while (Android, false) gives true ^ true = false.
        if (_platform == Application.platform ^ !_set)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// 非アクティブ要素をCanvasから検索(設定可能)
    /// </summary>
    public static GameObject FindInActiveInUI(string _name)
    {
        // GameObject.Find sees only active objects, so an active object named Canvas must exist on
        // the first call; Transform.Find then also reaches inactive children, by name or by
        // slash-separated path.
        if (canvas == null)
        {
            canvas = GameObject.Find("Canvas").transform;
        }
        return canvas.Find(_name).gameObject;
    }

    /// <summary>
    /// iOS/Android時(編集可能)
    /// </summary>
    public static bool IsDevice()
    {
        return Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android;
    }

    /// <summary>
    /// Android時(編集可能)
    /// </summary>
    public static bool IsAndroid()
    {
        return Application.platform == RuntimePlatform.Android;
    }

    /// <summary>
    /// iOS時(編集可能)
    /// </summary>
    public static bool IsIOS()
    {
        return Application.platform == RuntimePlatform.IPhonePlayer;
    }

    /// <summary>
    /// スクリーンショットを取得して画像化、バイナリで返却
    /// </summary>
    public byte[] GetScreenshot()
    {
        // Height is width × 700 / 1024 in integer math: a width of 1080 gives 756000 / 1024 = 738
        // rows, read from the bottom-left of the current render target.
        Texture2D tex = new Texture2D(Screen.width, Screen.width * 700 / 1024);

        tex.ReadPixels(new Rect(0, 0, Screen.width, Screen.width * 700 / 1024), 0, 0);

        byte[] png = tex.EncodeToPNG();
        Destroy(tex);
        return png;
    }


    // 明滅
    static Coroutine blinkCoroutine = null;
    public static void ImageBlink(Image _image, float _tint)
    {
        // Each call overwrites the shared handle, so it holds only the latest blink.
        blinkCoroutine = Singleton<Util>.singleton.StartCoroutine(Singleton<Util>.singleton.IEblink(_image, _tint));
    }

    private IEnumerator IEblink(Image _image, float _tint)
    {
        Color col = new Color(1f, 1f, 1f, 1f);

        while (true)
        {
            if (_image != null)
            {
                // 透明度が端に達したら反転
                if (col.a <= 0f || col.a >= 1f)
                {
                    // Alpha starts at 1, so the first step flips the sign at once: with _tint
                    // 0.25, alpha goes 0.75, 0.5, 0.25, 0 and then climbs back. RGB is always
                    // reset to white.
                    _tint *= -1;
                }
                col.a += _tint;
                _image.color = col;

                // The delay is a fifth of the current frame time, so the blink speed follows the
                // frame rate.
                yield return new WaitForSeconds(Time.deltaTime * .2f);
            }
            else
            {
                // A destroyed Image compares equal to null; the handle stopped here is whichever
                // one ImageBlink stored last.
                StopCoroutine(blinkCoroutine);
                yield break;
            }
        }
    }

    /// <summary>
    /// stringで受け取った16進数をColorと返して、のちにAlphaを指定して使おう
    /// </summary>
    public Color HexToGetColor(string _hex)
    {
        Color col;
        // Callers pass the digits without '#', e.g. "FF8800" gives (1, 0.533, 0, 1); the parse
        // result is not checked.
        ColorUtility.TryParseHtmlString("#" + _hex, out col);

        return col;
    }
}
