/*
 * Plays the game scene's sounds through two sources. bgMusic has its clip swapped and restarted
 * for each track. effect plays one-shot clips that can overlap.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    public static SoundManager _sound;
    public AudioSource bgMusic, effect;
    public AudioClip bgMusic1, endBgMusic, loseMusic, buttonClick, levelUp;
    public AudioClip hit_Character1, hit_Character2, hit_Character3, enemy4_appear, enemy8_appear, attack_Enemy5;

    void Awake()
    {
        _sound = this;
    }

    public void PlayBgMusic1()
    {
        // Setting the clip and calling Play starts the new track from the beginning and cuts off
        // the previous one.
        bgMusic.clip = bgMusic1;
        bgMusic.Play();
    }

    public void PlayEndBgMusic()
    {
        bgMusic.clip = endBgMusic;
        bgMusic.Play();
    }

    /// <summary>
    /// PlayOneShot leaves effect's clip unchanged, so these sounds can play over one another.
    /// </summary>
    public void PlayLoseMusic() { effect.PlayOneShot(loseMusic); }

    public void PlayButtonClick() { effect.PlayOneShot(buttonClick); }

    public void PlayLevelUp() { effect.PlayOneShot(levelUp); }

    public void PlayHit_Character1() { effect.PlayOneShot(hit_Character1); }

    public void PlayHit_Character2() { effect.PlayOneShot(hit_Character2); }

    public void PlayHit_Character3() { effect.PlayOneShot(hit_Character3); }

    public void PlayEnemy4_appear() { effect.PlayOneShot(enemy4_appear); }

    public void PlayEnemy8_appear() { effect.PlayOneShot(enemy8_appear); }

    public void PlayAttack_Enemy5() { effect.PlayOneShot(attack_Enemy5); }
}
