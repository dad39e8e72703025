/*
 * Egg-opening sequence run as a coroutine that the caller must start. The egg tween opens first.
 * After 0.8 s the drop and charge sounds play along with the stomp dust and line particles. After
 * another 1.4 s come the smoke sound, every dust burst and the egg1 and egg2 tweens. After a last
 * 0.75 s the completion sound and open particle play. WaitForSeconds uses scaled time, so the
 * whole 2.95 s sequence stretches or shrinks with Time.timeScale.
 */
using UnityEngine;
using System.Collections;

public class GachaEgg : MonoBehaviour
{
    public EasyTween thisTween;
    public EasyTween egg1Tween;
    public EasyTween egg2Tween;

    [Space]
    public ParticleSystem eggLineParticle;
    public ParticleSystem[] dustPaticles;

    [Space]
    public ParticleSystem openParticle;
    public ParticleSystem stompDustPaticles1;
    public ParticleSystem stompDustPaticles2;

    [Space]
    public AudioClip effecDrop;
    public AudioClip effecOpenSmoke;
    public AudioClip effecComplete;
    public AudioClip effecCharge;

    public IEnumerator IEEggOpen()
    {
        thisTween.OpenCloseObjectAnimation(); 
        yield return new WaitForSeconds(0.8f);
        Singleton<SoundManager>.singleton.SEPlay(effecDrop);
        Singleton<SoundManager>.singleton.SEPlay(effecCharge);
        stompDustPaticles1.Play();
        stompDustPaticles2.Play();
        eggLineParticle.Play();
       

        yield return new WaitForSeconds(1.4f);
        Singleton<SoundManager>.singleton.SEPlay(effecOpenSmoke);

        for(int i =0; i < dustPaticles.Length; i++)
        {
            dustPaticles[i].Play();
        }
        egg1Tween.OpenCloseObjectAnimation();
        egg2Tween.OpenCloseObjectAnimation();

        yield return new WaitForSeconds(0.75f);
        Singleton<SoundManager>.singleton.SEPlay(effecComplete);
        openParticle.Play();
    }
}
