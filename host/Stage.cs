// Scene "DF_SelectStage", scene "Stage" and the prefabs a stage is built from: Resources "Stage/<n>" (one plain
// layout for every stage number, its waves by the stage) with its camera, map, hero, castle, play process, wave manager and HUD, and the
// invaders "New Unit/Invader<code>". The map spans x -12..12 and z -8..8 in tiles of 2, as the minimap reads it;
// the path runs along z = -1 from x = -11 to the castle at x = 11, its points 2 apart as the invaders walk them.
using System.Linq;
using UnityEngine;

namespace DFHost
{
	static partial class Scenes
	{
		/// <summary>
		/// NameToLayer returns -1 for a layer name the project does not define.
		/// </summary>
		static int Layer(string name) { return LayerMask.NameToLayer(name); }

		/// <summary>
		/// The component is created as a root under its own name, then moved under parent.
		/// </summary>
		static T Child<T>(GameObject parent, string name) where T : Component
		{
			T c = Add<T>(name);
			c.transform.parent = parent.transform;
			return c;
		}

		static void SelectStage()
		{
			SceneCamera();
			DF_SelectStageMain select = Add<DF_SelectStageMain>("SelectStage");
			// Unlike the lists made by List, this one keeps its default position. Selecting an
			// item calls IconClick on the select script.
			UIScrollList list = Child<UIScrollList>(select.gameObject, "Maplist");
			list.scriptWithMethodToInvoke = select;
			list.methodToInvokeOnSelect = "IconClick";
			select.Maplist = list;
			select.Loading = LoadingPrefab();
			select.FirstMapListCount = select.SecondMapListCount = select.ThirdMapListCount = 15;
			select.FirstMapItemList = Enumerable.Range(1, 15).Select(i => Blank("Stage1-" + i)).ToArray();
			select.SecondMapItemList = Enumerable.Range(1, 15).Select(i => Blank("Stage2-" + i)).ToArray();
			select.ThirdMapItemList = Enumerable.Range(1, 15).Select(i => Blank("Stage3-" + i)).ToArray();
			select.MapRock = Blank("MapRock");
			// Sixty views. i / 15 + 1 gives the group and i % 15 + 1 the map, so i = 16 is
			// MapView2-2 and i = 59 is MapView4-15. Each view gets its own 360×300 texture of that
			// name.
			select.MapViewList = Enumerable.Range(0, 60).Select(i => Asset(() =>
			{
				DF_MapView view = Add<DF_MapView>("MapView" + (i / 15 + 1) + "-" + (i % 15 + 1));
				view.ViewTexture = new Texture2D(360, 300) { name = "MapView" + (i / 15 + 1) + "-" + (i % 15 + 1) };
				return view.gameObject;
			})).ToArray();
			Sized(select, 36, "Ball");
			Sized(select, 3, "IconList", "SelectIconList", "LockIconList", "CategoryTitle");
			Sized(select, 10, "StageNumList");
		}

		static void StageScene()
		{
			Add<DF_SceneCheck>("Camera").gameObject.AddComponent<Camera>();
			// 101 is the first stage prefab that RegisterStages registers.
			Add<DF_StageManager>("StageManager").TestStageNum = 101;
		}

		static void RegisterStages()
		{
			foreach (int world in new[] { 100, 200, 300 })
				for (int stage = 1; stage <= 15; stage++)
				{
					// number is a fresh variable on each pass, so every lambda keeps its own stage
					// number. Capturing the loop variable stage instead would give all of them its
					// value after the loop, 16.
					int number = world + stage;
					Engine.RegisterPrefab("Stage/" + number, () => StagePrefab(number));
				}
			Engine.RegisterPrefab("New Unit/Invader1", () => Invader("Invader1", 60, 1.5f, 10));
			Engine.RegisterPrefab("New Unit/Invader2", () => Invader("Invader2", 120, 1.0f, 20));
			RegisterFight();
		}

		/// <summary>
		/// Builds the stage root directly, not through Asset; its parts are separate assets
		/// referenced by field. Every stage shares this layout, and only iStageNum and the waves
		/// differ.
		/// </summary>
		static GameObject StagePrefab(int number)
		{
			DF_StageMng stage = Add<DF_StageMng>("Stage" + number);
			stage.iStageNum = number;
			stage.CastlePosition = new Vector3(11, 0, -1);
			stage.MyCamera = StageCamera();
			stage.MyMap = Map();
			stage.MyHero = Hero();
			stage.MyCastle = Castle();
			stage.MyProcess = PlayProcess();
			// number % 100 is the stage within its world: 207 gives 7.
			stage.MyWaveManager = WaveManager(number % 100);
			stage.MyPlayUI = PlayUI();
			return stage.gameObject;
		}

