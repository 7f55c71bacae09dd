/*
 * Controls one tower placement through a string state: "Landing" at first, then "Building" while a
 * timer runs, "Wait" once the tower model is up, and "Frozen" while a freeze box exists. OnWait or
 * UpgradeTower starts construction by swapping in a construct model. Update counts the build time
 * down and then swaps in the model for the current grade. Build time comes from a per-grade list
 * shortened by the database's tech level. A hidden power-up effect and the sub-control script
 * react to aura enter and exit.
 */
using UnityEngine;

public class DF_TowerControl : MonoBehaviour {

	public GameObject FrozenBox;
	public GameObject PowerUpEff;

	public string TowerType;

    public DF_SoundManager m_MySndMng =null;
	public GameObject[] TowerResourceList;

	/// <summary>
	/// Tower models indexed by grade; m_iGrade must stay a valid index into TowerResourceList and
	/// m_fBuildTimeList.
	/// </summary>
	public int[] m_iNeedUprageGold;

	public float[] m_fBuildTimeList;

	public Texture m_tBuildTime;
	public Texture m_tBuildTimeBG;

	public int m_iMyPrice;

	public TestPlayUI m_MyUI               = null;
	private GameObject m_goMyCamera        = null;
	private GameObject m_MyTower           = null;
	public GameObject m_goMyArea           = null;
	private float m_fBuildTime             = 0.0f;
	private float m_fCurBuildTime          = 0.0f;
	private bool m_bShowUI                 = false;
	public int m_iMaxGrade                 = 3;
	public int m_iGrade;
	/// <summary>
	/// Current state string; Update, ShowUI, CheckUI_Rect and OnGUI compare it with literals, so
	/// the spellings must match exactly.
	/// </summary>
	public string m_MyTS                   = "Landing";
	/// <summary>
	/// State saved by Frozen and restored once the freeze box is gone; empty otherwise.
	/// </summary>
	private string m_MyOldTS               = string.Empty;
	public DF_Tile m_MyTile                = null;
	private GameObject m_goFrozenBox       = null;
	private DF_HeroCtrl m_MyHero           = null;
	public MonoBehaviour ScriptSubControl  = null;
	private GameObject m_PowerUpEff        = null;

	/// <summary>
	/// Awake has already run when this executes, so the database values and manager references are
	/// set by now. The effect is created here but hidden until InAura.
	/// </summary>
	void Start () 
	{
		// PowerUp Eff
		m_PowerUpEff = Instantiate(PowerUpEff) as GameObject;
		m_PowerUpEff.transform.parent = transform;
		m_PowerUpEff.transform.position = new Vector3(transform.position.x, transform.position.y + 0.5f, transform.position.z);
		m_PowerUpEff.GetComponentInChildren<MeshRenderer>().enabled = false;

	}
	
	void Awake()
	{
		GameObject DataBaseObj = GameObject.Find("DF_DataBase");
		
		if(DataBaseObj != null)
		{
			DF_DataBase DB = DataBaseObj.GetComponent<DF_DataBase>();
			
			m_iGrade = DB.GetTowerGrade(TowerType);

			// Set Build Time
			m_fBuildTime = m_fBuildTimeList[m_iGrade] * (1.0f - DB.TechLevelData[DB.GetCurSkill("Tech")]);

			// Find Sub Manager
			m_MySndMng        = GameObject.Find("SoundManager").GetComponent<DF_SoundManager>();
			m_MyUI            = GameObject.Find("PlayUI").GetComponent<TestPlayUI>();          
			m_goMyCamera      = GameObject.Find("Main Camera");
		}
	}

	public void InAura()
	{
		m_PowerUpEff.GetComponentInChildren<MeshRenderer>().enabled = true;

		// Forwards by method name, so the sub-control script must define a method named InAura.
		ScriptSubControl.Invoke("InAura", 0.0f);
	}

	public void OutAura()
	{
		m_PowerUpEff.GetComponentInChildren<MeshRenderer>().enabled = false;
		
		ScriptSubControl.Invoke("OutAura", 0.0f);
	}
	
	private void BuildTower()
	{
		// Removes the current model (construct or older grade) before placing the new one as a
		// child at this object's position.
		Destroy(m_MyTower);
		
		m_MyTower                 = Instantiate(TowerResourceList[m_iGrade]) as GameObject;
		m_MyTower.transform.parent= gameObject.transform;
		m_MyTower.transform.position = gameObject.transform.position;
	}

	private void BuildConstruct()
	{
		Destroy (m_MyTower);

		m_MyTower                 = Instantiate(Resources.Load("Tower/TowerResources/Construct")) as GameObject;
		m_MyTower.transform.parent= gameObject.transform;
		m_MyTower.transform.position = gameObject.transform.position;

		// Entering "Building" starts Update's timer; the range area is hidden while construction
		// runs.
		m_MyTS = "Building";

		m_goMyArea.active = false;

		// Play build sound
		m_MySndMng.PlaySound("ConstructTower");
	}

	// Update is called once per frame
	void Update () 
	{
		// Check Build Timer
		if(m_MyTS == "Building")
		{
			// Only runs while the state is exactly "Building". Frozen changes the state, so the
			// timer pauses and resumes from where it stopped.
			m_fCurBuildTime += Time.deltaTime;

			if(m_fCurBuildTime >= m_fBuildTime)
			{
				BuildTower();

				m_fCurBuildTime = 0.0f;
				m_MyTS          = "Wait";

				m_MySndMng.PlaySound("UpTower");
			}

			return;
		}

		if(m_MyTS == "Frozen")
		{
			if(m_goFrozenBox == null)
			{
				// Destroying the freeze box elsewhere ends the freeze; the state saved in Frozen
				// is restored.
				m_MyTS = m_MyOldTS;
				m_MyOldTS = string.Empty;
			}
		}
	}

