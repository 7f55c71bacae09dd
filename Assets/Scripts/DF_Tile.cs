using UnityEngine;

public class DF_Tile : MonoBehaviour 
{
    public int m_iUse;  //타입
    //0 이동가능
    //1 타워건설가능
    //2 진행불가((((완전히 막힌타일))))

    public bool m_bAurazone;

	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

    /// <summary>
    /// DF_TileManager.Reset turns type 1 tiles back to type 0.
    /// </summary>
    public void SetUseType(int iType)
    {
        m_iUse = iType;
    }

    public int GetUseType()
    {
        return m_iUse;
    }


}
