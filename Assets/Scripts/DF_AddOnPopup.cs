/*
 * Confirmation popup for buying a tower add-on with gold, showing the price as digit textures. On
 * OK it either spends the gold and unlocks the add-on through DF_DataBase and the tower, or opens
 * the in-app purchase screen when gold is short.
 */
using UnityEngine;

public class DF_AddOnPopup : MonoBehaviour
{
	public	GUIStyle	m_MyFont;

	public	DF_Lobby_Main	m_MyMain;
	public	DF_Lobby_Tower	m_MyRoot;
	public	int		iNeedGold;
	public	string	TowerType;
	public	int		AddonType;
	public	Texture2D		BG;
	public	GUIStyle		BtnOk;
	public	GUIStyle		BtnCancel;
	public	Texture2D[]		GoldNumlist;

	public string Title = string.Empty;
	
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	/// <summary>
	/// Counts digits by multiplying num by ten until it exceeds iNum, so 350 gives 3 digits. An
	/// input of 0 gives no digits and is raised to 1, so a single 0 is drawn. Digits are drawn
	/// right to left, with the ones digit at iX and each higher digit 25 units further left.
	/// </summary>
	void DrawGold(int iX,int iY,int iNum)
	{
		int[] iNumList;
		int numCnt = 0;
		int	num = 1;
		
		while(true)
		{
			if(iNum < num)
				break;
			
			numCnt++;
			num *= 10;
		}
		
		if(numCnt == 0)
			numCnt = 1;
		
		iNumList = new int[numCnt];
		
		for(int i = 0;i < numCnt; i++)
		{
			iNumList[i] = iNum % 10;
			iNum /= 10;
			
			GUI.DrawTexture(new Rect(iX - (i * 25),iY,31.0f,35.0f),GoldNumlist[iNumList[i]]);
		}
	}
	
	void OnGUI()
	{
		float	fWidth = 960.0f;
		float	fHeight = 640.0f;
		
		GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(Screen.width / fWidth, Screen.height / fHeight, 1.0f));
		GUI.depth = 0;

		GUI.DrawTexture(new Rect(201.0f,111.0f,558.0f,418.0f),BG);
		GUI.Label(new Rect(250.0f,240.0f,500.0f,70.0f),Title,m_MyFont);
		DrawGold(580,385,iNeedGold);

		if(GUI.Button(new Rect(250.0f,450.0f,168.0f,61.0f),string.Empty,BtnOk))
		{
			// With 500 gold and a price of 300, both the local count and the database drop by 300,
			// leaving 200.
			if(m_MyMain.m_iMyGold >= iNeedGold)
			{
				m_MyMain.m_iMyGold -= iNeedGold;
				m_MyMain.m_MyDB.UpdateGold(-iNeedGold);

				m_MyMain.m_MyDB.SetAddonState(TowerType,AddonType,1);
				m_MyRoot.SetAddonState();
			}
			else
			{
				m_MyMain.OnInAppPurches();
			}

			m_MyMain.m_bTutorial = false;
			Destroy(this.gameObject);
		}
		
		if(GUI.Button(new Rect(540.0f,450.0f,191.0f,61.0f),string.Empty,BtnCancel))
		{
			m_MyMain.m_bTutorial = false;
			Destroy(this.gameObject);
		}
	}
}
