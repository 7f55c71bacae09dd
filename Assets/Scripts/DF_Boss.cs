/*
 * Runs a boss monster's timed skills every frame: a wait/cast cycle that freezes all towers, plus
 * separate stun, fear, energy-burn and mana-burn cycles aimed at the hero in range. While a skill
 * is casting, it sets m_bMoveSleep on m_MyRoot's DF_Monster so the boss stands still, and it
 * clears the flag when the cast lands or is dropped. The trigger callbacks keep Hero pointing at a
 * hero-layer collider inside the boss's trigger, and hero skills drop their cast with no effect if
 * Hero becomes null. All cycles share the one m_bMoveSleep flag, so any skill that finishes
 * releases movement even if another is still casting.
 */
using UnityEngine;

public class DF_Boss : MonoBehaviour {

	enum BOSS_STATE
	{
		BS_WAIT,
		BS_CAST,
	};
	
	/// <summary>
	/// Only the frozen-tower cycle uses this; the other skills each keep their own bool cast flag.
	/// </summary>
	BOSS_STATE m_MyState;
	
	public GameObject m_MyRoot;
	
	public bool m_bFrozenTower;
	/// <summary>
	/// Seconds counted in BS_WAIT; once it reaches m_fSkill_FT_Time the cast begins and this resets
	/// to zero.
	/// </summary>
	float m_fSkill_FT_Delay;
	public float m_fSkill_FT_Time=5.0f;
	public float m_fCast_FT_Time=2.0f;
	
	public bool m_bFear;
	public float m_fFearKeepTime;
	bool m_bFearCast;
	public float m_fFearCastTime;
	float m_fFearCurCastTime;
	public float m_fFearWaitTime;
	float m_fFearCurWaitTime;
	public float m_fFearDelayTime;
	float m_fFearCurDelayTime;
	
	public bool m_bSturn;
	public float m_fSturnKeepTime;
	bool m_bSturnCast;
	public float m_fSturnCastTime;
	float m_fSturnCurCastTime;
	public float m_fSturnDelayTime;
	float m_fSturnCurDelayTime;
	
	public bool m_bBurnEnergy;
	public float m_BE_DelayTime;
	public float m_BE_CastTime;
	public float m_BurnEnergyValue;
	bool m_bBE_Cast;
	float m_BE_CurDelay;
	float m_BE_CurCast;
	
	public bool m_bBurnMana;
	public float m_BM_DelayTime;
	public float m_BM_CastTime;
	public float m_BurnManaValue;
	bool m_bBM_Cast;
	float m_BM_CurDelay;
	float m_BM_CurCast;
		
	/// <summary>
	/// Seconds spent in BS_CAST for the frozen-tower skill only.
	/// </summary>
	float m_fCastingTime;
	
	//-------------------------------
	public GameObject[]	TowerList;
	/// <summary>
	/// Set and cleared by the trigger callbacks; null means no hero is in range, and any pending
	/// hero skill is abandoned.
	/// </summary>
	public GameObject	Hero;

	//-------------------------------
	// Use this for initialization
	void Start () {
		m_MyState = BOSS_STATE.BS_WAIT;
		
  		// Needs a scene object named SoundManager that carries a DF_SoundManager.
  		GameObject.Find( "SoundManager" ).GetComponent<DF_SoundManager>().PlaySound( "BossStage" );
	}
	
