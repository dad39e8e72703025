/*
 * Wraps one Spine character so callers need not care whether it is a world SkeletonAnimation or a
 * UI SkeletonGraphic: Awake fetches one of them by isSprite, and every method branches on that
 * flag to make the same call on whichever was found. Enum names double as Spine asset names:
 * motion and Skin values become animation and skin names through ToString, and Events names are
 * matched against Spine event names to play sounds. AttackMotion, SmashMotion and DefenceMotion
 * turn a move number of skin * 3 + slot into a one-shot animation followed by a looping N_stand.
 */
using UnityEngine;
using Spine.Unity;
using Spine;

// 스파인 애니메이션 관리 스크립트
public sealed class SpineController : MonoBehaviour
{
    /// <summary>
    /// Must be set in the inspector before Awake; it picks which component is fetched and used by
    /// every later call, and the other reference stays null.
    /// </summary>
    public bool isSprite;

    // 스프라이트 캐릭터용 -> isSprite true
	[HideInInspector]
	public SkeletonAnimation anim;
    
    // 유아이 캐릭터용 -> isSprite false
    [HideInInspector]
	public SkeletonGraphic graphic;


    /// <summary>
    /// Names other than none must equal skin names in the skeleton data, since SetSkin and GetSkin
    /// pass ToString(); the values 0 to 3 line up with the saved currentSkin read by
    /// BattleSelect.SetSkin.
    /// </summary>
    public enum Skin
    {
    	none = 0,
        skin1,
        skin2,
        skin3,
    }

    /// <summary>
    /// Names must equal animation names in the skeleton data, because lookups use ToString() and
    /// CompareCurrentMotion parses the playing animation's name back into this enum.
    /// </summary>
    public enum motion
	{
    	BF_defeat,		// 기절 
		BF_hit,			// 다침 
		N_cry,			// 울기 
		N_run,			// 달리기 
		N_stand,		// 서있기 
		N_dash,			// 옆으로 슝 (대시)
		N_def,			// 방어 
		N_atk1,			// 공격 1
		N_atk2,			// 공격 2
		N_atk3,			// 공격 3 
		N_atk4,			// 공격4 -> 스매쉬 
		N_atk5,			// 공격5 (화수목만)
		S1_trans,		// 스킬1 변신 
    	S2_trans,		// 스킬 2 변신 
    	S3_trans,		// 스킬 3 변신 
    	S1_atk1,		// 스킬 rex 공격 1
    	S1_atk2,		// 스킬 rex 공격 2
    	S1_atk3,		// 스킬 rex 공격 3
    	S1_atk4,		// 스킬 rex 공격 4 (스매쉬)
    	S1_dash,		// 스킬 rex 대시 (옆으로 슝)
    	S1_def,			// 스킬 rex 방어
    	S2_atk1,		// 스킬 stego 공격 1
    	S2_atk2,		// 스킬 stego 공격 2
    	S2_atk3,		// 스킬 stego 공격 3
    	S2_atk4,		// 스킬 stego 공격 4 (스매쉬)
    	S2_dash,		// 스킬 stego 대시 (옆으로 슝)
    	S2_def,			// 스킬 stego 방어
    	S3_atk1,		// 스킬 tori 공격 1
    	S3_atk2,		// 스킬 tori 공격 2
    	S3_atk3,		// 스킬 tori 공격 3
    	S3_atk4,		// 스킬 tori 공격 4 (스매쉬)
    	S3_dash,		// 스킬 tori 대시 (옆으로 슝)
    	S3_def,			// 스킬 tori 방어          
    }

