/*
 * Compile-time strings for the app's identity and its outside links. GAME_NAME feeds GMAE_ID. The
 * store constants join either a web prefix or a market-scheme prefix with GMAE_ID, giving one link
 * for browsers and one for the device's store app.
 */
using UnityEngine;

public sealed class SystemConst
{
    // system string define
    public const string GAME_NAME = "dinobattlearena";
    public const string GMAE_ID = "com.example." + GAME_NAME;
    public const string VERSTION = "1.0.0";
    const string GOM_NUM = "0";

    // link
    public const string MELVOLIN_LINK_W_KR = "http://www.portal.example/";
    public const string MELVOLIN_LINK_M_KR = "http://m.portal.example/";

    public const string MELVOLIN_LINK_W_EN = "http://en.portal.example/";
    public const string MELVOLIN_LINK_M_EN = "http://m.portal.example/?lang=en";

    /// <summary>
    /// GOM_NUM is appended as the game_id query value.
    /// </summary>
    public const string MELVOLIN_DOWNLOAD_LINK = "http://m.portal.example/detail.html?game_id=" + GOM_NUM;

    public const string PLAY_STORE_W = "https://play.google.com/store/apps/details?id=";
    public const string PLAY_STORE_M = "market://details?id=";

    public const string PLAY_STORE_W_GAME = PLAY_STORE_W + GMAE_ID;
    public const string PLAY_STORE_M_GAME = PLAY_STORE_M + GMAE_ID;

}
