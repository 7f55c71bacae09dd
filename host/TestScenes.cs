// The test scenes: "TestStart", "Test", "TestPlay", "SceneManager" with its scene prefabs, "BalanceButton", and
// "dummydataForIDEEditor", where the host calls the editor's dummy SDK as the SDK would.
using UnityEngine;

namespace DFHost
{
	static partial class Scenes
	{
		static void RegisterTestScenes()
		{
			Scene("TestStart", () => { MainCamera(); Add<TestStart>("TestStart"); });
			Scene("Test", TestScene);
			// Add returns the new component, so its fields can be set inside the same builder
			// expression; TestStageNum is set this way, and customSkin in BalanceButton likewise.
			Scene("TestPlay", () => { SceneCamera(); Add<DF_StageManager>("StageManager").TestStageNum = 101; });
			Scene("SceneManager", () => { MainCamera(); Add<SceneManager>("SceneManager"); });
			Scene("BalanceButton", () => { MainCamera(); Add<BalanceButton>("BalanceButton").customSkin = new GUISkin { name = "BalanceButton.customSkin" }; });
			Scene("dummydataForIDEEditor", DummyData);
			// Each path gets a builder for a bare TestObject named after the text following the
			// first slash, so "Unit/Test01" builds an object named "Test01".
			foreach (string path in new[] { "Unit/Test01", "Effect/Fire1", "Tower/Tower01" })
			{
				string name = path.Substring(path.IndexOf('/') + 1);
				Engine.RegisterPrefab(path, () => Add<TestObject>(name).gameObject);
			}
			// Engine.Prefab runs this builder only on the first request for "Scenes/Scene_Start"
			// and caches its result, so every later request gets the same object. The builder
			// nests a MapSelectMain and a DF_StageManager under one root, and fills both test map
			// fields with blank objects.
			Engine.RegisterPrefab("Scenes/Scene_Start", () =>
			{
				GameObject scene = new GameObject("Scene_Start");
				MapSelectMain select = Child<MapSelectMain>(scene, "MapSelect");
				select.TestMap01 = Blank("TestMap01");
				select.TestMap02 = Blank("TestMap02");
				Child<DF_StageManager>(scene, "StageManager");
				return scene;
			});
			Engine.RegisterPrefab("Scenes/Lobby", () => new GameObject("Lobby"));
		}

		static void TestScene()
		{
			MainCamera();
			TestMain test = Add<TestMain>("TestMain");
			test.m_goUnitList = Add<ListManager>("UnitList").gameObject;
			test.m_goEffectList = Add<ListManager>("EffectList").gameObject;
			test.m_goTowerList = Add<ListManager>("TowerList").gameObject;
			Add<FrameRate>("FrameRate");
			Add<Hello>("Hello");
		}

		static void DummyData()
		{
			MainCamera();
			Add<dummydataForIDEEditor>("dummydataForIDEEditor");
			dummydataForIDEEditor.Mobageinitialization(0, 0, "key", "secret", "app");
			dummydataForIDEEditor.MobageaddLoginListener();
			dummydataForIDEEditor.MobageSocialRequestDispatcherGetCurrentUser("id,nickname");
			dummydataForIDEEditor.MobageSocialRequestDispatchergetBalance();
			dummydataForIDEEditor.getLeaderboard();
			dummydataForIDEEditor.MobageSocialRequestDispatchergetTransaction("tx1");
		}
	}
}
