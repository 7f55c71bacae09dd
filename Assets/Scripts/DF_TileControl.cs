using UnityEngine;

public class DF_TileControl : MonoBehaviour 
{
    private Projector m_MyProject;
	// Use this for initialization
	void Start () 
    {
        // Looked up once in Start, and stays null if there is no Projector.
        if (m_MyProject == null)
        {
            m_MyProject = GetComponent<Projector>();
        }
	}
	
	// Update is called once per frame
	void Update () 
    {
	    
	}

    public void SetColor(string strColor)
    {

    }
}
