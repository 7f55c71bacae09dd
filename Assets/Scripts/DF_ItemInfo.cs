/*
 * Draws an item detail panel with Unity's immediate-mode GUI and one action button whose meaning
 * depends on m_MyType. Other code calls SetInfo with an item key and a mode. SetInfo looks the key
 * up in the DF_DataBase found by object name and caches the item's DF_ItemIcon and icon texture,
 * which DrawInfo reads every frame. The key's numeric range picks the category: below 2000 is
 * Weapon, below 3000 is Shoes, otherwise Ring. Pressing the button passes the category and key to
 * the database, DF_HeroEquip or DF_Inventory.
 */
using UnityEngine;

public class DF_ItemInfo : MonoBehaviour 
{
    /// <summary>
    /// Filled lazily by InitDB and stays null until an object named DF_DataBase exists; SetInfo and
    /// the button handlers call into it directly.
    /// </summary>
    DF_DataBase m_MyDB;

    public Texture InfoBG;
    DF_ItemIcon m_MyData;
    public Texture m_MyIcon;

    public GUIStyle m_MyEquipBtn;
    public GUIStyle m_MyCancelBtn;
    public GUIStyle m_MySelBtn;
    public GUIStyle m_MyBuyBtn;

    /// <summary>
    /// Chooses the button: 0 unequips, 1 equips, 2 sells, 3 buys; any other value shows the stats
    /// with no button.
    /// </summary>
    public int m_MyType = 0;

    /// <summary>
    /// Extra layout factors that stay 1 here, so every position is in the 960x640 virtual space set
    /// up in OnGUI.
    /// </summary>
    float fUIScaleW = 1.0f;
    float fUIScaleH = 1.0f;

    /// <summary>
    /// Key of the shown item, or -1 when nothing is selected; at -1 only the panel background is
    /// drawn.
    /// </summary>
    int m_iCurItem = -1;
	// Use this for initialization
	void Start () 
    {
        InitDB();
	}

    /// <summary>
    /// Returns at once when the database is already cached; otherwise it searches by name, which is
    /// why Update keeps retrying until the object appears.
    /// </summary>
    void InitDB()
    {
        if (m_MyDB != null)
            return;
        GameObject MyTemp = GameObject.Find( "DF_DataBase" );
        if (MyTemp != null)
        {
            m_MyDB = MyTemp.GetComponent<DF_DataBase>();
        }
    }
	
	// Update is called once per frame
	void Update () 
    {
        if (m_MyDB == null)
        {
            InitDB();
        }
	}

    void OnGUI()
    {
        float ResW = 960.0f;
        float ResH = 640.0f;
        // Maps a 960x640 design resolution onto the screen, e.g. on 1920x1080 x scales by 2 and y
        // by 1.6875, so the layout stretches rather than keeping its aspect.
        GUI.matrix = Matrix4x4.TRS( Vector3.zero, Quaternion.identity, new Vector3( Screen.width / ResW, Screen.height / ResH, 1.0f ) );
        DrawInfo();
    }

