// The scenes and prefabs, as the .unity and .prefab assets held them: each builder makes the objects,
// adds the game's scripts and sets their inspector fields. No game logic.
using System;
using System.Linq;
using UnityEngine;

namespace DFHost
{
	static partial class Scenes
	{
		public static void Register()
		{
			Scene("DF_Loading", LoadingScene);
			Scene("DF_Story", Story);
			Scene("DF_Credit", Credit);
		}

		static void Scene(string name, Action build)
		{
			Engine.RegisterScene(name, () =>
			{
				int before = Engine.Objects.Count();
				build();
				foreach (GameObject go in Engine.Objects.Skip(before).ToArray()) Art.FillTree(go);
			});
		}

		static GameObject Asset(Func<GameObject> build)
		{
			return Engine.Asset(() => { GameObject go = build(); Art.FillTree(go); return go; });
		}

		static T Add<T>(string name) where T : Component { return new GameObject(name).AddComponent<T>(); }

		static Camera MainCamera() { return Add<Camera>("Main Camera"); }

		/// <summary>The Loading animation prefab: eight frames, one a second.</summary>
		static GameObject LoadingPrefab()
		{
			return Asset(() =>
			{
				Loading loading = Add<Loading>("Loading");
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
