/*
 * Shared enums and fixed values. Enum order matters because several are cast to int to index
 * arrays. PLAYER picks the per-side slots in Dino and InfoContainer, and HP picks the hpColor
 * entries.
 */
using UnityEngine;

public sealed class GameConst
{
    public enum PLAYER { player, enemy }

    public enum AD { NONE, COIN, DINO, GAME, NOTENOUGH , CONNECT}

    public enum HP { blue, yellow, red }

    public enum DELIVERYOBJECTS { icon, title, body }

    public enum PREVNEXT { prev, next }

    public enum LANGUAGE { EN, KR, JP, CH, }

    public enum UNLCOK { dino, skin, story, motion, }

    public enum MOTION_ATTACK { attack, smash, }

    public const string SCENE00 = "Scene00";
    public const string SCENE01 = "Scene01";
    public const string SCENE02 = "Scene02";

    /// <summary>
    /// The player starts at x 15 and walks in to 4. The enemy mirrors this from -15 to -4. All
    /// points are at y -4.5, so the two fighters stop 8 units apart.
    /// </summary>
    public readonly static Vector2 PLAYER_VECTOR_START = new Vector2(15,-4.5f);
    public readonly static Vector2 PLAYER_VECTOR_END = new Vector2(4,-4.5f);
    public readonly static Vector2 ENEMY_VECTOR_START = new Vector2(-15, -4.5f);
    public readonly static Vector2 ENEMY_VECTOR_END = new Vector2(-4, -4.5f);
    public const string PATH_UI_OPTION = "Option/Option";

    /// <summary>
    /// The four shop arrays each hold four entries.
    /// </summary>
    public static readonly int[] NEW_UPDATE_DINO_NUMBERS = { 21, 66 };
    public static readonly int[] SHOP_COIN = { 30, 65, 140, 220 };
    public static readonly string[] SHOP_DOLLAR = { "4.99", "9.99", "19.99", "28.99" };
    public static readonly string[] SHOP_WON = { "5,500", "11,000", "22,000", "33,000" };
    public const float DINO_GACHA_PERCENT = 7f;

    /// <summary>
    /// HP bar thresholds in percent of max HP, used by InfoContainer. The bar is blue at 100 or
    /// more, yellow from 50 up to just under 100, and red below 50. Any damage at all therefore
    /// leaves blue.
    /// </summary>
    public const float HP_BAR_COLOR_BLUE = 100;
    public const float HP_BAR_COLOR_YELLOW = 50;

    public const float GAME_RESULT_PLAYER_HP_3 = 100;
    public const float GAME_RESULT_PLAYER_HP_2 = 75;
    public const float GAME_RESULT_ENEMY_HP_Text1 = 100;
    public const float GAME_RESULT_ENEMY_HP_Text2 = 40;


    public const int PRICE_DINO = 20;
    public const int PRICE_SKIN = 10;
    public const int PRICE_STORY = 6;
    public const int PRICE_MOTION = 6;
}
