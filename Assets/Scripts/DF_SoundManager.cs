/*
 * Plays the game's music and sound effects through a single AudioSource. Music and sound switches
 * are read from PlayerPrefs in Start and can be changed later with the setters. PlaySound maps
 * command strings to clips: effect commands play a one-shot only when sound is on, and the
 * "Hijacking" and "BossStage" commands loop a new track only when music is on. Unknown commands do
 * nothing. Update repeats the heartbeat clip while it is switched on.
 */
using UnityEngine;

public class DF_SoundManager : MonoBehaviour 
{
    public AudioSource Source;

    /// <summary>
    /// The track that PlayBGM loops; it starts as BGM and is replaced by the boss theme on
    /// "BossStage".
    /// </summary>
    public AudioClip CurBGM;

    public AudioClip BGM;
    public AudioClip ShootArrow;
    public AudioClip ShootBomb;
    public AudioClip ShootIce;
    public AudioClip ShootThunder;
    public AudioClip HitArrow;
    public AudioClip HitBomb;
    public AudioClip MonsterDie;
    public AudioClip ConstructTower;
    public AudioClip UpTower;
    public AudioClip Fail;
    public AudioClip Meteo;
    public AudioClip HeroAttack;
    public AudioClip InvadorDamage;
    public AudioClip StageFailed;
    public AudioClip StageClear;
    public AudioClip HijackingPrincess;
    public AudioClip HearBeat;
    public AudioClip TheamaBoss;

    public AudioClip SwordSpecial;
    public AudioClip MorningStarSpecial;
    public AudioClip HammerSpecial;
    // Special Skill

    public AudioClip WheelwindSound;
    public AudioClip HardBlowSound;
    public AudioClip BattleCrySound;
    public AudioClip EarthShakeSound;

	void Start () 
    {
        // PlayerPrefs.GetInt returns 0 for a missing key, so on a first run music and sound both
        // count as off.
        m_MusicState = PlayerPrefs.GetInt("DF_Music");
        m_SoundState = PlayerPrefs.GetInt("DF_Sound");
        CurBGM = BGM;
        PlayBGM();
	}
    bool bHeartBeat;
    float fHearBeatTime;
    void Update()
    {
        if (bHeartBeat)
        {
            // The clip plays whenever the timer is exactly 0, which is set by "HearBeatOn" and by
            // the wrap below. This gives one beat per second.
            if (fHearBeatTime == 0.0f)
            {
                Source.PlayOneShot(HearBeat);
            }
            fHearBeatTime += Time.deltaTime;
            if (fHearBeatTime >= 1.0f)
            {
                fHearBeatTime = 0.0f;
            }
        }
    }

    /// <summary>
    /// 1 means enabled; any other value silences the matching branch below.
    /// </summary>
    private int m_MusicState;
    private int m_SoundState;