		static GameObject StageCamera()
		{
			return Asset(() =>
			{
				CameraOrbit orbit = Add<CameraOrbit>("Main Camera");
				orbit.gameObject.AddComponent<Camera>();
				// Facing (0, -10, 7) points the camera down and toward +z, steeper than 45 degrees
				// because the drop of 10 exceeds the run of 7.
				orbit.transform.forward = new Vector3(0, -10, 7);
				DF_SoundManager sound = Child<DF_SoundManager>(orbit.gameObject, "SoundManager");
				sound.Source = sound.gameObject.AddComponent<AudioSource>();
				sound.Source.playOnAwake = false;
				orbit.m_MySoundMng = sound.gameObject;
				return orbit.gameObject;
			});
		}

		static GameObject Map()
		{
			return Asset(() =>
			{
				DF_MapManager map = Add<DF_MapManager>("Map");
				DF_PathManager path = Child<DF_PathManager>(map.gameObject, "Path1");
				path.m_trPathlist = Enumerable.Range(0, 12).Select(i =>
				{
					Transform point = new GameObject("P" + i).transform;
					point.parent = path.transform;
					// Twelve points along z = -1, from x = -11 to 11 in steps of 2. P0 is at -11
					// and P11 at 11, the castle's x.
					point.position = new Vector3(-11 + 2 * i, 0, -1);
					return point;
				}).ToArray();
				map.MyPathList = new[] { path.gameObject };
				DF_TileManager tiles = Child<DF_TileManager>(map.gameObject, "TileList");
				for (int x = 0; x < 12; x++)
					for (int z = 0; z < 8; z++)
					{
						// There are 96 tiles centred from x -11 to 11 and z -7 to 7. Row index 3
						// is z = -1, the path. Rows 2 and 4 (z = -3 and 1) take towers up to x =
						// 7, because x < 10; the two columns at x 9 and 11 go to the hero.
						DF_Tile tile = Child<DF_Tile>(tiles.gameObject, "Tile" + x + "_" + z);
						tile.transform.position = new Vector3(-11 + 2 * x, 0, -7 + 2 * z);
						tile.gameObject.layer = Layer("Tile");
						tile.gameObject.AddComponent<MeshRenderer>();
						tile.gameObject.AddComponent<BoxCollider>().size = new Vector3(2, 0.2f, 2);
						// towers go on the rows along the path (use 0); the hero walks the rest (use 2)
						tile.m_iUse = (z == 2 || z == 4) && x < 10 ? 0 : 2;
					}
				return map.gameObject;
			});
		}

		static GameObject Hero()
		{
			return Asset(() =>
			{
				DF_HeroCtrl hero = Add<DF_HeroCtrl>("Hero");
				hero.gameObject.layer = Layer("Hero");
				SphereCollider range = hero.gameObject.AddComponent<SphereCollider>();
				range.isTrigger = true;
				range.radius = 1.5f;
				// The hero, the princess and the invaders each get a rigidbody without gravity.
				// Unity needs a rigidbody on one side of a contact for trigger events.
				hero.gameObject.AddComponent<Rigidbody>().useGravity = false;
				hero.gameObject.AddComponent<DF_HeroInventory>();
				hero.gameObject.AddComponent<DF_MinimapPos>();
				// The mask selects the Tile layer alone, the same mask PlayProcess uses.
				hero.Pickmask = 1 << Layer("Tile");
				Blanks(hero, "PointArrow", "WheelwindEffect", "CastingEffect", "JumpAttackEffect", "EarthShakeEffect", "BurnEffect", "FearEffect", "SturnEffect");
				Sized(hero, 4, "m_btn_Active_SkillList", "m_btn_UnActive_SkillList");
				Sized(hero, 10, "m_tDelayNumList");

				DF_Knight knight = Child<DF_Knight>(hero.gameObject, "Knight");
				knight.m_MyDummy = new GameObject("WeaponDummy").transform;
				knight.m_MyDummy.parent = knight.transform;
				Animation animation = knight.gameObject.AddComponent<Animation>();
				animation.AddClip("Knight01_Idle01", 1.0f, true);
				animation.AddClip("Knight01_Run01", 0.8f, true);
				animation.AddClip("Knight01_Attack01", 0.6f, false, 0.3f, "AttackTarget");
				animation.AddClip("Knight01_Skill01", 1.0f, false);
				animation.AddClip("Knight01_Skill02", 0.6f, false);
				// The knight child is the model that m_MyHero refers to. Its weapon dummy sits
				// under the knight, not under the hero root.
				hero.m_MyHero = knight.gameObject;

				DF_Aura aura = Child<DF_Aura>(hero.gameObject, "Aura");
				aura.gameObject.AddComponent<SphereCollider>().isTrigger = true;
				aura.gameObject.AddComponent<Projector>();
				// The aura's trigger sphere and projector share the aura child, separate from the
				// hero's own 1.5 trigger.
				hero.m_MyAura = aura;
				return hero.gameObject;
			});
		}

