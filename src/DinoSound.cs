/*
 * Builds, on the first Awake of any instance, a static map from sound name to AudioClip by
 * reflection. Each member name of the SpineController.Events enum is looked up as a public field
 * on this component, and its inspector-assigned clip is stored under that name. The map is shared
 * by every instance and filled once, so clips set on later instances are never read. Fields
 * without a matching enum member are not added.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

public class DinoSound : MonoBehaviour
{
    /// <summary>
    /// Null until the first instance runs Init; afterwards keyed by enum member name, so indexing
    /// with a name not in SpineController.Events throws KeyNotFoundException.
    /// </summary>
    public static Dictionary<string, AudioClip> sound;

    /// <summary>
    /// Clips are assigned in the Unity inspector; a field name only matters here if it exactly
    /// matches, case included, a member name of SpineController.Events.
    /// </summary>
    public AudioClip SE_DINO_DASH;
    public AudioClip SE_DINO_DASH2;
    public AudioClip SE_DINO_DASH3;
    public AudioClip SE_DINO_UNARU;
    public AudioClip SE_DINO_EYE;
    public AudioClip SE_DINO_FOOTSTEP;
    public AudioClip SE_DINO_FOOTSTEP2;
    public AudioClip SE_DINO_FOOTSTEP_ICE;

    public AudioClip SE_DINO_ATK1;
    public AudioClip SE_DINO_ATK2;
    public AudioClip SE_DINO_ATK3;
    public AudioClip SE_DINO_ATK_STONE;
    public AudioClip SE_DINO_BEAM;
    public AudioClip SE_DINO_BEAM2;
    public AudioClip SE_DINO_BEAM3;
    public AudioClip SE_DINO_BEAM4;
    public AudioClip SE_DINO_BEAM5;
    public AudioClip SE_DINO_BEAMGAGE;
    public AudioClip SE_DINO_BOOM;
    public AudioClip SE_DINO_GUN;
    public AudioClip SE_DINO_SHILDE;
    public AudioClip SE_DINO_SHILDE2;
    public AudioClip SE_DINO_WARP1;
    public AudioClip SE_DINO_WARP2;
    public AudioClip SE_DINO_WARP3;
    public AudioClip SE_DINO_WARP4;

    public AudioClip SE_DINO_CRY;
    public AudioClip SE_DINO_CHARGE_SHORT;
    public AudioClip SE_DINO_BOOST_SHORT;
    public AudioClip SE_DINO_GUN1;
    public AudioClip SE_DINO_BOOST_SHARP;
    public AudioClip SE_DINO_COMPUTER;
    public AudioClip SE_DINO_EMERALD;
    public AudioClip SE_DINO_FIRE;
    public AudioClip SE_DINO_SIREN;
    public AudioClip SE_DINO_MISSLE;
    public AudioClip SE_DINO_STONESLIDE;
    public AudioClip SE_DINO_SWORD1;
    public AudioClip SE_DINO_SWORD2;
    public AudioClip SE_DINO_SWORD3;
    public AudioClip SE_DINO_SWORD4;
    public AudioClip SE_DINO_SWORD5;
    public AudioClip SE_DINO_IRONBREAK;
    public AudioClip SE_DINO_BIGSPARK1;
    public AudioClip SE_DINO_BIGSPARK2;
    public AudioClip SE_DINO_BIGSPARK3;
    public AudioClip SE_DINO_BIGSPARK4;
    public AudioClip SE_DINO_BIGSPARK5;
    public AudioClip SE_DINO_BIGSPARK6;
    public AudioClip SE_DINO_BIGSPARK7;
    public AudioClip SE_DINO_ITEM_EQU;
    public AudioClip SE_DINO_RELOAD;
    public AudioClip SE_DINO_EMPTY_BULLET;
    public AudioClip SE_DINO_CRY_HIGHTONE;
    public AudioClip SE_DINO_WING;
    public AudioClip SE_DINO_SEARCH_BUSH;
    public AudioClip SE_DINO_ROBOT_MOVE;
    public AudioClip SE_DINO_ROBOT_MOVE2;
    public AudioClip SE_DINO_SELL;
    public AudioClip SE_DINO_ICE_STICK;
    public AudioClip SE_DINO_STEAM;
    public AudioClip SE_DINO_WATERLONG;
    public AudioClip SE_DINO_EXPLO;
    public AudioClip SE_DINO_BUFF1;
    public AudioClip SE_DINO_BUFF2;
    public AudioClip SE_DINO_BUFF3;
    public AudioClip SE_DINO_SPARK1;
    public AudioClip SE_DINO_SPARK2;

    public AudioClip SE_DINO_DASH_FIRE;
    public AudioClip SE_DINO_ATK_FIRE;
    public AudioClip SE_DINO_ATK_FIRE2;
    public AudioClip SE_DINO_ATK_FIRE3;
    public AudioClip SE_DINO_ATK_FIRE4;
    public AudioClip SE_DINO_ICE_BREATH;
    public AudioClip SE_DINO_MISSLE_ICE;
    public AudioClip SE_DINO_SWIM1;
    public AudioClip SE_DINO_SWIM2;
    public AudioClip SE_DINO_IRON_SHAKE;
    public AudioClip SE_DINO_BUBBLE1;
    public AudioClip SE_DINO_BUBBLE2;
    public AudioClip SE_DINO_GUN2;
    public AudioClip SE_DINO_GUN3;
    public AudioClip SE_DINO_WATER1;
    public AudioClip SE_DINO_WATER2;
    public AudioClip SE_DINO_HEAL;
    public AudioClip SE_DINO_WIND;
    public AudioClip SE_DINO_BLACKHOLE;
    public AudioClip SE_DINO_BUFF4;
    public AudioClip SE_DINO_ATK_DARK1;
    public AudioClip SE_DINO_ATK_DARK2;
    public AudioClip SE_DINO_WHIP;
    public AudioClip SE_DINO_WHIP2;
    public AudioClip SE_DINO_COMBINE;
    public AudioClip SE_DINO_ENGINE;
    public AudioClip SE_DINO_CAR_BREAK;
    public AudioClip SE_DINO_CAR_HORN;
    public AudioClip SE_DINO_DASH_HELI;
    public AudioClip SE_DINO_HELI_OFF;
    public AudioClip SE_DINO_HELI_ON;
    public AudioClip SE_DINO_IRON_SHORT;
    public AudioClip SE_DINO_ICE_AURORA;
    public AudioClip SE_DINO_MOTER;  
    public AudioClip SE_DINO_MOTER2;
    public AudioClip SE_DINO_CRY_MSTR;
    public AudioClip SE_DINO_CATERPILLAR;
    public AudioClip SE_DINO_IRON_HIT;
    public AudioClip SE_DINO_SWAMP_SHORT;
    public AudioClip SE_DINO_SWAMP_HIT;
    public AudioClip SE_DINO_WIND2;
    public AudioClip SE_DINO_BIKE;
    public AudioClip SE_DINO_BIKE2;
    public AudioClip SE_DINO_BIKE3;
    public AudioClip SE_DINO_CHAINSAW;
    public AudioClip SE_ROBOTCOME;
    public AudioClip SE_DINO_LIGHT;
    public AudioClip SE_DINO_WAVE;
    public AudioClip SE_DINO_CRY_FEAR;
    public AudioClip SE_DINO_CRY_BIG;


    /// <summary>
    /// Filling the map in Awake means it exists before Start runs on objects loaded with this one;
    /// code reading sound from its own Awake may still find it null.
    /// </summary>
    void Awake()
    {
        Init();
    }

    void Init()
    {
        // Static fields survive scene changes, so a second DinoSound, even in a new scene, skips
        // the rebuild and keeps the first instance's clips.
        if (sound == null)
        {
            sound = new Dictionary<string, AudioClip>();

            // Enum.GetNames returns one name per member, so each name is a distinct dictionary key
            // and Add cannot hit a duplicate.
            string[] soundName = Enum.GetNames(typeof(SpineController.Events));

            for (int i = 0; i < soundName.Length; i++)
            {
                // GetField finds only public fields here. If a name has no matching field it
                // returns null and GetValue throws NullReferenceException, leaving sound set to
                // the entries added so far, and later instances will not rebuild it. An unassigned
                // inspector slot gives a null clip, which is stored as is.
                AudioClip snd = this.GetType().GetField(soundName[i]).GetValue(this) as AudioClip;

                sound.Add(soundName[i],snd);
            }
        }
    }
}
