/*
 * Lobby stat screen for the hero. Update loads level, name, the three stats and the free stat
 * points from the lobby's database object once it exists, keeping a copy of each loaded stat as a
 * baseline. OnGUI draws everything on a 960x640 virtual canvas and lets the player spend gold on a
 * level-up or spend free points on stats. Pending stat changes are written back as differences
 * from the baselines by SaveCurData, which runs before each level-up and on destroy.
 */
using UnityEngine;

public class DF_Lobby_Stat : MonoBehaviour
{
	public string strNotEnough;

	public GameObject Tutoral;

	public string strLvupTitle;

	public string strLvupContents;

	public GUIStyle MyFont;

	public Texture2D PopupBG;

	public DF_HeroCostume MyHero;

	public Texture2D NameBG;

	public Texture2D LeftPointBG;

	public Texture2D[] GoldNumList;

	public Texture2D[] NumList;

	public Texture2D[] StatNumList;

	public Texture2D[] StatNumList2;

	public Texture2D LevLabel;

	public Texture2D StatFrame;

	public Texture2D PowerLabel;

	public Texture2D AgilityLabel;

	public Texture2D SpeedLabel;

	public Texture2D[] Lamp;

	public GUIStyle btnPlus;

	public GUIStyle btnMinus;

	public GUIStyle btnUpgrade;

	public Texture2D tMaxLevel;

	public Texture2D NeedIcon;

	/// <summary>
	/// Free points left after the pending edits shown on screen; m_iOrgLeftStatPoint holds the
	/// value loaded from the database.
	/// </summary>
	private int m_iLeftStatPoint;

	private int m_iOrgLeftStatPoint;

	private DF_Lobby_Main m_MyMain;

	private bool m_bLoadData = false;

	/// <summary>
	/// -1 until data loads: DrawNum skips negative numbers and the level checks in OnGUI need a
	/// level above zero, so no level or upgrade button shows before then.
	/// </summary>
	private int m_HeroLevel = -1;

	private string m_HeroName = string.Empty;

	/// <summary>
	/// Each stat has a working value and an Org baseline; minus buttons only appear while the
	/// working value is above its baseline.
	/// </summary>
	private int m_HeroPower;

	private int m_HeroOrgPower;

	private int m_HeroAgility;

	private int m_HeroOrgAgility;

	private int m_HeroSpeed;

	private int m_HeroOrgSpeed;

	/// <summary>
	/// Gold cost of leaving a level, read at index level - 1 for levels 1 to 99.
	/// </summary>
	public int[] NeedLevelUpGoldList;

	/// <summary>
	/// Point cost of the next stat step, indexed by the stat's current value 0 to 9.
	/// </summary>
	public int[] NeedStatPoint;

	private void Start()
	{
	}

	private void OnDestroy()
	{
		Debug.Log("Save Stat Data");
		SaveCurData();
	}

	private void InitData()
	{
		GameObject goMain = GameObject.Find("Lobby_Main");
		if (goMain != null)
		{
			m_MyMain = goMain.GetComponent<DF_Lobby_Main>();
			if (m_MyMain.m_MyDB != null)
			{
				m_HeroLevel = m_MyMain.m_MyDB.GetHeroLevel();
				m_HeroName = m_MyMain.m_MyDB.GetHeroName();
				int iTutorial = PlayerPrefs.GetInt("DF_Tutorial");
				if (iTutorial == 1)
				{
					GameObject goTutorial = Instantiate(Tutoral) as GameObject;
					goTutorial.GetComponent<DF_LobbyTutorial>().m_iStartNum = 0;
					m_MyMain.m_bTutorial = true;
					goTutorial.GetComponent<DF_LobbyTutorial>().m_MyMain = m_MyMain;
				}
			}
		}
	}

	private void Update()
	{
		// Retries every frame until the lobby main object and its database are both found.
		if (m_MyMain == null || !m_bLoadData)
		{
			InitData();
		}
		// Runs once: m_bLoadData stops later frames from overwriting pending edits with database
		// values.
		if (m_MyMain != null && !m_bLoadData && m_MyMain.m_MyDB != null)
		{
			m_bLoadData = true;
			m_HeroLevel = m_MyMain.m_MyDB.GetHeroLevel();
			m_HeroName = m_MyMain.m_MyDB.GetHeroName();
			m_HeroOrgPower = m_HeroPower = m_MyMain.m_MyDB.GetCurPower();
			m_HeroOrgAgility = m_HeroAgility = m_MyMain.m_MyDB.GetCurDex();
			m_HeroOrgSpeed = m_HeroSpeed = m_MyMain.m_MyDB.GetCurSpeed();
			m_iOrgLeftStatPoint = m_iLeftStatPoint = m_MyMain.m_MyDB.GetStatePoint();
			Debug.Log(m_iOrgLeftStatPoint);
		}
	}