		static GameObject Castle()
		{
			return Asset(() =>
			{
				DF_Castle castle = Add<DF_Castle>("Castle");
				BoxCollider gate = castle.gameObject.AddComponent<BoxCollider>();
				gate.isTrigger = true;
				gate.size = new Vector3(2, 2, 2);
				castle.DamageEffect = Blank("CastleDamage");
				castle.CreatePosition = new GameObject("CreatePosition");
				castle.CreatePosition.transform.parent = castle.transform;
				// These positions are set after parenting and are world positions, not offsets
				// from the castle.
				castle.CreatePosition.transform.position = new Vector3(-2, 0, 2);
				DF_Princess princess = Child<DF_Princess>(castle.gameObject, "Princess");
				princess.transform.position = new Vector3(1.5f, 0, 0);
				princess.gameObject.layer = Layer("Princess");
				princess.gameObject.AddComponent<PackedSprite>();
				SphereCollider body = princess.gameObject.AddComponent<SphereCollider>();
				body.isTrigger = true;
				body.radius = 0.3f;
				princess.gameObject.AddComponent<Rigidbody>().useGravity = false;
				princess.m_MyCatsle = castle;
				// Castle and princess point at each other.
				castle.m_MyPrincess = princess.gameObject;
				return castle.gameObject;
			});
		}

		static GameObject PlayProcess()
		{
			return Asset(() =>
			{
				DF_PlayMain main = Add<DF_PlayMain>("PlayProcess");
				// The tower list, grid and tile marker are children, so this asset's fill covers
				// them.
				main.m_goTowerList = Child<DF_TowerListManager>(main.gameObject, "TowerList").gameObject;
				main.m_goMyGird = new GameObject("Grid");
				main.m_goMyGird.transform.parent = main.transform;
				DF_TileControl marker = Child<DF_TileControl>(main.gameObject, "TileMarker");
				marker.gameObject.AddComponent<Projector>();
				main.m_goMyTile = marker.gameObject;
				main.Pickmask = 1 << Layer("Tile");
				main.METEO = Blank("Meteo");
				main.WARRNING = Blank("Warning");
				// One tower asset per type. Arrow feeds NormalTower and Bomb feeds CannonTower.
				main.NormalTower = Tower("Arrow");
				main.IceTower = Tower("Ice");
				main.CannonTower = Tower("Bomb");
				main.ThunderTower = Tower("Thunder");
				Sized(main, 4, "m_TowerUIList", "m_TowerUnableList", "m_rcTowerUIList");
				return main.gameObject;
			});
		}

		static GameObject Notice(string name, string text)
		{
			// Each notice is its own asset, and its text goes into m_MyContents.
			return Asset(() => { Warrning notice = Add<Warrning>(name); notice.m_MyContents = text; return notice.gameObject; });
		}

