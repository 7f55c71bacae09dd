/*
 * Sets up every child tile once at start: it hides each mesh, and gives walkable tiles (type 0) a
 * trigger collider plus a gravity-free Rigidbody. Reset turns tiles of type 1 back to type 0.
 */
using UnityEngine;

public class DF_TileManager : MonoBehaviour 
{
    public GameObject[] m_MyTilelist;

	// Use this for initialization
	void Start () 
    {
        Transform[] m_tfTileList = gameObject.GetComponentsInChildren<Transform>();

        int iCount = 0;

        foreach ( Transform go in m_tfTileList )
        {
            ++iCount;
        }

        // The Transform array includes this object's own transform first. That is why one slot is
        // dropped and children are read from index i+1.
        m_MyTilelist = new GameObject[iCount-1];

        for (int i = 0; i < iCount-1; ++i)
        {
            m_MyTilelist[i] = m_tfTileList[i+1].gameObject;
            m_MyTilelist[i].GetComponent<MeshRenderer>().enabled = false;
            if (m_MyTilelist[i].GetComponent<DF_Tile>().GetUseType() == 0)
            {
                // Trigger events need a Rigidbody on at least one of the colliders involved.
                // Gravity is off so the tile stays in place.
                m_MyTilelist[i].AddComponent<Rigidbody>();
                m_MyTilelist[i].GetComponent<Rigidbody>().useGravity = false;
                m_MyTilelist[i].GetComponent<BoxCollider>().isTrigger = true;

            }
        }
	}
	
	// Update is called once per frame
	void Update () 
    {
	
	}

    public void Reset()
    {
        foreach (GameObject _go in m_MyTilelist)
        {
            if (_go.GetComponent<DF_Tile>().GetUseType() == 1)
            {
                _go.GetComponent<DF_Tile>().SetUseType(0);
            }
        }

    }

}