	/// <summary>
	/// Counts digits, where 0 still counts as one, then draws them least significant first, right
	/// to left from iX, 25 px apart.
	/// </summary>
	private void DrawGoldNum(int iX, int iY, int iNum)
	{
		int iLen = 0;
		int iTemp = 1;
		while (true)
		{
			if (iNum < iTemp)
			{
				break;
			}
			iLen++;
			iTemp *= 10;
		}
		if (iLen == 0)
		{
			iLen = 1;
		}
		int[] iNumList = new int[iLen];
		for (int i = 0; i < iLen; i++)
		{
			iNumList[i] = iNum % 10;
			iNum /= 10;
			GUI.DrawTexture(new Rect(iX - i * 25, iY, 31f, 35f), GoldNumList[iNumList[i]]);
		}
	}

	private void DrawNum(int iX, int iY, int iNum)
	{
		if (iNum >= 0)
		{
			// Unlike the other digit drawers, this one shifts up 15 px and right by (len - 1) * 8
			// + 12. For 42 at x 580 the units digit lands at 600 and the tens digit at 570.
			iY -= 15;
			int iLen = 0;
			int iTemp = 1;
			while (true)
			{
				if (iNum < iTemp)
				{
					break;
				}
				iLen++;
				iTemp *= 10;
			}
			if (iLen == 0)
			{
				iLen = 1;
			}
			iX += (iLen - 1) * 8 + 12;
			int[] iNumList = new int[iLen];
			for (int i = 0; i < iLen; i++)
			{
				iNumList[i] = iNum % 10;
				iNum /= 10;
				GUI.DrawTexture(new Rect(iX - i * 30, iY, 42f, 45.6f), NumList[iNumList[i]]);
			}
		}
	}

	/// <summary>
	/// Same layout as DrawLeftPoint but uses StatNumList. For 12 at x 460, iX becomes 480, so digit
	/// 2 is drawn at 480 and digit 1 at 458.
	/// </summary>
	private void DrawStatNum(int iX, int iY, int iNum)
	{
		int iLen = 0;
		int iTemp = 1;
		while (true)
		{
			if (iNum < iTemp)
			{
				break;
			}
			iLen++;
			iTemp *= 10;
		}
		if (iLen == 0)
		{
			iLen = 1;
		}
		iX += (iLen - 1) * 8 + 12;
		int[] iNumList = new int[iLen];
		for (int i = 0; i < iLen; i++)
		{
			iNumList[i] = iNum % 10;
			iNum /= 10;
			GUI.DrawTexture(new Rect(iX - i * 22, iY, 30f, 31f), StatNumList[iNumList[i]]);
		}
	}

	private void DrawLeftPoint(int iX, int iY, int iNum)
	{
		int iLen = 0;
		int iTemp = 1;
		while (true)
		{
			if (iNum < iTemp)
			{
				break;
			}
			iLen++;
			iTemp *= 10;
		}
		if (iLen == 0)
		{
			iLen = 1;
		}
		iX += (iLen - 1) * 8 + 12;
		int[] iNumList = new int[iLen];
		for (int i = 0; i < iLen; i++)
		{
			iNumList[i] = iNum % 10;
			iNum /= 10;
			GUI.DrawTexture(new Rect(iX - i * 22, iY, 30f, 31f), StatNumList2[iNumList[i]]);
		}
	}