		/// <summary>Two waves; from a world's 6th stage the first brings the invaders with abilities, and its 15th ends with the boss.</summary>
		static GameObject WaveManager(int stage)
		{
			return Asset(() =>
			{
				DF_MonsterManager waves = Add<DF_MonsterManager>("WaveManager");
				waves.m_InvadorList = Child<DF_InvadorListManager>(waves.gameObject, "InvadorList").gameObject;
				waves.StageIntro = Asset(() => { DF_StageIntro intro = Add<DF_StageIntro>("StageIntro"); intro.StageIntro = new Texture2D[2]; return intro.gameObject; });
				waves.WaveStart = Notice("WaveStart", "Wave Start!");
				waves.WaveClear = Notice("WaveClear", "Wave Clear!");
				DF_WavePath path = Child<DF_WavePath>(waves.gameObject, "WavePath1");
				path.MyPathNum = 1;
				// Before stage 6, wave 1 is four Invader1. From stage 6 on, it is one each of
				// invaders 3 to 7. Wave 2 mixes 1 and 2 with an increase of 1.2.
				path.MyWaveList = new[] { Wave(path, 1, stage < 6 ? new[] { 1, 1, 1, 1 } : new[] { 3, 4, 5, 6, 7 }, 1.5f, 1f), Wave(path, 2, new[] { 1, 2, 1, 2 }, 1.5f, 1.2f) };
				// Only a world's 15th stage (115, 215, 315) adds wave 3 with the boss, Invader9.
				// Append returns a new sequence, hence ToArray and the reassignment.
				if (stage == 15) path.MyWaveList = path.MyWaveList.Append(Wave(path, 3, new[] { 9 }, 1.5f, 1f)).ToArray();
				// Both totals follow the list: 2 waves, or 3 on a 15th stage.
				path.TotalWaveCount = path.MyWaveList.Length;
				waves.MyPathManager = new[] { path.gameObject };
				waves.m_iMyPathCount = 1;
				waves.m_iTotalWaveCount = path.TotalWaveCount;
				// The weapon, ring and shoe chances add up to 100.
				waves.WeaponDropProb = 50;
				waves.RingDropProb = 25;
				waves.ShoesDropProb = 25;
				waves.ItemMinGrade = 0;
				waves.ItemMaxGrade = 4;
				// One array of {1, 6} is stored in all four gap fields, so the four share it.
				waves.WeaponGap = waves.RingGap = waves.Shop_RingGap = waves.ShoesGap = new[] { 1, 6 };
				return waves.gameObject;
			});
		}

		static GameObject Wave(DF_WavePath path, int number, int[] invaders, float interval, float increase)
		{
			// Each wave is a child of the path, named Wave1, Wave2 or Wave3.
			DF_WaveSetInfo wave = Child<DF_WaveSetInfo>(path.gameObject, "Wave" + number);
			wave.InvaderList = invaders;
			// TotalCount equals the number of codes in invaders, and the same increase goes to
			// both hit points and gold.
			wave.TotalCount = invaders.Length;
			wave.MyCreatTime = interval;
			wave.IncreaseHp = wave.IncreaseGold = increase;
			return wave.gameObject;
		}

		static GameObject PlayUI()
		{
			return Asset(() =>
			{
				TestPlayUI ui = Add<TestPlayUI>("PlayUI");
				ui.LoadingImg = LoadingPrefab();
				ui.CashItemPopup = Asset(() => Add<CashItemPopup>("CashItemPopup").gameObject);
				// Ten and eleven slots for the number lists, three stars, and two entries for each
				// button.
				Sized(ui, 10, "m_tNumList", "m_tWaveNumList");
				Sized(ui, 11, "m_tLevelNumList", "m_tGageNumList");
				Sized(ui, 3, "ClearStar");
				Sized(ui, 2, "m_btnPlay", "m_btnMusic", "m_btnSound");
				return ui.gameObject;
			});
		}

		/// <summary>
		/// Builds the invader root directly, since it is registered by name rather than through
		/// Asset, so it fills its own art at the end. Score and experience equal the price:
		/// Invader2 gives 20 of each.
		/// </summary>
		static GameObject Invader(string name, int health, float speed, int price)
		{
			DF_Monster invader = Add<DF_Monster>(name);
			invader.gameObject.layer = Layer("Unit");
			invader.gameObject.AddComponent<SphereCollider>().radius = 0.3f;
			invader.gameObject.AddComponent<Rigidbody>().useGravity = false;
			invader.gameObject.AddComponent<DF_MinimapPos>();
			invader.m_iHealth = health;
			invader.m_fSpeed = speed;
			invader.m_iPrice = price;
			invader.m_iScore = price;
			invader.m_iExp = price;
			invader.m_fItemDropProb = 10;
			invader.m_fHeight = 0.5f;
			invader.fUI_Height = 20;
			Blanks(invader, "DestroyEffect", "DamageEffect", "CriticalEffect");
			invader.DamagePoint = Asset(() => Add<DF_DamagePoint>("DamagePoint").gameObject);
			// The sprite child carries the packed sprite, the renderer and the billboard, separate
			// from the root's collider.
			DF_SpriteControl sprite = Child<DF_SpriteControl>(invader.gameObject, "Sprite");
			sprite.gameObject.AddComponent<PackedSprite>();
			sprite.gameObject.AddComponent<MeshRenderer>();
			sprite.gameObject.AddComponent<DF_Billboard>();
			// Anything added after this fill, such as components set in Ability, gets no
			// placeholders.
			Art.FillTree(invader.gameObject);
			return invader.gameObject;
		}
	}
}
