/*
 * Spawns one path's invaders, wave by wave. SetInfo loads a wave's monster codes and multipliers
 * into its DF_WaveSetInfo. OnStart arms the current wave, and Update then spawns one invader every
 * MyCreatTime seconds, parenting it under m_InvadorList with path MyPathNum from the parent's
 * DF_MonsterManager. When the wave's TotalCount reaches zero, spawning stops and m_iCurWave
 * advances, so each later wave needs another OnStart.
 */
using UnityEngine;

public class DF_WavePath : MonoBehaviour {

	public int MyPathNum;
		
	public GameObject m_InvadorList;
	
	public int TotalWaveCount;
	public GameObject[] MyWaveList;
	
	public bool m_bStart;
	
	public int m_iCurWave;
	public int m_iCurInvader;
	public float m_CurCreateTime;
	
	private int m_iPlayMode;
	private int m_iPlayStage;
	
	// Use this for initialization
	void Start () {
		m_iCurWave = 0;
		m_iCurInvader = 0;
		
		m_iPlayMode = GameObject.Find("DF_DataBase").GetComponent<DF_DataBase>().GetCurMode();
		m_iPlayStage = GameObject.Find("DF_DataBase").GetComponent<DF_DataBase>().iStartStageNum;
	}
	
	// Update is called once per frame
	void Update () {
		
		if( m_bStart )
		{
			m_CurCreateTime -= Time.deltaTime;
			if( m_CurCreateTime <= 0 )
			{
				// The interval reloads before spawning, so the first invader appears one full
				// interval after OnStart.
				m_CurCreateTime = m_CurCreateTime = MyWaveList[m_iCurWave].GetComponent<DF_WaveSetInfo>().MyCreatTime;				
				
				int iMonCode = -1;
				float HpUp = 1;
				float GoldUp = 1;
				float SpeedUp = 1;
				float DropUp = 1;
				
				if( MyWaveList[m_iCurWave].GetComponent<DF_WaveSetInfo>().TotalCount >0 )
				{
				// Codes are read in list order. A negative entry uses up one interval without
				// spawning and does not lower TotalCount.
				iMonCode = MyWaveList[m_iCurWave].GetComponent<DF_WaveSetInfo>().InvaderList[m_iCurInvader++];
				
				HpUp = MyWaveList[m_iCurWave].GetComponent<DF_WaveSetInfo>().IncreaseHp;
				GoldUp = MyWaveList[m_iCurWave].GetComponent<DF_WaveSetInfo>().IncreaseGold;
				SpeedUp = MyWaveList[m_iCurWave].GetComponent<DF_WaveSetInfo>().IncreaseSpeed;		
				DropUp = MyWaveList[m_iCurWave].GetComponent<DF_WaveSetInfo>().IncreaseDrop;
				}
				else
				{
					// A wave with no count left spawns nothing and just moves on to the next wave.
					m_iCurWave++;
					m_bStart = false;
				}
				
				if( iMonCode >= 0 )
				{
				// Example: code 3 loads the Resources prefab New Unit/Invader3.
				string MonType = "New Unit/Invader" + iMonCode;
				GameObject Monster = Instantiate( Resources.Load( MonType ) ) as GameObject;
				
				Monster.transform.parent = m_InvadorList.transform;
				Monster.name = "Invador";
				Monster.GetComponent<DF_Monster>().m_MyManager = transform.parent.gameObject.GetComponent<DF_MonsterManager>();
				// MyPathNum is 1-based: path 1 uses MyPathList[0].
				Monster.GetComponent<DF_Monster>().SetPathManager( transform.parent.gameObject.GetComponent<DF_MonsterManager>().MyPathList[MyPathNum-1].GetComponent<DF_PathManager>() );

				
				Monster.GetComponent<DF_Monster>().SetIncrease( HpUp, GoldUp , SpeedUp, DropUp );
				
				m_InvadorList.GetComponent<DF_InvadorListManager>().m_iTotalCount++;		
				MyWaveList[m_iCurWave].GetComponent<DF_WaveSetInfo>().TotalCount--;
				
				if( MyWaveList[m_iCurWave].GetComponent<DF_WaveSetInfo>().TotalCount == 0 )
				{
					m_bStart = false;
					m_iCurWave++;
				}
					
				// Mode 1 adds hard-mode scaling based on the starting stage number.
				if( m_iPlayMode == 1 )
				{
					Monster.GetComponent<DF_Monster>().SetHardMode(m_iPlayStage);
				}
				}
				
			}
		}		
	}
		
	
	public void SetInfo( int iWaveNum, int[] ListData, float CreateTime, float HpUp,float GoldUp,float SpeedUp,float DropUp )
	{
		TotalWaveCount++;
			
		// iWaveNum is 1-based too; TotalWaveCount counts calls, not distinct waves.
		MyWaveList[iWaveNum-1].GetComponent<DF_WaveSetInfo>().SetData( ListData, CreateTime, HpUp, GoldUp, SpeedUp, DropUp );
		
	}
	

	public void OnStart()
	{
		m_bStart = true;
		m_CurCreateTime = MyWaveList[m_iCurWave].GetComponent<DF_WaveSetInfo>().MyCreatTime;
		
		// Restart reading from the start of the current wave's invader list.
		m_iCurInvader = 0;
		
		Debug.Log(m_iCurWave);
	}	
	

}