	private void OnGUI()
	{
		float fWidth = 960f;
		float fHeight = 640f;
		// Scales the GUI so the fixed 960x640 coordinates below fill any screen size.
		GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(Screen.width / fWidth, Screen.height / fHeight, 1f));
		GUI.DrawTexture(new Rect(420f, 130f, 416f, 162f), NameBG);
		GUI.Label(new Rect(440f, 162f, 300f, 28f), m_HeroName, MyFont);
		DrawNum(580, 210, m_HeroLevel);
		GUI.DrawTexture(new Rect(635f, 210f, 33f, 28f), LevLabel);
		if (m_HeroLevel > 0 && m_HeroLevel < 100)
		{
			GUI.DrawTexture(new Rect(40, 480, 299f, 58f), NeedIcon);
			DrawGoldNum(270, 490, NeedLevelUpGoldList[m_HeroLevel - 1]);
		}
		// GUI.Button is evaluated before the tutorial check, so the button still draws during the
		// tutorial but clicks do nothing.
		if (m_HeroLevel > 0 && m_HeroLevel < 100 && GUI.Button(new Rect(100, 540, 191f, 61f), string.Empty, btnUpgrade) && !m_MyMain.m_bTutorial)
		{
			m_MyMain.MySnd.OnClick();
			if (m_MyMain.m_iMyGold >= NeedLevelUpGoldList[m_HeroLevel - 1])
			{
				m_MyMain.MySnd.HeroLvUp();
				if (MyHero != null)
				{
					MyHero.PlayEffect("LevelUp");
				}
				// Commits pending stat edits first, because the level-up changes the database stat
				// points, which are reloaded into both counters just after.
				SaveCurData();
				m_MyMain.m_iMyGold -= NeedLevelUpGoldList[m_HeroLevel - 1];
				m_MyMain.m_MyDB.OnHeroLevelUp();
				m_MyMain.m_MyDB.SaveGold(m_MyMain.m_iMyGold);
				m_HeroLevel = m_MyMain.m_MyDB.GetHeroLevel();
				m_iOrgLeftStatPoint = m_iLeftStatPoint = m_MyMain.m_MyDB.GetStatePoint();
				m_MyMain.m_MyDB.CodeLog("hero" + m_HeroLevel);
				m_MyMain.m_MyDB.UpdateMp(1);
				GameObject goPopup = Instantiate(m_MyMain.PopupBox) as GameObject;
				// On every tenth level the popup title gains "+Boost" and one boost is added.
				if (m_HeroLevel % 10 == 0)
				{
					goPopup.GetComponent<DF_PopupBox>().SetPopup(30, 250, strLvupTitle + "+Boost", strLvupContents, 2f);
					m_MyMain.m_MyDB.UpdateBoost(1);
				}
				else
				{
					goPopup.GetComponent<DF_PopupBox>().SetPopup(30, 250, strLvupTitle, strLvupContents, 2f);
				}
			}
			else
			{
				// When gold falls short, the purchase flow opens instead of the level-up.
				m_MyMain.OnInAppPurches();
			}
		}
		if (m_iLeftStatPoint > 0)
		{
			GUI.DrawTexture(new Rect(800f, 150f, 65f, 52f), LeftPointBG);
			DrawLeftPoint(808, 160, m_iLeftStatPoint);
		}
		GUI.DrawTexture(new Rect(400f, 275f, 174f, 284f), StatFrame);
		GUI.DrawTexture(new Rect(415f, 355f, 133f, 36f), PowerLabel);
		// The cost label and plus button disappear once the stat reaches 10.
		if (m_HeroPower < 10)
		{
			DrawStatNum(460, 297, NeedStatPoint[m_HeroPower]);
		}
		// Ten lamps in two rows of five, 26 px apart; lamps below the stat value use Lamp[0].
		for (int i = 0; i < 10; i++)
		{
			if (i < m_HeroPower)
			{
				GUI.DrawTexture(new Rect(420 + i % 5 * 26, 420 + i / 5 * 26, 24f, 23f), Lamp[0]);
			}
			else
			{
				GUI.DrawTexture(new Rect(420 + i % 5 * 26, 420 + i / 5 * 26, 24f, 23f), Lamp[1]);
			}
		}
		// The plus button only draws when the free points cover NeedStatPoint at the current
		// value.
		if (m_HeroPower < 10 && m_iLeftStatPoint >= NeedStatPoint[m_HeroPower] && GUI.Button(new Rect(412f, 475f, 74f, 76f), string.Empty, btnPlus) && !m_MyMain.m_bTutorial)
		{
			m_MyMain.MySnd.OnClick();
			if (m_HeroPower < 10)
			{
				m_iLeftStatPoint -= NeedStatPoint[m_HeroPower];
				m_HeroPower++;
				if (MyHero != null)
				{
					MyHero.PlayEffect("Power");
				}
			}
		}
		if (m_HeroPower > m_HeroOrgPower && GUI.Button(new Rect(488f, 475f, 74f, 76f), string.Empty, btnMinus) && !m_MyMain.m_bTutorial)
		{
			m_MyMain.MySnd.OnClick();
			// Decrementing first makes the refund read the same entry the matching plus paid.
			// Power 4 back to 3 refunds NeedStatPoint[3].
			m_HeroPower--;
			m_iLeftStatPoint += NeedStatPoint[m_HeroPower];
		}
		GUI.DrawTexture(new Rect(585f, 275f, 174f, 284f), StatFrame);
		GUI.DrawTexture(new Rect(600f, 355f, 133f, 36f), AgilityLabel);
		if (m_HeroAgility < 10)
		{
			DrawStatNum(645, 297, NeedStatPoint[m_HeroAgility]);
		}
		for (int j = 0; j < 10; j++)
		{
			if (j < m_HeroAgility)
			{
				GUI.DrawTexture(new Rect(605 + j % 5 * 26, 420 + j / 5 * 26, 24f, 23f), Lamp[0]);
			}
			else
			{
				GUI.DrawTexture(new Rect(605 + j % 5 * 26, 420 + j / 5 * 26, 24f, 23f), Lamp[1]);
			}
		}
		if (m_HeroAgility < 10 && m_iLeftStatPoint >= NeedStatPoint[m_HeroAgility] && GUI.Button(new Rect(597f, 475f, 74f, 76f), string.Empty, btnPlus) && !m_MyMain.m_bTutorial)
		{
			m_MyMain.MySnd.OnClick();
			if (m_HeroAgility < 10)
			{
				m_iLeftStatPoint -= NeedStatPoint[m_HeroAgility];
				m_HeroAgility++;
				if (MyHero != null)
				{
					MyHero.PlayEffect("Agility");
				}
			}
		}
		if (m_HeroAgility > m_HeroOrgAgility && GUI.Button(new Rect(673f, 475f, 74f, 76f), string.Empty, btnMinus) && !m_MyMain.m_bTutorial)
		{
			m_MyMain.MySnd.OnClick();
			m_HeroAgility--;
			m_iLeftStatPoint += NeedStatPoint[m_HeroAgility];
		}
		GUI.DrawTexture(new Rect(770f, 275f, 174f, 284f), StatFrame);
		GUI.DrawTexture(new Rect(785f, 355f, 133f, 36f), SpeedLabel);
		if (m_HeroSpeed < 10)
		{
			DrawStatNum(830, 297, NeedStatPoint[m_HeroSpeed]);
		}
		for (int k = 0; k < 10; k++)
		{
			if (k < m_HeroSpeed)
			{
				GUI.DrawTexture(new Rect(790 + k % 5 * 26, 420 + k / 5 * 26, 24f, 23f), Lamp[0]);
			}
			else
			{
				GUI.DrawTexture(new Rect(790 + k % 5 * 26, 420 + k / 5 * 26, 24f, 23f), Lamp[1]);
			}
		}
		if (m_HeroSpeed < 10 && m_iLeftStatPoint >= NeedStatPoint[m_HeroSpeed] && GUI.Button(new Rect(782f, 475f, 74f, 76f), string.Empty, btnPlus) && !m_MyMain.m_bTutorial)
		{
			m_MyMain.MySnd.OnClick();
			if (m_HeroSpeed < 10)
			{
				m_iLeftStatPoint -= NeedStatPoint[m_HeroSpeed];
				m_HeroSpeed++;
				if (MyHero != null)
				{
					MyHero.PlayEffect("Speed");
				}
			}
		}
		if (m_HeroSpeed > m_HeroOrgSpeed && GUI.Button(new Rect(858f, 475f, 74f, 76f), string.Empty, btnMinus) && !m_MyMain.m_bTutorial)
		{
			m_MyMain.MySnd.OnClick();
			m_HeroSpeed--;
			m_iLeftStatPoint += NeedStatPoint[m_HeroSpeed];
		}
	}

	private void SaveCurData()
	{
		// Sends differences rather than totals. With 5 points loaded and 2 spent, it sends -2 and
		// +2 to the stat.
		m_MyMain.m_MyDB.UpdateStatePoint(m_iLeftStatPoint - m_iOrgLeftStatPoint);
		m_MyMain.m_MyDB.UpdatePower(m_HeroPower - m_HeroOrgPower);
		m_MyMain.m_MyDB.UpdateDex(m_HeroAgility - m_HeroOrgAgility);
		m_MyMain.m_MyDB.UpdateSpeed(m_HeroSpeed - m_HeroOrgSpeed);
		// Moves the baselines up so the minus buttons can no longer take back points already
		// saved.
		m_HeroOrgPower = m_HeroPower;
		m_HeroOrgAgility = m_HeroAgility;
		m_HeroOrgSpeed = m_HeroSpeed;
	}
}