    /// <summary>
    /// Spine event names that play a sound; each name is also the key into DinoSound.sound, and
    /// events with unlisted names are ignored.
    /// </summary>
    public enum Events
    {
        SE_DINO_DASH,
        SE_DINO_DASH2,
        SE_DINO_DASH3,
        SE_DINO_UNARU,
        SE_DINO_EYE,
        SE_DINO_FOOTSTEP,
        SE_DINO_FOOTSTEP2,
        SE_DINO_FOOTSTEP_ICE,
        SE_DINO_ATK1,
        SE_DINO_ATK2,
        SE_DINO_ATK3,
        SE_DINO_ATK_STONE,
        SE_DINO_BEAM,
        SE_DINO_BEAM2,
        SE_DINO_BEAM3,
        SE_DINO_BEAM4,
        SE_DINO_BEAM5,
        SE_DINO_BEAMGAGE,
        SE_DINO_BOOM,
        SE_DINO_GUN,
        SE_DINO_SHILDE,
        SE_DINO_SHILDE2,
        SE_DINO_WARP1,
        SE_DINO_WARP2,
        SE_DINO_WARP3,
        SE_DINO_WARP4,
        SE_DINO_CRY,
        SE_DINO_CHARGE_SHORT,
        SE_DINO_BOOST_SHORT,
        SE_DINO_GUN1,
        SE_DINO_BOOST_SHARP,
        SE_DINO_COMPUTER,
        SE_DINO_EMERALD,
        SE_DINO_FIRE,
        SE_DINO_SIREN,
        SE_DINO_MISSLE,
        SE_DINO_STONESLIDE,
        SE_DINO_SWORD1,
        SE_DINO_SWORD2,
        SE_DINO_SWORD3,
        SE_DINO_SWORD4,
        SE_DINO_SWORD5,
        SE_DINO_IRONBREAK,
        SE_DINO_BIGSPARK1,
        SE_DINO_BIGSPARK2,
        SE_DINO_BIGSPARK3,
        SE_DINO_BIGSPARK4,
        SE_DINO_BIGSPARK5,
        SE_DINO_BIGSPARK6,
        SE_DINO_BIGSPARK7,
        SE_DINO_ITEM_EQU,
        SE_DINO_RELOAD,
        SE_DINO_EMPTY_BULLET,
        SE_DINO_CRY_HIGHTONE,
        SE_DINO_WING,
        SE_DINO_SEARCH_BUSH,
        SE_DINO_ROBOT_MOVE,
        SE_DINO_ROBOT_MOVE2,
        SE_DINO_SELL,
        SE_DINO_ICE_STICK,
        SE_DINO_STEAM,
        SE_DINO_WATERLONG,
        SE_DINO_EXPLO,
        SE_DINO_BUFF1,
        SE_DINO_BUFF2,
        SE_DINO_BUFF3,
        SE_DINO_SPARK1,
        SE_DINO_SPARK2,
        SE_DINO_DASH_FIRE,
        SE_DINO_ATK_FIRE,
        SE_DINO_ATK_FIRE2,
        SE_DINO_ATK_FIRE3,
        SE_DINO_ATK_FIRE4,
        SE_DINO_ICE_BREATH,
        SE_DINO_MISSLE_ICE,
        SE_DINO_SWIM1,
        SE_DINO_SWIM2,
        SE_DINO_IRON_SHAKE,
        SE_DINO_BUBBLE1,
        SE_DINO_BUBBLE2,
        SE_DINO_GUN2,
        SE_DINO_GUN3,
        SE_DINO_WATER1,
        SE_DINO_WATER2,
        SE_DINO_HEAL,
        SE_DINO_WIND,
        SE_DINO_BLACKHOLE,
        SE_DINO_BUFF4,
        SE_DINO_ATK_DARK1,
        SE_DINO_ATK_DARK2,
        SE_DINO_WHIP,
        SE_DINO_WHIP2,
        SE_DINO_COMBINE,
        SE_DINO_ENGINE,
        SE_DINO_CAR_BREAK,
        SE_DINO_CAR_HORN,
        SE_DINO_DASH_HELI,
        SE_DINO_HELI_OFF,
        SE_DINO_HELI_ON,
        SE_DINO_IRON_SHORT,
        SE_DINO_ICE_AURORA,
        SE_DINO_MOTER,
        SE_DINO_MOTER2,
        SE_DINO_CRY_MSTR,
        SE_DINO_CATERPILLAR,
        SE_DINO_IRON_HIT,
        SE_DINO_SWAMP_SHORT,
        SE_DINO_SWAMP_HIT,
        SE_DINO_WIND2,
        SE_DINO_BIKE,
        SE_DINO_BIKE2,
        SE_DINO_BIKE3,
        SE_DINO_CHAINSAW,
        SE_ROBOTCOME,
        SE_DINO_LIGHT,
        SE_DINO_WAVE,
        SE_DINO_CRY_FEAR,
        SE_DINO_CRY_BIG,
    }

