/*
 * Debug overlay that shows a running frame rate and lets units, effects and towers be spawned and
 * removed. Each + button instantiates a Resources prefab under its list object at a random spot
 * and makes that object's ListManager rescan. Each - button lowers the shown count and has the
 * ListManager destroy its last entry. The frame rate is averaged over one-second windows of real
 * time in Update.
 */
using UnityEngine;

public class TestMain : MonoBehaviour {
	private float updateInterval = 1.0f;
	private float accum = 0.0f; // FPS accumulated over the interval
	private float frames = 0; // Frames drawn over the interval
	private float timeleft; // Left time for current interval
	/// <summary>
	/// Shown until the first full interval completes.
	/// </summary>
	private float fps = 15.0f ;
	private double lastSample;
	private int gotIntervals;

	private int m_iUnitCount ;
	private int m_iEffectCount ;
	private int m_iTowerCount ;

	public GameObject m_goUnitList ;
	public GameObject m_goEffectList ;
	public GameObject m_goTowerList ;
	// Use this for initialization
	void Start () {
	}

	private void InitFramerate()
	{
		timeleft = updateInterval;
		lastSample = Time.realtimeSinceStartup;
	}

	void Update() {
		UpdateFramerate();
	}
	
	/// <summary>
	/// Adds each frame's instant rate, 1 / delta, to accum; once updateInterval seconds of real
	/// time pass, fps becomes their mean. For example, 60 frames of 1/60 s give accum 3600 and fps
	/// 60. Real time is used, so timeScale does not affect it.
	/// </summary>
	private void UpdateFramerate()
	{

		// do math
	        frames++;
	        double dt = Time.realtimeSinceStartup;
	        double currDelta = dt - lastSample;
	        lastSample = dt;
	        timeleft -= (float)currDelta;
	        accum += 1.0f / (float)currDelta;
	
	        if (timeleft <= 0.0f)
	        {
	            fps = accum / frames;
	            timeleft = updateInterval;
	            accum = 0.0f;
	            frames = 0;
	            gotIntervals++;
	        }
	}

	void OnGUI( ){
		GUI.Box( new Rect(10,10,50,25),fps.ToString("f2") ) ;
		GUI.Box( new Rect(Screen.width-180,10,106,25),"Unit: " + m_iUnitCount.ToString() ) ;
		if( GUI.Button( new Rect(Screen.width-70,10,30,25), "+" ) ){
			GameObject TestObj ;
			TestObj = Instantiate(Resources.Load("Unit/Test01")) as GameObject ;
			TestObj.transform.parent = m_goUnitList.transform;
			// The name uses the count before the increment, so the first unit is Test0; after a
			// removal, the next unit reuses a name, such as Test1 again.
			TestObj.name = "Test" + m_iUnitCount ++ ;
			// The integer Random.Range excludes its upper bound, so x runs from 50 to 78 and z
			// from 60 to 90.
			TestObj.transform.position = new Vector3( Random.Range(50, 79), 0, Random.Range(60, 91) ) ;
			// Rescans after parenting, so the new instance is included when it carries a
			// TestObject.
			m_goUnitList.GetComponent<ListManager>( ).ListUpdate( 1 ) ;
		}

		if( GUI.Button( new Rect(Screen.width-38,10,30,25), "-" ) ){
			if( m_iUnitCount > 0 ){
				m_iUnitCount -- ;
			}
			// Called even at a count of zero; ListManager then does nothing if it has no entries.
			m_goUnitList.GetComponent<ListManager>( ).ListUpdate( -1 ) ;
		}
		GUI.Box( new Rect(Screen.width-180,37,106,25),"Effect: " + m_iEffectCount.ToString() ) ;
		if( GUI.Button( new Rect(Screen.width-70,37,30,25), "+" ) ){
			GameObject TestObj ;
			TestObj = Instantiate(Resources.Load("Effect/Fire1")) as GameObject ;
			TestObj.transform.parent = m_goEffectList.transform;
			TestObj.name = "Effect" + m_iEffectCount ++ ;
			TestObj.transform.position = new Vector3( Random.Range(50, 79), 0, Random.Range(60, 91) ) ;
			m_goEffectList.GetComponent<ListManager>( ).ListUpdate( 1 ) ;
		}
		
		if( GUI.Button( new Rect(Screen.width-38,37,30,25), "-" ) ){
			if( m_iEffectCount > 0 ){
				m_iEffectCount -- ;
			}
			m_goEffectList.GetComponent<ListManager>( ).ListUpdate( -1 ) ;
		}
		GUI.Box( new Rect(Screen.width-180,64,106,25),"Tower: " + m_iTowerCount.ToString() ) ;
		if( GUI.Button( new Rect(Screen.width-70,64,30,25), "+" ) ){
			GameObject TestObj ;
			TestObj = Instantiate(Resources.Load("Tower/Tower01")) as GameObject ;
			TestObj.transform.parent = m_goTowerList.transform;
			TestObj.name = "Tower" + m_iTowerCount ++ ;
			TestObj.transform.position = new Vector3( Random.Range(50, 79), 0, Random.Range(60, 91) ) ;
			m_goTowerList.GetComponent<ListManager>( ).ListUpdate( 1 ) ;
		}
		
		if( GUI.Button( new Rect(Screen.width-38,64,30,25), "-" ) ){
			if( m_iTowerCount > 0 ){
				m_iTowerCount -- ;
			}
			m_goTowerList.GetComponent<ListManager>( ).ListUpdate( -1 ) ;
		}
	}
}
