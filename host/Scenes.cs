// The scenes and prefabs, as the .unity and .prefab assets held them: each builder makes the objects,
// adds the game's scripts and sets their inspector fields. No game logic.
using System;
using System.Linq;
using UnityEngine;

namespace DFHost
{
	static partial class Scenes
	{
		/// <summary>
		/// Registers every scene and the DF_DataBase prefab by name. The Register* helpers add the
		/// stage prefabs and invaders, the 480×320 and 960×640 screens, and the test scenes.
		/// </summary>
		public static void Register()
		{
			Scene("DF_Loading", LoadingScene);
			Scene("DF_Story", Story);
			Scene("DF_Credit", Credit);
			Scene("Start", Title);
			Scene("DF_StoryView", FirstStory);
			Scene("DF_ClearScene", ClearScene);
			Scene("DF_New_Lobby", NewLobby);
			Scene("DF_SelectStage", SelectStage);
			Scene("Stage", StageScene);
			RegisterStages();
			RegisterFlow480();
			RegisterScreens960();
			RegisterTestScenes();
			Scene("GOP_UpdateData", ImportScene);
			Engine.RegisterPrefab("DF_DataBase", DataBase);
		}

		static void Scene(string name, Action build)
		{
			Engine.RegisterScene(name, () =>
			{
				// Only the entries of Engine.Objects past the count taken before build() get their
				// art filled. ToArray fixes that set before any filling starts.
				int before = Engine.Objects.Count();
				build();
				foreach (GameObject go in Engine.Objects.Skip(before).ToArray()) Art.FillTree(go);
			});
		}

		static GameObject Asset(Func<GameObject> build)
		{
			// The whole prefab tree is filled right after build returns. Fields set on the result
			// after Asset returns get no placeholders.
			return Engine.Asset(() => { GameObject go = build(); Art.FillTree(go); return go; });
		}

		/// <summary>
		/// Every object starts as a new root carrying one T; Child reparents it afterwards.
		/// </summary>
		static T Add<T>(string name) where T : Component { return new GameObject(name).AddComponent<T>(); }

		static Camera MainCamera() { return Add<Camera>("Main Camera"); }

		/// <summary>The camera of a scene that uses the save data: DF_SceneCheck makes the DF_DataBase when there is none.</summary>
		static Camera SceneCamera()
		{
			Camera camera = MainCamera();
			// DF_SceneCheck rides on the main camera of every scene built this way.
			camera.gameObject.AddComponent<DF_SceneCheck>();
			return camera;
		}

		static GameObject Blank(string name) { return Asset(() => new GameObject(name)); }

		/// <summary>Gives the named prefab fields blank prefabs named after them.</summary>
		static void Blanks(object c, params string[] fields)
		{
			// Each field gets its own blank asset named exactly after the field, for example
			// "Eff_Speedy". A name that is not a public field of c fails on GetField's null
			// result.
			foreach (string field in fields) c.GetType().GetField(field).SetValue(c, Blank(field));
		}

		/// <summary>Resources "DF_DataBase": the save data, its item art and the invaders' effects.</summary>
		static GameObject DataBase()
		{
			DF_DataBase db = Add<DF_DataBase>("DF_DataBase");
			// 25 icon slots to pair with the 25 models: types 11, 12, 13, 21 and 31 times five,
			// Item1101 to Item3105.
			db.ItemIconList = new Texture[25];
			db.ItemModelList = new[] { 11, 12, 13, 21, 31 }.SelectMany(t => Enumerable.Range(1, 5).Select(n => Blank("Item" + (t * 100 + n)))).ToArray();
			Blanks(db, "Eff_ItemDrop01", "Eff_ItemDrop02", "Eff_Res1", "Eff_Res2", "Eff_Speedy", "Eff_Split", "Eff_Sturn", "Eff_Warp1", "Eff_Warp2");
			// The fill is called here because this builder is registered directly with
			// Engine.RegisterPrefab, outside Asset.
			Art.FillTree(db.gameObject);
			return db.gameObject;
		}

		static void Title()
		{
			Camera camera = SceneCamera();
			camera.orthographic = true;
			AudioSource music = camera.gameObject.AddComponent<AudioSource>();
			// The clip is set here, so the fill keeps it, since the fill replaces only null
			// fields.
			music.clip = new AudioClip { name = "Start.BGM" };
			music.loop = true;
			DF_StartScene title = camera.gameObject.AddComponent<DF_StartScene>();
			title.MyCamera = camera;
			title.MySndSource = Add<AudioSource>("Sound");
			title.MySndSource.playOnAwake = false;
			// Two null styles per array. The fill turns each into a new style, such as
			// DF_StartScene.m_btnSound[0], with a 64×64 background of that name.
			title.m_btnSound = new GUIStyle[2];
			title.m_btnEffect = new GUIStyle[2];
			Add<MobageLoginCheck>("MobageLogin");
		}

		static void FirstStory()
		{
			SceneCamera();
			GameObject go = new GameObject("Story");
			DF_FirstStory story = go.AddComponent<DF_FirstStory>();
			story.MyViewer = StoryViewer(go, 6);
			story.Loading = LoadingPrefab();
		}

		static void ClearScene()
		{
			SceneCamera();
			DF_ClearScene clear = Add<DF_ClearScene>("ClearScene");
			clear.PicList = new Texture2D[4];
			clear.Loading = LoadingPrefab();
		}

		/// <summary>The Loading animation prefab: eight frames, one a second.</summary>
		static GameObject LoadingPrefab()
		{
			return Asset(() =>
			{
				Loading loading = Add<Loading>("Loading");
				// The frame count comes from the new component's own iMaxFrame, so the array
				// length follows whatever value Loading starts with.
				loading.m_MyImg = new Texture[loading.iMaxFrame];
				return loading.gameObject;
			});
		}

		static void LoadingScene()
		{
			MainCamera();
			Add<DF_LoadingScene>("LoadingScene").Loading = LoadingPrefab();
		}

		static DF_Story_Viewer StoryViewer(GameObject go, int pictures)
		{
			DF_StorySound sound = go.AddComponent<DF_StorySound>();
			sound.Source = go.AddComponent<AudioSource>();
			sound.BGM = new AudioClip[2];
			DF_Story_Viewer viewer = go.AddComponent<DF_Story_Viewer>();
			viewer.MySound = sound;
			viewer.PictureList = new Texture2D[pictures];
			return viewer;
		}

		static void Story()
		{
			MainCamera();
			GameObject go = new GameObject("Story");
			DF_Story_Viewer viewer = StoryViewer(go, 6);
			DF_Story_Menu menu = go.AddComponent<DF_Story_Menu>();
			menu.MyViewer = viewer;
			menu.Loading = LoadingPrefab();
		}

		static void Credit()
		{
			MainCamera();
			DF_Credit credit = Add<DF_Credit>("Credit");
			credit.CreditList = new Texture2D[13];
			credit.Loading = LoadingPrefab();
		}
	}
}