	// 스파인 캐릭터에 대한 참조 가져오기 (진화단계별, IsSprite -> 필드 및 배틀 캐릭터, !isSprite -> UI 캐릭터)
	private void Awake()
	{
        // GetComponentInChildren also checks this object itself; only the component matching
        // isSprite is fetched.
        if (isSprite)   anim = GetComponentInChildren<SkeletonAnimation>();
        else            graphic = GetComponentInChildren<SkeletonGraphic>();
	}

    // 스파인 이벤트 리스너 추가
    private void Start()
	{
		// Subscribed in Start, after Awake has filled anim or graphic; the handler runs for every
		// Spine event this skeleton raises.
		if (isSprite)   anim.state.Event += SpineSoundEvent;
        else            graphic.AnimationState.Event += SpineSoundEvent;
	}

    // 스파인 이벤트 발동 시 실행 메서드
    private void SpineSoundEvent(TrackEntry trackEntry, Spine.Event e)
    {
        string eventName = e.Data.Name;
        string[] events = System.Enum.GetNames(typeof(Events));

        // On the first exact, case-sensitive match, the sound stored under that name in
        // DinoSound.sound is played and the search stops.
        for (int i = 0; i < events.Length; i++)
        {
            if (events[i] == eventName)
            {
                Singleton<SoundManager>.singleton.SEPlay(DinoSound.sound[eventName]);
                return;
            }
        }
    }

    // 믹스모션 조정 함수
    public void SetMixDuration (float _duration = 0.2f)
    {
        // DefaultMix is the crossfade time Spine uses between animations with no specific mix set,
        // so it affects every later SetMotion and AddMotion here.
        if (isSprite)   anim.state.Data.DefaultMix = _duration;
        else            graphic.AnimationState.Data.DefaultMix = _duration;
    }

    #region Functions

    // 실행할 스파인 애니메이션 출력 
    public void SetMotion(motion _motionName, bool loop = true)
    {
        // Replaces whatever plays on track 0 at once; if the skeleton has no animation with this
        // name the call does nothing, so motions a dino lacks are skipped.
        if (isSprite)
        {
            if (anim.Skeleton.Data.FindAnimation(_motionName.ToString()) != null)
                anim.state.SetAnimation(0, _motionName.ToString(), loop);    //루프 재생 여부
        }
        else
        {
            if (graphic.SkeletonData.FindAnimation(_motionName.ToString()) != null)
                graphic.AnimationState.SetAnimation(0, _motionName.ToString(), loop);
        }
    }

    // 추가할 스파인 애니메이션 설정
    public void AddMotion(motion _motionName, bool loop = true, float mixDelay = 0f)
    {
        // Queues behind the current entry on track 0 instead of interrupting it, with mixDelay
        // passed as Spine's delay; an unknown name queues nothing.
        if (isSprite)
        {
            if (anim.skeleton.Data.FindAnimation(_motionName.ToString()) != null)
                anim.state.AddAnimation(0, _motionName.ToString(), loop, mixDelay);    //루프 재생 여부
        }
        else
        {
            if (graphic.SkeletonData.FindAnimation(_motionName.ToString()) != null)
                graphic.AnimationState.AddAnimation(0, _motionName.ToString(), loop, mixDelay);
        }   
    }

