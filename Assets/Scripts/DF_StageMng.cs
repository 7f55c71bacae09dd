/*
 * Builds a stage in Start by instantiating seven prefabs as named children of this object, then
 * cross-wiring their components. Every object is created before any wiring, because each link
 * needs another instance to exist.
 */
using UnityEngine;

[AddComponentMenu("DF_Script/Scene/DF_StageMng")]
public class DF_StageMng : MonoBehaviour 
{
	public int			iStageNum;
	
	public Vector3		CastlePosition;
	
	public GameObject MyCamera; 
	public GameObject MyMap; 
	public GameObject MyHero; 
	public GameObject MyCastle; 
	public GameObject MyProcess;
	public GameObject MyWaveManager;
	public GameObject MyPlayUI;
	
	void Start () 
	{
		StageSetting();
	}
	
	void StageSetting()
	{
		GameObject goCamera = Instantiate(MyCamera) as GameObject;
		// A fixed name replaces the "(Clone)" suffix that Instantiate adds.
		goCamera.name = "Main Camera";
		goCamera.transform.parent = transform;
		
		GameObject goMap = Instantiate(MyMap) as GameObject;
		// For example, iStageNum 3 gives "Map3".
		goMap.name = "Map" + iStageNum.ToString();
		goMap.transform.parent = transform;
		
		GameObject goHero = Instantiate(MyHero) as GameObject; 
		goHero.name = "Hero";
		goHero.transform.parent = transform;
		
		GameObject goCastle = Instantiate(MyCastle) as GameObject;
		goCastle.name = "Castle";
		goCastle.transform.parent = transform;
		// Only the castle is repositioned. Setting the parent keeps each instance's world
		// position.
		goCastle.transform.position = CastlePosition;
		
		GameObject goPlayMain = Instantiate(MyProcess) as GameObject;
		goPlayMain.name = "PlayProcess";
		goPlayMain.transform.parent = transform;
		
		GameObject goWaveMng = Instantiate(MyWaveManager) as GameObject;
		goWaveMng.name = "WaveManager";
		goWaveMng.transform.parent = transform;
		
		GameObject goPlayUI = Instantiate(MyPlayUI) as GameObject;
		goPlayUI.name = "PlayUI";
		goPlayUI.transform.parent = transform;
		
		// TES 변수 셋팅
		goPlayUI.GetComponent<TestPlayUI>().m_MyHero		= goHero.GetComponent<DF_HeroCtrl>();
		goPlayUI.GetComponent<TestPlayUI>().m_MyWaveManager	= goWaveMng.GetComponent<DF_MonsterManager>();
		goPlayUI.GetComponent<TestPlayUI>().m_tMinimap		= goMap.GetComponent<DF_MapManager>().MiniMap;
		// The sound manager is reached through the camera's CameraOrbit, and the same one is given
		// to the UI, the hero and the castle.
		goPlayUI.GetComponent<TestPlayUI>().m_MySound		= goCamera.GetComponent<CameraOrbit>().m_MySoundMng.GetComponent<DF_SoundManager>();
		
		// 카메라에 히어로 부착
		goCamera.GetComponent<CameraOrbit>().m_MyFocus				= goHero;
		goHero.GetComponent<DF_HeroCtrl>().m_MyCameraScript = goCamera.GetComponent<CameraOrbit>();
		
		// 히어로에 pausebtn 몹 경로 등록
		goHero.GetComponent<DF_HeroCtrl>().m_MyUI			= goPlayUI.GetComponent<TestPlayUI>();
		goHero.GetComponent<DF_HeroCtrl>().SoundManager		= goCamera.GetComponent<CameraOrbit>().m_MySoundMng.GetComponent<DF_SoundManager>();
		
		// Castle의 UI 업데이트
		goCastle.GetComponent<DF_Castle>().RefUI(goPlayUI.GetComponent<TestPlayUI>());
		goCastle.GetComponent<DF_Castle>().m_MySndMng = goCamera.GetComponent<CameraOrbit>().m_MySoundMng.GetComponent<DF_SoundManager>();
		
		// 프로세스매니저 업데이트
		goPlayMain.GetComponent<DF_PlayMain>().m_MyUI = goPlayUI.GetComponent<TestPlayUI>();
		goPlayMain.GetComponent<DF_PlayMain>().m_MyHero = goHero.GetComponent<DF_HeroCtrl>();
		goPlayMain.GetComponent<DF_PlayMain>().m_MyCastle = goCastle.GetComponent<DF_Castle>();
		goPlayMain.GetComponent<DF_PlayMain>().m_goMyCarmera = goCamera;
		
		// 몬스터 매니저 업데이트
		goWaveMng.GetComponent<DF_MonsterManager>().m_MyUI = goPlayUI.GetComponent<TestPlayUI>();
		
		// The wave manager uses the map's path list.
		goWaveMng.GetComponent<DF_MonsterManager>().MyPathList = goMap.GetComponent<DF_MapManager>().MyPathList;
	}
	
	void Update () 
	{
	}
	
}
