/*
 * Plays looping lobby music and one-shot click and level-up sounds through one AudioSource, each
 * gated by an on/off setting read from PlayerPrefs at start.
 */
using UnityEngine;

public class DF_Lobby_SoundManager : MonoBehaviour
{
    public AudioSource MySndSource = null;

    public AudioClip[] BGM_List = null;

    public AudioClip Click = null;
    public AudioClip LvUp = null;

    private int m_BGM_Count = 0;

    private int m_MusicState = 0;
    private int m_SoundState = 0;

	// Use this for initialization
	void Start () 
    {
        // GetInt returns 0 for a key never saved, and 0 means off, so music and effects stay
        // silent until a nonzero value is stored.
        m_MusicState = PlayerPrefs.GetInt("DF_Music");
        m_SoundState = PlayerPrefs.GetInt("DF_Sound");

        foreach (AudioClip CurClip in BGM_List)
        {
            m_BGM_Count++;
        }

        PlayBGM();
	}
	
	// Update is called once per frame
	void Update () 
    {
	    
	}

    void PlayBGM()
    {
        if (m_MusicState == 0)
        {
            return;
        }

        int iRand = 0;

        MySndSource.clip = BGM_List[iRand];
        MySndSource.loop = true;
        MySndSource.Play();
    }

    public void OnClick()
    {
        if (m_SoundState == 0)
        {
            return;
        }

        MySndSource.PlayOneShot(Click);
    }

    public void HeroLvUp()
    {
        if (m_SoundState == 0)
        {
            return;
        }

        MySndSource.PlayOneShot(LvUp);
    }
}