    // 현재 스파인 애니메이션이 특정 모션인지 비교
    public bool CompareCurrentMotion(motion _motion)
    {
        // Returns false when track 0 is empty; otherwise the playing animation's name must be a
        // motion member for the parse to succeed.
        if (isSprite)
        {
            if (anim.state.GetCurrent(0) != null)
            {
                if (_motion == (motion)System.Enum.Parse(typeof(motion), anim.state.GetCurrent(0).Animation.Name)) return true;
                else return false;
            }
            else return false;
        }
        else
        {
            if (graphic.AnimationState.GetCurrent(0) != null)
            {
                if (_motion == (motion)System.Enum.Parse(typeof(motion), graphic.AnimationState.GetCurrent(0).Animation.Name)) return true;
                else return false;
            }
            else return false;
        }
    }

    // 좌우반전
    public void FlipX()
    {
        // Toggles the mirror and negates the skeleton object's local x, e.g. 30 becomes -30, so an
        // offset character lands on the mirrored side of its parent; two calls restore both.
        if (isSprite) 
        {
            anim.skeleton.FlipX = !anim.skeleton.FlipX;

            Vector3 originPosition = anim.gameObject.transform.localPosition;
            anim.gameObject.transform.localPosition = new Vector3(originPosition.x * -1, originPosition.y, originPosition.z);
        }
        else           
        {
            graphic.Skeleton.FlipX = !graphic.Skeleton.FlipX;

            Vector3 originPosition = graphic.gameObject.transform.localPosition;
            graphic.gameObject.transform.localPosition = new Vector3(originPosition.x * -1, originPosition.y, originPosition.z);
        }
    }

    // 현재 좌우 반전 상태 얻기
    public bool GetFlipX()
    {
        if (isSprite)   return anim.skeleton.FlipX;
        else            return graphic.Skeleton.FlipX;
    }

    // 상하반전
    public void FlipY()
    {
        // Unlike FlipX, only the flag toggles and the local position is left unchanged.
        if (isSprite)   anim.skeleton.FlipY = !anim.skeleton.FlipY;
        else            graphic.Skeleton.FlipY = !graphic.Skeleton.FlipY;
    }

    // 현재 상하 반전 상태 얻기
    public bool GetFlipY()
    {
        if (isSprite)   return anim.skeleton.FlipY;
        else            return graphic.Skeleton.FlipY;
    }

    // 현재 모션 시간 반환
    public float GetCurrentMotionTime(float _extraTime = 0f)
    {
        // This throws when nothing plays on track 0. _extraTime is added to the duration.
        if (isSprite)   return anim.state.GetCurrent(0).Animation.Duration + _extraTime;
        else            return graphic.AnimationState.GetCurrent(0).Animation.Duration + _extraTime;
    }


    // 특정 모션 시간 반환하기
    public float FindMotionTime(motion _motionName)
    {
        // Returns the full duration in seconds, or 0 when no animation has that name, so 0 cannot
        // tell a missing motion from a zero-length one.
        if (isSprite)
        {
            if (anim.skeleton.Data.FindAnimation(_motionName.ToString()) != null)
                return anim.skeleton.Data.FindAnimation(_motionName.ToString()).Duration;
        }
        else
        {
            if (graphic.SkeletonData.FindAnimation(_motionName.ToString()) != null)
                return graphic.SkeletonData.FindAnimation(_motionName.ToString()).Duration;
        }

        return 0f;
    }

    // 스킨 있는지 검사하기
    public bool GetSkin(Skin _skin)
    {
        // Checks presence by name only; Skin.none looks for a skin literally named none, not the
        // default skin.
        if (isSprite)
        {
            if (anim.Skeleton.Data.FindSkin(_skin.ToString()) != null) return true;
        }
        else
        {
            if (graphic.SkeletonData.FindSkin(_skin.ToString()) != null) return true;
        }
        return false;
    }

