/*
 * Runs the princess's three situations. At home she plays an idle clip at random intervals. Once a
 * monster takes her, she is pinned each frame to the carrier with a fixed offset. After release
 * she walks forward along the carrier's path one segment at a time, and her facing clip is picked
 * from the movement direction. All updates stop while the UI reports game over.
 */
using UnityEngine;

public class DF_Princess : MonoBehaviour 
{
	enum PRINCESS_STATE // 모바일에 공주 이동 가능하니 놔둡니다.
	{
		PS_MOVE,
		PS_HOME,
		PS_FOLLOWDELAY,
	}
	
	
	public GameObject m_goFollow; // 이동중이거나 멈춰잇는 유닛

	private Vector3 m_MyOrgPos;
	private bool m_bFollow;
	
	public DF_Castle m_MyCatsle;
	public DF_PathManager m_MyPath;
	
	private float			m_fDist;
	private int				m_iMoveDir;
	
	private int				m_iCurPath; // 근처path
	
	private Vector3			m_vTarget;
	private Vector3			m_vDir;
	
	private int				m_iDir;
	private float			m_fSpeed;
	
	
	private PRINCESS_STATE	m_MyPS;
	private float 			m_fFollowDelay;
	
	public TestPlayUI		m_MyUI;
	
	public DF_SoundManager	m_MySndMng;
	
	private float			m_fBoringTime;
	
	void Start () 
	{
		m_MySndMng = GameObject.Find("SoundManager").GetComponent<DF_SoundManager>();
		
		m_MyOrgPos	 = transform.position;
		
		m_MyPS		 = PRINCESS_STATE.PS_HOME;
		// Sets the idle timer, in seconds, until the next "Boring" clip.
		m_fBoringTime = Random.Range(2.0f, 5.0f);
		
		if(Screen.width == 960 && Screen.height == 640)
		{
			transform.localScale = new Vector3(1.5f,1.0f,1.5f);
		}
	}
	
	void Update () 
	{
		if(m_MyUI.m_bGameOver)
		{
			return;
		}
		
		if(m_bFollow)
		{
			if( m_MyPS == PRINCESS_STATE.PS_MOVE )
			{	// 따라가기
				
				// While carried she sits at the carrier's position plus (0.4, 2, 1).
				Vector3 vTarget = m_goFollow.transform.position; 
				vTarget.y += 2.0f;
				vTarget.z += 1.0f;
				vTarget.x += 0.4f;
				transform.position = vTarget;
			
			}
		}
		else // 안잡혣을때는 자유
		{
			// 이동중이면 패스에 따라 움직이기
			if( m_MyPS == PRINCESS_STATE.PS_MOVE )
			{
				PathCheck();
			}
			else
			{
				m_fBoringTime -= Time.deltaTime;
				if(m_fBoringTime <= 0.0f)
				{
					GetComponent<PackedSprite>().PlayAnim("Boring");
					m_fBoringTime = Random.Range(2.0f, 5.0f);
				}
			}
		}
	}
	
	//공주 이동지시
	public void ReleasePrincess(int iCurPath, Vector3 vPos, int iMoveDir)
	{
		Debug.Log("Release Princess");
		m_fSpeed = 1.0f;
		m_MyPS = PRINCESS_STATE.PS_MOVE;
		m_bFollow = false;
		
		// If the carrier was heading backward, the segment starts one index lower so she still
		// walks forward. For example, a backward carrier at 4 gives segment 3 to 4, while a
		// forward carrier at 4 gives segment 4 to 5.
		if(iMoveDir == -1)
			m_iCurPath 	  = (iCurPath-1); 
		else
			m_iCurPath 	  = iCurPath; 
		
		
		m_iMoveDir	  = 1; // 보낼때는 정방향이다.
		m_vTarget	  = m_MyPath.GetPosition(m_iCurPath+m_iMoveDir);
		
		Vector3 vOrg = m_MyPath.GetPosition(m_iCurPath);
		vOrg.y = m_vTarget.y;		
		// m_vDir is half the segment vector. PathCheck moves by m_vDir for each unit of m_fDist it
		// consumes.
		m_vDir		  = (m_vTarget - vOrg)/2;
		
		SetAnimation();
		
		vPos.y = m_vTarget.y; 
		// 위치설정
		transform.position = vPos;
		
		vOrg = transform.position;
		vOrg.y = m_vTarget.y;
		
		// Here m_fDist is the world distance from the release point to the target, while SetPath
		// uses a fixed 2.
		m_fDist		  = Vector3.Distance(m_vTarget, vOrg);
		
		
		// Clears the cached facing so the next SetAnimation call replays a clip unless the
		// direction is diagonal.
		m_iDir		  = -1;
		
		SetAnimation();
	}

