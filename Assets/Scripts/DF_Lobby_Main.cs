/*
 * The lobby's bottom button bar and its shared state. It finds the DF_DataBase object on the first
 * frame where that object exists, caches the gold, and draws nothing until then. The potion, cash
 * item and gold pack popups set m_bTutorial to true, which blocks button actions until it is
 * cleared. The boost toggle flips DF_Boost_State between 0 and 1 and is drawn only while boosts
 * remain.
 */
using UnityEngine;

// 로비 메인: "Lobby_Main" 오브젝트. 패널들이 쓰는 골드, 팝업 상태, 사운드를 가진다.
public class DF_Lobby_Main : MonoBehaviour
{
	public DF_DataBase m_MyDB;

	// 팝업이나 튜토리얼이 화면을 가지고 있는 동안 true
	public bool m_bTutorial = false;

	public int m_iMyGold;

	public DF_Lobby_SoundManager MySnd;

	public GameObject PopupBox;
	public GameObject InAppPurchaes;
	public GameObject PotionPopup;
	public GameObject CashItemPopup;

	public GUIStyle btnPotion;
	public GUIStyle btnCashItem;
	public GUIStyle[] btnBoost;

	void Update()
	{
		if (m_MyDB == null)
		{
			InitDB();
		}
	}

	void InitDB()
	{
		GameObject goDB = GameObject.Find("DF_DataBase");
		if (goDB != null)
		{
			m_MyDB = goDB.GetComponent<DF_DataBase>();
			m_iMyGold = m_MyDB.GetCurGold();
		}
	}

	// 골드 팩 구매 팝업
	public void OnInAppPurches()
	{
		GameObject goPopup = Instantiate(InAppPurchaes) as GameObject;
		goPopup.GetComponent<InAppPurchaes>().m_MyMng = this;
		m_bTutorial = true;
	}

	void OnGUI()
	{
		float fWidth = 960.0f;
		float fHeight = 640.0f;
		GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(Screen.width / fWidth, Screen.height / fHeight, 1));

		GUI.depth = 1;

		if (m_MyDB == null)
			return;

		// GUI.Button is evaluated first, so the button still draws while blocked; only its action
		// is skipped.
		if (GUI.Button(new Rect(415, 560, 56, 56), string.Empty, btnPotion) && !m_bTutorial)
		{
			MySnd.OnClick();
			Instantiate(PotionPopup);
			m_bTutorial = true;
		}

		if (GUI.Button(new Rect(475, 560, 56, 56), string.Empty, btnCashItem) && !m_bTutorial)
		{
			MySnd.OnClick();
			GameObject goPopup = Instantiate(CashItemPopup) as GameObject;
			goPopup.GetComponent<CashItemPopup>().m_MyMng = this;
			m_bTutorial = true;
		}

		// 부스트는 가지고 있을 때만 켜고 끈다
		int iBoostState = PlayerPrefs.GetInt("DF_Boost_State");
		if (m_MyDB.GetCurBoost() > 0)
		{
			// btnBoost is indexed by the state, so it needs at least 2 styles, for off (0) and on
			// (1).
			if (GUI.Button(new Rect(535, 560, 56, 56), string.Empty, btnBoost[iBoostState]) && !m_bTutorial)
			{
				MySnd.OnClick();
				PlayerPrefs.SetInt("DF_Boost_State", 1 - iBoostState);
			}
		}
	}
}