    void DrawInfo()
    {
        GUI.DrawTexture( new Rect(620.0f*fUIScaleW, 120.0f*fUIScaleH, InfoBG.width*fUIScaleW, InfoBG.height*fUIScaleH), InfoBG);

        if (m_iCurItem >= 0)
        {
            // The icon's size is fixed at 100x100 and is not multiplied by the layout factors,
            // unlike its position.
            GUI.DrawTexture( new Rect(720.0f*fUIScaleW, 140.0f*fUIScaleH, 100.0f, 100.0f), m_MyIcon);
            // The second row depends on the category: a damage range for weapons, a speed for
            // shoes, an effect value for rings.
            if (m_iCurItem < 2000)
            {

                GUI.Label( new Rect(650*fUIScaleW, 250*fUIScaleH, 300, 32), "Name: " +m_MyData.Name);
                GUI.Label( new Rect(650*fUIScaleW, (250+34)*fUIScaleH, 300, 32), "Damage: " + m_MyData.iData01 + " - " + m_MyData.iData02);
                GUI.Label( new Rect(650*fUIScaleW, (250+68)*fUIScaleH, 300, 32), "Price: "+ m_MyData.Price);
            }
            else if (m_iCurItem < 3000)
            {
                GUI.Label( new Rect(650*fUIScaleW, 250*fUIScaleH, 300, 32), "Name: " +m_MyData.Name);
                GUI.Label( new Rect(650*fUIScaleW, (250+34)*fUIScaleH, 300, 32), "Speed: " + m_MyData.fData01 );
                GUI.Label( new Rect(650*fUIScaleW, (250+68)*fUIScaleH, 300, 32), "Price: "+m_MyData.Price);
            }
            else
            {
                GUI.Label( new Rect(650*fUIScaleW, 250*fUIScaleH, 300, 32), "Name: " +m_MyData.Name);
                GUI.Label( new Rect(650*fUIScaleW, (250+34)*fUIScaleH, 300, 32), "Effect: " + m_MyData.Data01 );
                GUI.Label( new Rect(650*fUIScaleW, (250+68)*fUIScaleH, 300, 32), "Price: "+ m_MyData.Price);
            }

            // Every branch derives the category string from the key with the same 2000 and 3000
            // thresholds.
            switch (m_MyType)
            {
            case 0:
                if ( GUI.Button( new Rect(720.0f*fUIScaleW, 480.0f*fUIScaleH, 95, 48), string.Empty, m_MyCancelBtn ) )
                {
                    string type = string.Empty;
                    if ( m_iCurItem < 2000 ) {
                        type = "Weapon";
                    }
                    else if ( m_iCurItem < 3000 ){
                        type = "Shoes";
                    }
                    else {
                        type = "Ring";
                    }
                    // The database is changed first, then DF_HeroEquip is told which slot changed;
                    // clearing the key hides the rows and button from the next frame.
                    m_MyDB.HeroUnEquip( type, m_iCurItem );
                    GameObject EquipObj = GameObject.Find( "HeroEquip" );
                    EquipObj.GetComponent<DF_HeroEquip>().OnChangeEquip( type );

                    m_iCurItem = -1;
                }
                break;
            case 1:
                if ( GUI.Button( new Rect(720.0f*fUIScaleW, 480.0f*fUIScaleH, 95, 48), string.Empty, m_MyEquipBtn ) )
                {
                    string type = string.Empty;
                    if ( m_iCurItem < 2000 ) {
                        type = "Weapon";
                    }
                    else if ( m_iCurItem < 3000 ){
                        type = "Shoes";
                    }
                    else {
                        type = "Ring";
                    }
                    
                    // Unlike unequip, the key stays selected after equipping, so the panel keeps
                    // showing the item.
                    m_MyDB.SetHeroEquip( type, m_iCurItem );
                    GameObject EquipObj = GameObject.Find( "HeroEquip" );
                    EquipObj.GetComponent<DF_HeroEquip>().OnChangeEquip( type, m_iCurItem );
                }
                break;
            case 2:
                if ( GUI.Button( new Rect(720.0f*fUIScaleW, 480.0f*fUIScaleH, 95, 48), string.Empty, m_MySelBtn) )
                {
                    string type = string.Empty;
                    if ( m_iCurItem < 2000 ) {
                        type = "Weapon";
                    }
                    else if ( m_iCurItem < 3000 ){
                        type = "Shoes";
                    }
                    else {
                        type = "Ring";
                    }
                    // Sells through DF_Inventory, also unequips the key in the database, then
                    // clears the selection.
                    GameObject Inven = GameObject.Find( "Inventory" );
                    Inven.GetComponent<DF_Inventory>().SellItem( type, m_iCurItem );
                    m_MyDB.HeroUnEquip( type, m_iCurItem );
                    m_iCurItem = -1;
                }
                break;
            case 3:
                if ( GUI.Button( new Rect(685.0f*fUIScaleW, 440.0f*fUIScaleH, 173, 82), string.Empty, m_MyBuyBtn) )
                {
                    string type = string.Empty;
                    if ( m_iCurItem < 2000 ) {
						type = "Weapon";
                    }
                    else if ( m_iCurItem < 3000 ){
						type = "Shoes";
                    }
                    else {
						type = "Ring";
                    }
					// The only check is that current gold covers the item's Price before the key
					// goes to DF_Inventory; with too little gold nothing happens and the item
					// stays shown.
					int iTotalGold = m_MyDB.GetCurGold();
					GameObject MyItemObj = m_MyDB.GetItem(m_iCurItem);
					if (iTotalGold >= MyItemObj.GetComponent<DF_ItemIcon>().Price)
					{
						GameObject Inven = GameObject.Find( "Inventory" );
	                    Inven.GetComponent<DF_Inventory>().AddItem( type, m_iCurItem );
					}
                }
                break;
            }
        }
    }

    /// <summary>
    /// Shows item iKey in mode iType; a negative key stores no item data, and a key such as 2500
    /// draws as Shoes with a speed row.
    /// </summary>
    public void SetInfo( int iKey, int iType)
    {
        // Makes the database available even if this is called before Start has run.
        InitDB();
        m_MyType = iType;
        m_iCurItem = iKey;
        if (iKey >= 0)
        {
            GameObject MyItemObj = m_MyDB.GetItem( iKey );
            m_MyData = MyItemObj.GetComponent<DF_ItemIcon>();
            m_MyIcon = m_MyData.Icon;
        }
    }
}
