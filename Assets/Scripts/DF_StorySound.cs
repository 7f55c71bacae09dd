/*
 * Loops one of several story music tracks, picked by index. Nothing plays when the music
 * preference read from PlayerPrefs is 0.
 */
using UnityEngine;

public class DF_StorySound : MonoBehaviour 
{
    public AudioSource Source;

    public AudioClip[] BGM;

	void Start () 
    {
        m_MusicState = PlayerPrefs.GetInt("DF_Music");
        m_SoundState = PlayerPrefs.GetInt("DF_Sound");
	}

	void Update () 
    {
	
	}

    private int m_MusicState;
    private int m_SoundState;


    public void PlayBGM(int iNum)
    {
        if (m_MusicState == 0)
        {
            return;
        }

        // iNum must be a valid index into the BGM array.
        Source.clip = BGM[iNum];
        Source.loop = true;
        Source.Play();
    }







}
