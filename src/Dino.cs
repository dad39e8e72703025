/*
 * Drives one fighter's body through its SpineController. It places the fighter at its side's
 * start, picks the skin, runs a timed walk between fixed points, and plays one-shot action
 * animations that end in a standing loop. The player flag picks the side. The side chooses the
 * GameConst start and end vectors and the index into sceneData's per-side arrays (skinNum,
 * attackNum, smashNum, defenceNum). Both player and sceneData must be set before Start runs,
 * because Start reads them. The enemy is mirrored once when placed, so it faces the player.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Dino : MonoBehaviour
{ 
    [HideInInspector]
    public bool player;
    Dictionary<int, DinoData.Dino> data = null;
    SpineController spine;

    [HideInInspector]
    public Scene02GameData sceneData;

    #region DATA
    [HideInInspector]
    public bool alive;
    [HideInInspector]
    public float maxHp;
    [HideInInspector]
    public float hp;
    [HideInInspector]
    public float damage;
    /// <summary>
    /// Fraction of the walk covered per second. At 0.6 a walk takes about 1 / 0.6 ≈ 1.67 seconds.
    /// </summary>
    float moveSpeed = 0.6f;
    #endregion


    void Awake()
    {
        spine = this.GetComponent<SpineController>();
        data = Singleton<GameData>.singleton.DinoData.data;
    }

    void Start()
    {
        spine.SetMixDuration(0.2f);
        PositionSet();
        SetSkin();
    }

    void PositionSet()
    {
        if (player == true)
        {
            this.transform.position = GameConst.PLAYER_VECTOR_START;
        }
        else
        {
            this.transform.position = GameConst.ENEMY_VECTOR_START;
            spine.FlipX();
        }
    }

    void SetSkin()
    {
        // The side flag becomes an index: player gives PLAYER.player (0) and enemy gives
        // PLAYER.enemy (1). Skin numbers outside 0 to 3 match no case, so the skin is left
        // unchanged.
        int player = this.player ? (int)GameConst.PLAYER.player : (int)GameConst.PLAYER.enemy;
        switch (sceneData.skinNum[player])
        {
            case 0:
                spine.SetSkin(SpineController.Skin.none);
                break;

            case 1:
                spine.SetSkin(SpineController.Skin.skin1);
                break;

            case 2:
                spine.SetSkin(SpineController.Skin.skin2);
                break;

            case 3:
                spine.SetSkin(SpineController.Skin.skin3);
                break;
        }
    }

    public float GetTime()
    {
        return spine.GetCurrentMotionTime(0.5f);
    }

    /// <summary>
    /// true walks from start to end and false walks back from end to start. The false case flips
    /// the sprite so it faces the way back, and IEMove flips it again on arrival. The run loop is
    /// replaced by standing only when the walk finishes.
    /// </summary>
    public void Move(bool _direction)
    {
        spine.SetMotion(SpineController.motion.N_run, true);

        if (_direction == false)
        {
            spine.FlipX();
        }

        StartCoroutine(IEMove(_direction));
    }

    /// <summary>
    /// time runs from 0 toward 1 as the Lerp fraction. Each fixed-update wait adds moveSpeed times
    /// deltaTime. With deltaTime 0.02, each step adds 0.012, so the walk takes about 84 steps.
    /// </summary>
    IEnumerator IEMove(bool _direction)
    {
        WaitForFixedUpdate waitFrame = new WaitForFixedUpdate();

        float time = 0;

        while (time < 1.0f)
        {
            if (player == true)
            {
                if (_direction == true)
                {
                    this.transform.position = Vector2.Lerp(GameConst.PLAYER_VECTOR_START, GameConst.PLAYER_VECTOR_END, time);
                }
                else
                {
                    this.transform.position = Vector2.Lerp(GameConst.PLAYER_VECTOR_END, GameConst.PLAYER_VECTOR_START, time);
                }
            }

            else
            {
                if (_direction == true)
                {
                    this.transform.position = Vector2.Lerp(GameConst.ENEMY_VECTOR_START, GameConst.ENEMY_VECTOR_END, time);
                }

                else
                {
                    this.transform.position = Vector2.Lerp(GameConst.ENEMY_VECTOR_END, GameConst.ENEMY_VECTOR_START, time);
                }
            }

            // 프레임이 바뀔 때마다 반영
            yield return waitFrame;
            time += moveSpeed * Time.deltaTime;
        }

        if (_direction == false)
        {
            spine.FlipX();
        }

        spine.SetMotion(SpineController.motion.N_stand, true);
    }

    /// <summary>
    /// The side's chosen attack number picks the animation. The queued N_stand loop then brings the
    /// fighter back to standing afterwards. PowerAttack, Defense, Crying and Hit follow the same
    /// pattern.
    /// </summary>
    public void Attack()
    {
        int player = this.player ? (int)GameConst.PLAYER.player : (int)GameConst.PLAYER.enemy;

        spine.AttackMotion(sceneData.attackNum[player]);
        spine.AddMotion(SpineController.motion.N_stand, true, 0);
    }
  
    public void PowerAttack()
    {
        int player = this.player ? (int)GameConst.PLAYER.player : (int)GameConst.PLAYER.enemy;
        spine.SmashMotion(sceneData.smashNum[player]);
        spine.AddMotion(SpineController.motion.N_stand, true, 0);
    }

    public void Defense()
    {
        int player = this.player ? (int)GameConst.PLAYER.player : (int)GameConst.PLAYER.enemy;
        spine.DefenceMotion(sceneData.defenceNum[player]);
        spine.AddMotion(SpineController.motion.N_stand, true, 0);
    }

    public void Crying()
    {
        spine.SetMotion(SpineController.motion.N_cry, false);
        spine.AddMotion(SpineController.motion.N_stand, true, 0);
    }

    public void Hit()
    {
        spine.SetMotion(SpineController.motion.BF_hit, false);
        spine.AddMotion(SpineController.motion.N_stand, true, 0);
    }

    /// <summary>
    /// Nothing is queued after the defeat motion, so it stays as the last animation.
    /// </summary>
    public void Defeat()
    {
        spine.SetMotion(SpineController.motion.BF_defeat, false);
    }
}