    public void PlaySound( string strCommand)
    {

        // Every branch is checked in turn, not as an else-if chain. A command matching none of
        // them plays nothing.
        if (strCommand == "ShootArrow")
        {
            if (m_SoundState == 1)
            {
                Source.PlayOneShot(ShootArrow);
            }
        }
        if (strCommand == "HitArrow")
        {
            if (m_SoundState == 1)
            {
                Source.PlayOneShot(HitArrow);
            }
        }
        if (strCommand == "MonsterDie")
        {
            if (m_SoundState == 1)
            {
                Source.PlayOneShot(MonsterDie);
            }
        }
        if (strCommand == "ConstructTower")
        {
            if (m_SoundState == 1)
            {
                Source.PlayOneShot(ConstructTower);
            }
        }
        if (strCommand == "UpTower")
        {
            if (m_SoundState == 1)
            {
                Source.PlayOneShot(UpTower);
            }
        }
        // Arrow

        if (strCommand == "HitBomb")
        {
            if (m_SoundState == 1)
            {
                Source.PlayOneShot(HitBomb);
            }
        }
        if (strCommand == "ShootBomb")
        {
            if (m_SoundState == 1)
            {
                Source.PlayOneShot(ShootBomb);
            }
        }

        // Bomb


        if (strCommand == "ShootIce")
        {
            if (m_SoundState == 1)
            {
                Source.PlayOneShot(ShootIce);
            }
        }
        // Ice
        if (strCommand == "Fail")
        {
            if (m_SoundState == 1)
            {
                Source.PlayOneShot(Fail);
            }
        }
        // Spell
        if (strCommand == "StageFailed")
        {
            if (m_SoundState == 1)
            {
                Source.PlayOneShot(StageFailed);
            }
        }
        if (strCommand == "StageClear")
        {
            if (m_SoundState == 1)
            {
                Source.PlayOneShot(StageClear);
            }
        }
        if (strCommand == "ShootThunder")
        {
            if (m_SoundState == 1)
            {
                Source.PlayOneShot(ShootThunder);
            }
        }
        if (strCommand == "Meteo")
        {
            if (m_SoundState == 1)
            {
                Source.PlayOneShot(Meteo);
            }
        }
        if (strCommand == "HeroAttack")
        {
            if (m_SoundState == 1)
            {
                Source.PlayOneShot(HeroAttack);
            }
        }
        if (strCommand == "InvadorDamage")
        {
            if (m_SoundState == 1)
            {
                Source.PlayOneShot(InvadorDamage);
            }
        }

        if (strCommand == "Hijacking")
        {
            if (m_MusicState == 1)
            {
                StopBGM();
                // The hijacking track does not change CurBGM, so a later PlayBGM goes back to the
                // previous track.
                Source.clip = HijackingPrincess;
                Source.loop = true;
                Source.Play();
            }

        }
        if (strCommand == "HearBeatOn")
        {
            if (m_SoundState == 1)
            {
                bHeartBeat = true;
                fHearBeatTime = 0.0f;
            }
        }
        if (strCommand == "HearBeatOff")
        {
            // Switching the heartbeat off is not gated on the sound setting, so it stops even when
            // sound is disabled.
            bHeartBeat = false;
        }

        if (strCommand == "BossStage")
        {
            if (m_MusicState == 1)
            {
                StopBGM();
                // Setting CurBGM makes any later PlayBGM resume the boss theme instead of the
                // normal BGM.
                CurBGM = TheamaBoss;
                Source.clip = TheamaBoss;
                Source.loop = true;
                Source.Play();
            }

        }

        if (strCommand == "WheelWind")
        {
            if (m_SoundState == 1)
            {
                Source.PlayOneShot(WheelwindSound);
            }
        }

        if (strCommand == "HardBlow")
        {
            if (m_SoundState == 1)
            {
                Source.PlayOneShot(HardBlowSound);
            }
        }
        if (strCommand == "BattleCry")
        {
            if (m_SoundState == 1)
            {
                Source.PlayOneShot(BattleCrySound);
            }
        }
        if (strCommand == "EarthShake")
        {
            if (m_SoundState == 1)
            {
                Source.PlayOneShot(EarthShakeSound);
            }
        }


        if (strCommand == "Sword")
        {
            if (m_SoundState == 1)
            {
                Source.PlayOneShot(SwordSpecial);
            }
        }
        if (strCommand == "Hammer")
        {
            if (m_SoundState == 1)
            {
                Source.PlayOneShot(HammerSpecial);
            }
        }
        if (strCommand == "MorningStar")
        {
            if (m_SoundState == 1)
            {
                Source.PlayOneShot(MorningStarSpecial);
            }
        }



    }


    public void PlayBGM(  )
    {
        if (m_MusicState == 0)
        {
            return;
        }

        // Replaces whatever clip is loaded, including the hijacking track.
        Source.clip = CurBGM;
        Source.loop = true;
        Source.Play();
    }
    public void StopBGM()
    {
        // Only the clip and playback are reset; CurBGM keeps its value.
        Source.clip = BGM;
        Source.Stop();
    }


    public void SetMusicState(int iData)
    {
        // Only stores the flag. Music already playing continues until StopBGM is called, and
        // PlayBGM is needed to restart it.
        m_MusicState = iData;
    }

    public void SetSoundState(int iData)
    {
        m_SoundState = iData;
    }


}
