/*
 * Tracks the TestObject components under this object: ListUpdate(1) rescans them, and
 * ListUpdate(-1) destroys the last one found and lowers m_iCount.
 */
using UnityEngine;

public class ListManager : MonoBehaviour {
	public TestObject[] m_MyList ;
	public int m_iCount ;
	// Use this for initialization
	void Start () {
	}

	void Update () {
	}

	void Refresh( ){
		m_MyList = GetComponentsInChildren<TestObject>( ) ;
		m_iCount = 0 ;

		foreach( TestObject to in m_MyList ){
			m_iCount++ ;
		}
	}

	public void ListUpdate( int iCount ){
		if( iCount == 1 ){
			Refresh( ) ;
		}

		if( iCount == -1 ){
			if( m_iCount > 0 ){
				// Removes from the end without rescanning, so repeated removals step backward
				// through the cached array.
				m_MyList[ m_iCount - 1 ].Delete( ) ;
				m_iCount -- ;
			}
		}
	}
}