	public void Follow(GameObject goFollow, bool bField)
	{	
		// Only a grab from home plays the hijack sound and costs a life. Re-grabbing her while she
		// walks skips both.
		if(m_MyPS == PRINCESS_STATE.PS_HOME)
		{
			m_MySndMng.PlaySound("Hijacking");
			m_MyUI.StealLife();
		}
		
		m_bFollow = true;
		m_goFollow = goFollow;
		
		m_MyPS = PRINCESS_STATE.PS_MOVE;
		m_goFollow.GetComponent<DF_Monster>().CatchPrincess(gameObject , bField);
		
		GetComponent<PackedSprite>().PlayAnim("Help");
		
		// Takes over the carrier's path, so a later release walks that path.
		m_MyPath = goFollow.GetComponent<DF_Monster>().GetPath();
		m_MyUI.m_bPrincessHijacking = true;
	}
	
	// 패스 움직임
	void PathCheck()
	{
		Vector3 vOrg = transform.position;
		vOrg.y = m_vTarget.y;
		
		float Delta = Time.deltaTime * m_fSpeed;
	
		// The last step uses up exactly the remaining m_fDist. The index then advances, clamped to
		// 0 through m_iMax-1. At the final waypoint the next target clamps to the same point, so
		// m_vDir becomes zero and she stays put while still in PS_MOVE.
		if (m_fDist - Delta  <= 0)
		{			
			Delta = m_fDist;		
			transform.Translate(m_vDir * Delta, Space.World);
			
			m_iCurPath		  = m_iCurPath + m_iMoveDir; 
			
			if(m_iCurPath >= m_MyPath.m_iMax)
			{
				m_iCurPath = m_MyPath.m_iMax - 1;
			}
			
			if(m_iCurPath < 0)
			{
				m_iCurPath = 0;
			}
			
			SetPath();
		}
		else
		{
			m_fDist			  -= Delta;
			transform.Translate(m_vDir * Delta, Space.World);
		}
	}
	
	// 페스셋팅
	void SetPath()
	{
		// Two units of half the segment cover the whole segment. For example, a length-6 segment
		// gives |m_vDir| = 3, and 2 × 3 = 6.
		m_fDist 	  = 2.0f; // 오차범위
		
		// 다음 패스를 위해서 정보를 쌓아놓음
		m_vTarget	  = m_MyPath.GetPosition(m_iCurPath+m_iMoveDir);
		
		Vector3 vOrg = m_MyPath.GetPosition(m_iCurPath);
		vOrg.y = m_vTarget.y;
		
		Vector3 vMove = m_vTarget - vOrg;
		m_vDir		  = vMove/2;
		
		SetAnimation();
	}
	
	void SetAnimation()
	{
		int iDir = -1;
		
		// Only near-axis directions get a clip. Truncating z*10 to 0 means |z| < 0.1, so (1.5, 0,
		// 0.05) plays "Right". A diagonal gives -1, and the current clip keeps playing.
		if(m_vDir.x > 0.1f && (int)(m_vDir.z * 10) == 0)
		{
			iDir = 0;
		}
		else if(m_vDir.x < -0.1f && (int)(m_vDir.z * 10) == 0)
		{
			iDir = 2;
		}
		else if(m_vDir.z > 0.1f && (int)(m_vDir.x * 10) == 0)
		{
			iDir = 3;
		}
		else if(m_vDir.z < -0.1f && (int)(m_vDir.x * 10) == 0)
		{
			iDir = 1;
		}
		
		
		// A clip plays only when the facing changes, so walking straight does not restart it at
		// every waypoint.
		if(iDir != m_iDir)
		{
			m_iDir = iDir;
			
			switch (m_iDir)
			{
			case 0: GetComponent<PackedSprite>().PlayAnim("Right");
				break;
			case 1: GetComponent<PackedSprite>().PlayAnim("Down");
				break;
			case 2: GetComponent<PackedSprite>().PlayAnim("Left");
				break;
			case 3: GetComponent<PackedSprite>().PlayAnim("Up");
				break;
			}
			// AutoAni 각도 바뀜
		}
	}
	
	// @ UI 반영 사항
	public bool GetFollowState() // 사용자의 기타조작을 위해
	{
		return m_bFollow;
	}
	
	// 스테이지 초기화
	public void SetHome()
	{
		transform.position = m_MyOrgPos;
		
		m_MyPS =  PRINCESS_STATE.PS_HOME;
		
		GetComponent<PackedSprite>().PlayAnim("Lovely");
		// The first idle clip after a reset comes after a fixed 5 seconds rather than a random
		// delay.
		m_fBoringTime = 5.0f;
		
		m_MySndMng.StopBGM();
		m_MySndMng.PlayBGM();		
	}
	
	// @ 홈에서 주위에 몬스터 들어올시 조우후 자동이적
	void OnTriggerEnter( Collider Other ) 
	{
		// Triggers are ignored while she is already carried.
		if(m_bFollow)
			return;
		
		// Any collider on the "Unit" layer counts. Follow then requires it to carry DF_Monster,
		// and passes true for bField.
		if (Other.gameObject.layer == LayerMask.NameToLayer("Unit"))	
		{// 여기서는 몬스터 이니 거를 필요가 없다.
			Follow(Other.gameObject, true);
		}
	}
	
	public void DestroyPrincess()
	{
		Destroy(gameObject);
	}
}