	public void RefMyHero(DF_HeroCtrl MyHero)
	{
		m_MyHero = MyHero;
	}

	public void OnWait()
	{
		BuildConstruct();
	}

	public void SetMyTile(DF_Tile Tile)
	{
		m_MyTile = Tile;
		m_MyTile.SetUseType(1);
	}

	public void DestroyObject()
	{
		Destroy(gameObject);
	}

	/// <summary>
	/// A second freeze while a box already exists is ignored, so m_MyOldTS keeps the state from
	/// before the first freeze.
	/// </summary>
	public void Frozen()
	{
		if(m_goFrozenBox != null)
		{
			return;
		}

		m_goFrozenBox = Instantiate(FrozenBox) as GameObject;
		m_goFrozenBox.transform.position = new Vector3(m_MyTower.transform.position.x, m_MyTower.transform.position.y, m_MyTower.transform.position.z);
		m_goFrozenBox.transform.parent = gameObject.transform;

		m_MyOldTS = m_MyTS;

		m_MyTS = "Frozen";
	}

	public void ShowUI()
	{
		// The range area and buttons open only once a finished tower is waiting.
		if(m_MyTS != "Wait")
		{
			return;
		}

		m_goMyArea.active = true;
		m_bShowUI = true;
	}

	public void HideUI()
	{
		// The UI stays open while the mouse is over the sell or upgrade button area, so clicking
		// them doesn't close it first.
		if(CheckUI_Rect() == false)
		{
			m_goMyArea.active = false;
			m_bShowUI = false;
		}
	}

	bool CheckUI_Rect()
	{
		if(m_MyTS == "Landing")
		{
			return false;
		}
		// GUI coordinates have y down, so both the tower's screen point and the mouse position are
		// flipped against Screen.height. The two 80x30 rectangles sit 40 px above and 11 px below
		// the tower.
		Vector3 Vpos = Camera.mainCamera.WorldToScreenPoint(transform.position);
		
		Vector2 nv = (Vector2)Input.mousePosition;
		nv.y = Screen.height - nv.y;

		// Sell
		Rect RectBtn = new Rect(Vpos.x - 40.0f, (Screen.height - Vpos.y) - 40.0f, 80.0f, 30.0f); 
		if(RectBtn.x < nv.x && RectBtn.x + RectBtn.width > nv.x)
		{
			if(RectBtn.y < nv.y && RectBtn.y + RectBtn.height > nv.y)
			{
				return true;
			}
		}
		
		// Upgrade
		RectBtn = new Rect(Vpos.x - 40.0f, (Screen.height - Vpos.y) + 11 , 80.0f, 30.0f);
		if(RectBtn.x < nv.x && RectBtn.x + RectBtn.width > nv.x)
		{
			if(RectBtn.y < nv.y && RectBtn.y + RectBtn.height > nv.y)
			{
				return true;
			}
		}
		
		
		return false;
	}

	void OnGUI()
	{
		// Checking m_MyOldTS keeps the progress bar visible while a tower under construction is
		// frozen.
		if(m_MyTS == "Building" || m_MyOldTS == "Building")
		{
			Vector3 vPos = Camera.mainCamera.WorldToScreenPoint(gameObject.transform.position);

			GUI.DrawTexture(new Rect(vPos.x - 25.0f, Screen.height - vPos.y, 50.0f, 10.0f), m_tBuildTimeBG);
			// The bar's width grows with elapsed over total build time, from 0 to 50 px.
			GUI.DrawTexture(new Rect(vPos.x - 25.0f, Screen.height - vPos.y, 50.0f * (m_fCurBuildTime / m_fBuildTime), 10.0f), m_tBuildTime);
		}
	}

	private void UpgradeTower()
	{
		// The grade is raised before the build time is recomputed, so the time is for the new
		// grade and BuildTower later instantiates that grade's model.
		m_iGrade ++;
		DF_DataBase DB = GameObject.Find("DF_DataBase").GetComponent<DF_DataBase>();
		m_fBuildTime = m_fBuildTimeList[m_iGrade] * (1.0f - DB.TechLevelData[DB.GetCurSkill("Tech")]);

		BuildConstruct();
	}

	public void SetAreaColor(string strColor)
    {
        if (strColor == "RED")
        {
            Color CurEffColor = m_goMyArea.renderer.material.color;
            // Clears red, green and blue but keeps alpha, then sets one channel to full; any
            // string other than "RED" or "BLUE" leaves the colour unchanged.
            CurEffColor.r = CurEffColor.g = CurEffColor.b = 0.0f;
            CurEffColor.r = 1.0f;
            m_goMyArea.renderer.material.SetColor("_Color", CurEffColor);
        }

        if (strColor == "BLUE")
        {
            Color CurEffColor = m_goMyArea.renderer.material.color;
            CurEffColor.r = CurEffColor.g = CurEffColor.b = 0.0f;
            CurEffColor.b = 1.0f;
            m_goMyArea.renderer.material.SetColor("_Color", CurEffColor);
        }
    }

    public bool bGameOver()
    {
        // Returns false when no play UI was found.
        if (m_MyUI != null)
        {
            return m_MyUI.m_bGameOver;
        }
        else
        {
            return false;
        }
    }
}