	// Update is called once per frame
	void Update () {
			
		if (m_bFrozenTower == true)
		{
  			switch (m_MyState)
  			{
  			case BOSS_STATE.BS_WAIT :
   				m_fSkill_FT_Delay += Time.deltaTime;
   				// Example: with the default 5 s, the boss walks for about five seconds, then stops
   				// to cast.
   				if (m_fSkill_FT_Delay >= m_fSkill_FT_Time)
   				{
    					m_fSkill_FT_Delay = 0.0f;
    					m_MyState = BOSS_STATE.BS_CAST;
						m_MyRoot.GetComponent<DF_Monster>().m_bMoveSleep=true;
   				}
   				break;
  			case BOSS_STATE.BS_CAST :
   				m_fCastingTime += Time.deltaTime;
   				if (m_fCastingTime >= m_fCast_FT_Time)
   				{
    					m_fCastingTime = 0.0f;  					
    					// Towers freeze only after the boss has stood still for the full
    					// m_fCast_FT_Time (default 2 s).
    					CastFrozenTower();
    					m_MyState = BOSS_STATE.BS_WAIT;
						m_MyRoot.GetComponent<DF_Monster>().m_bMoveSleep=false;
   				}
   				break;
  			}
		}
		
		if (m_bSturn == true)
		{
			if( m_bSturnCast == true )
			{
				if( Hero == null )
				{
					// The hero left during the cast, so the stun is dropped and movement resumes.
					m_fSturnCurCastTime = 0;
					m_bSturnCast = false;					
					m_MyRoot.GetComponent<DF_Monster>().m_bMoveSleep=false;
				}
				else
				{
					m_fSturnCurCastTime += Time.deltaTime;
					
					if (m_fSturnCurCastTime >= m_fSturnCastTime)
					{
						m_fSturnCurCastTime = 0;
						m_bSturnCast = false;	
						m_MyRoot.GetComponent<DF_Monster>().m_bMoveSleep=false;
						
						Hero.GetComponent<DF_HeroCtrl>().OnSturn( m_fSturnKeepTime );				
					}	
				}
			}
			else if( m_fSturnCurDelayTime == 0 )
			{
				// A zero cooldown means the stun is ready: the cast starts and the cooldown
				// reloads. The cooldown only ticks while no cast runs, so one cycle lasts cast
				// time plus delay time, and the first stun starts on the very first frame.
				m_fSturnCurDelayTime = m_fSturnDelayTime; 	
				m_bSturnCast = true;		
				m_MyRoot.GetComponent<DF_Monster>().m_bMoveSleep=true;
			}		
			else
			{			
				m_fSturnCurDelayTime -= Time.deltaTime;
				// Clamped to exactly zero so the equality test above succeeds on the next frame.
				if( m_fSturnCurDelayTime < 0 )
				{
					m_fSturnCurDelayTime = 0;
				}						
			}	
		}
		
		if (m_bFear == true)
		{
			if( m_bFearCast == true )
			{
				if( Hero == null )
				{
					m_fFearCurCastTime = 0;
					m_bFearCast = false;
					m_MyRoot.GetComponent<DF_Monster>().m_bMoveSleep=false;
				}
				else
				{
					m_fFearCurCastTime += Time.deltaTime;
					
					if (m_fFearCurCastTime >= m_fFearCastTime)
					{
						m_fFearCurCastTime = 0;
						m_bFearCast = false;
						m_MyRoot.GetComponent<DF_Monster>().m_bMoveSleep=false;

						Hero.GetComponent<DF_HeroCtrl>().OnFear( m_fFearKeepTime );
					}		
				}
			}
			else if( m_fFearCurDelayTime == 0 )
			{
				// Unlike stun, fear also waits m_fFearWaitTime after the cooldown ends, so one
				// cycle is delay, then wait, then cast.
				m_fFearCurWaitTime += Time.deltaTime;
				
				if( m_fFearCurWaitTime >= m_fFearWaitTime )
				{
					m_fFearCurWaitTime = 0;
					
					m_fFearCurDelayTime = m_fFearDelayTime; 	
					m_bFearCast = true;		
					m_MyRoot.GetComponent<DF_Monster>().m_bMoveSleep=true;
				}
			}
			else
			{
				m_fFearCurDelayTime -= Time.deltaTime;
				if( m_fFearCurDelayTime < 0 )
				{
					m_fFearCurDelayTime = 0;
				}						
			}
		}
		
		
		if( m_bBurnEnergy == true )
		{
			if( m_bBE_Cast == true )
			{
				if( Hero == null )
				{
					m_BE_CurCast = 0;
					m_bBE_Cast = false;	
					m_MyRoot.GetComponent<DF_Monster>().m_bMoveSleep=false;
				}
				else
				{
					m_BE_CurCast += Time.deltaTime;
					
					if( m_BE_CurCast >= m_BE_CastTime )
					{
						m_BE_CurCast = 0.0f;
						m_bBE_Cast = false;
						m_MyRoot.GetComponent<DF_Monster>().m_bMoveSleep=false;
						
						Hero.GetComponent<DF_HeroCtrl>().OnEnergyBurn(m_BurnEnergyValue);
					}
				}
			}
			else
			{
				// Energy and mana burn count their delay up from zero, and only between casts.
				// Example: a delay of 4 and a cast of 1 give one burn about every 5 seconds.
				m_BE_CurDelay += Time.deltaTime;
				
				if( m_BE_CurDelay >= m_BE_DelayTime )
				{
					m_bBE_Cast = true;
					m_BE_CurDelay = 0.0f;
					m_MyRoot.GetComponent<DF_Monster>().m_bMoveSleep=true;
				}
			}
		}
		
		
		
		
		// Mana burn follows the same cycle as energy burn, with its own timers and flag.
		if( m_bBurnMana == true )
		{
			if( m_bBM_Cast == true )
			{
				if( Hero == null )
				{
					m_BM_CurCast = 0;
					m_bBM_Cast = false;	
					m_MyRoot.GetComponent<DF_Monster>().m_bMoveSleep=false;
				}
				else
				{
					m_BM_CurCast += Time.deltaTime;
					
					if( m_BM_CurCast >= m_BM_CastTime )
					{
						m_BM_CurCast = 0.0f;
						m_bBM_Cast = false;
						m_MyRoot.GetComponent<DF_Monster>().m_bMoveSleep=false;
						
						Hero.GetComponent<DF_HeroCtrl>().OnManaBurn(m_BurnManaValue);
					}
				}
			}
			else
			{
				m_BM_CurDelay += Time.deltaTime;
				
				if( m_BM_CurDelay >= m_BM_DelayTime )
				{
					m_bBM_Cast = true;
					m_BM_CurDelay = 0.0f;
					m_MyRoot.GetComponent<DF_Monster>().m_bMoveSleep=true;
				}
			}
		}
		
		
		
	}
	