    // 특정 스킨으로 교체
    public void SetSkin(Skin _skin)
    {
        // Skin.none falls back to the data's default skin; SetSlotsToSetupPose then resets slot
        // attachments so the previous skin's attachments are replaced.
        if (isSprite)
        {
            if (_skin != Skin.none) anim.Skeleton.SetSkin(_skin.ToString());
            else anim.skeleton.SetSkin(anim.skeleton.Data.DefaultSkin);

            anim.skeleton.SetSlotsToSetupPose();
        }
        else
        {
            if (_skin != Skin.none) graphic.Skeleton.SetSkin(_skin.ToString());
            else graphic.Skeleton.SetSkin(graphic.SkeletonData.DefaultSkin);

            graphic.Skeleton.SetSlotsToSetupPose();
        }

    }

    #endregion


    // 공격 모션 
    public void AttackMotion(int _motionNum)
    {
        // Move numbers are skin * 3 + slot: 0 to 2 base attacks, 3 to 5 skin 1, 6 to 8 skin 2, 9
        // to 11 skin 3; e.g. 7 plays S2_atk2. Other numbers start nothing new, but N_stand is
        // still queued.
        switch (_motionNum)
        {
            case 0:
                SetMotion(motion.N_atk1, false);
                break;
            case 1:
                SetMotion(motion.N_atk2, false);
                break;
            case 2:
                SetMotion(motion.N_atk3, false);
                break;
            case 3:
                SetMotion(motion.S1_atk1, false);
                break;
            case 4:
                SetMotion(motion.S1_atk2, false);
                break;
            case 5:
                SetMotion(motion.S1_atk3, false);
                break;
            case 6:
                SetMotion(motion.S2_atk1, false);
                break;
            case 7:
                SetMotion(motion.S2_atk2, false);
                break;
            case 8:
                SetMotion(motion.S2_atk3, false);
                break;
            case 9:
                SetMotion(motion.S3_atk1, false);
                break;
            case 10:
                SetMotion(motion.S3_atk2, false);
                break;
            case 11:
                SetMotion(motion.S3_atk3, false);
                break;
        }

        // The looping stand is queued behind the one-shot move, so the character returns to idle
        // when it ends.
        AddMotion(motion.N_stand, true);
    }

    // 스매쉬 모션
    public void SmashMotion(int _motionNum)
    {
        // Slot 0 of each skin is its atk4; slot 1 exists only on the base skin as N_atk5, matching
        // BattleSelect, which offers it only for skin 0. E.g. 6 plays S2_atk4, while 4 matches no
        // case.
        switch (_motionNum)
        {
            case 0:
                SetMotion(motion.N_atk4, false);
                break;
            case 1:
                SetMotion(motion.N_atk5, false);
                break;
            case 3:
                SetMotion(motion.S1_atk4, false);
                break;
            case 6:
                SetMotion(motion.S2_atk4, false);
                break;
            case 9:
                SetMotion(motion.S3_atk4, false);
                break;
        }

        AddMotion(motion.N_stand, true);
    }

    // 방어 모션
    public void DefenceMotion(int _motionNum)
    {
        // Slot 0 of each skin is its defence and slot 1 its dash, so valid numbers are 0, 1, 3, 4,
        // 6, 7, 9 and 10; e.g. 10 plays S3_dash.
        switch (_motionNum)
        {
            case 0:
                SetMotion(motion.N_def, false);
                break;
            case 1:
                SetMotion(motion.N_dash, false);
                break;
            case 3:
                SetMotion(motion.S1_def, false);
                break;
            case 4:
                SetMotion(motion.S1_dash, false);
                break;
            case 6:
                SetMotion(motion.S2_def, false);
                break;
            case 7:
                SetMotion(motion.S2_dash, false);
                break;
            case 9:
                SetMotion(motion.S3_def, false);
                break;
            case 10:
                SetMotion(motion.S3_dash, false);
                break;
        }
        
        AddMotion(motion.N_stand, true);
    }
}