	void CastFrozenTower()
  	{
		// Finds the tower root by its scene name; this local variable hides the TowerList field.
		GameObject TowerList = GameObject.Find( "TowerList" );
		
		TowerList.GetComponent<DF_TowerListManager>().Frozen();
  	}

 	void OnTriggerEnter(Collider Other)
  	{
   		// Any hero entering replaces the current target.
   		if(Other.gameObject.layer == LayerMask.NameToLayer("Hero"))
   		{
    			Hero = Other.gameObject;
   		}
		
		if(Other.gameObject.layer == LayerMask.NameToLayer("Tower"))
		{
		}
		
  	}//Player를 Target으로 설정


  	void OnTriggerStay(Collider Other)
  	{
   		// Only fills an empty target, so a hero still inside is picked up again after another
   		// hero's exit cleared Hero.
   		if(Hero == null)
   		{
    			if(Other.gameObject.layer == LayerMask.NameToLayer("Hero"))
    			{
    	 			Hero = Other.gameObject;
    			}
   		}
		
		if(Other.gameObject.layer == LayerMask.NameToLayer("Tower"))
		{			
		}

  	}

 	void OnTriggerExit(Collider Other)
  	{
   		if(Other.gameObject.layer == LayerMask.NameToLayer("Hero"))
   		{
    			// Clears the target whichever hero leaves, even one that is not Hero.
    			Hero = null;
   		}
		
		if(Other.gameObject.layer == LayerMask.NameToLayer("Tower"))
		{			
		}
		
  	}
}
