// What a stage fights with: the four towers and their missiles, the construct, sparks and frozen box, and the
// invaders with abilities and the boss ("New Unit/Invader3" to "Invader9").
using System.Linq;
using UnityEngine;

namespace DFHost
{
	static partial class Scenes
	{
		/// <summary>
		/// Registers the prefabs a stage loads by name, other than the stage layouts and invaders 1
		/// and 2, which RegisterStages registers before calling this: a bare construct and bare
		/// sparks, the two missiles, and invaders 3 to 7 and 9.
		/// </summary>
		static void RegisterFight()
		{
			Engine.RegisterPrefab("Tower/TowerResources/Construct", () => new GameObject("Construct"));
			Engine.RegisterPrefab("Effect/Sparks", () => new GameObject("Sparks"));
			// the project's layer collision matrix: a bomb meets only the invaders
			for (int layer = 0; layer < 32; layer++)
				if (layer != Layer("Unit")) Physics.IgnoreLayerCollision(Layer("Bomb"), layer);
			// The bomb sits on layer "Bomb", which the loop above leaves colliding with "Unit"
			// alone. Its goEff is a separate asset: a DF_ZoneDamage object on layer "BombDamage"
			// with a trigger sphere of radius 1.5.
			Engine.RegisterPrefab("Bomb", () =>
			{
				DF_BombControl bomb = Missile<DF_BombControl>("Bomb");
				bomb.m_fSpeed = 6;
				bomb.goEff = Asset(() =>
				{
					DF_ZoneDamage zone = Add<DF_ZoneDamage>("Explosion");
					zone.gameObject.layer = Layer("BombDamage");
					SphereCollider area = zone.gameObject.AddComponent<SphereCollider>();
					area.isTrigger = true;
					area.radius = 1.5f;
					return zone.gameObject;
				});
				return bomb.gameObject;
			});
			// The iceball gets the same speed of 6 as the bomb, but its effect is only a blank
			// object named IceEffect.
			Engine.RegisterPrefab("Iceball", () =>
			{
				DF_IceBallControl ice = Missile<DF_IceBallControl>("Iceball");
				ice.m_fSpeed = 6;
				ice.goEff = Blank("IceEffect");
				return ice.gameObject;
			});
			// Invaders 3 to 7 share Ability's base stats (health 100, speed 1.2, price 15). They
			// differ only in the DF_Monster flags and timings that each lambda sets.
			Engine.RegisterPrefab("New Unit/Invader3", () => Ability("Invader3", m => { m.m_bCrouching = true; m.m_fCrouchingKeepTime = 2; m.m_fCrouchingDelayTime = 3; m.m_fCrouchingDefenseRate = 50; }));
			Engine.RegisterPrefab("New Unit/Invader4", () => Ability("Invader4", m => { m.m_bResurrection = true; m.m_iResurrectionCount = 1; m.m_fResurrectionTime = 2; }));
			Engine.RegisterPrefab("New Unit/Invader5", () => Ability("Invader5", m => { m.m_bSpeedy = true; m.m_fAddSpeed = 1; m.m_fSpeedBoostTime = 2; m.m_fSBDelayTime = 3; }));
			Engine.RegisterPrefab("New Unit/Invader6", () => Ability("Invader6", m => { m.m_bWarp = true; m.m_iWarpCount = 3; m.m_fWarpDelayTime = 3; m.m_fWarpActionTime = 0.5f; }));
			// Invader7 splits into two copies of an Invader8 asset that is built only here: health
			// 30, speed 1.5, price 5.
			Engine.RegisterPrefab("New Unit/Invader7", () => Ability("Invader7", m => { m.m_bSplit = true; m.SplitCount = 2; m.SplitObject = Asset(() => Invader("Invader8", 30, 1.5f, 5)); }));
			// The boss overrides the base health to 1000 and speed to 0.8, then adds DF_Boss on
			// the same object with m_MyRoot pointing back to it. The chained assignments give
			// grouped skills equal values: fear and stun share a delay of 8, the two burns a delay
			// of 6 and a value of 20.
			Engine.RegisterPrefab("New Unit/Invader9", () => Ability("Invader9", m =>
			{
				m.m_iHealth = 1000;
				m.m_fSpeed = 0.8f;
				DF_Boss boss = m.gameObject.AddComponent<DF_Boss>();
				boss.m_MyRoot = m.gameObject;
				boss.m_bFrozenTower = boss.m_bFear = boss.m_bSturn = boss.m_bBurnEnergy = boss.m_bBurnMana = true;
				boss.m_fSkill_FT_Time = 5;
				boss.m_fCast_FT_Time = 1;
				boss.m_fFearKeepTime = 2;
				boss.m_fFearCastTime = boss.m_fSturnCastTime = boss.m_BE_CastTime = boss.m_BM_CastTime = 1;
				boss.m_fFearWaitTime = 1;
				boss.m_fFearDelayTime = boss.m_fSturnDelayTime = 8;
				boss.m_fSturnKeepTime = 1;
				boss.m_BE_DelayTime = boss.m_BM_DelayTime = 6;
				boss.m_BurnEnergyValue = boss.m_BurnManaValue = 20;
			}));
		}

		/// <summary>
		/// Invader has already run Art.FillTree when set is called. Values set here are kept, but
		/// components added here, such as the boss's DF_Boss, get no placeholder art.
		/// </summary>
		static GameObject Ability(string name, System.Action<DF_Monster> set)
		{
			GameObject invader = Invader(name, 100, 1.2f, 15);
			set(invader.GetComponent<DF_Monster>());
			return invader;
		}

		/// <summary>
		/// Each missile goes on the layer named like the missile itself, so "Arrow" lands on layer
		/// "Arrow". Its trigger sphere has radius 0.2.
		/// </summary>
		static T Missile<T>(string name) where T : Component
		{
			T missile = Add<T>(name);
			missile.gameObject.layer = Layer(name);
			SphereCollider body = missile.gameObject.AddComponent<SphereCollider>();
			body.isTrigger = true;
			body.radius = 0.2f;
			return missile;
		}

		/// <summary>
		/// The box collider and Pickmask both use layer "TouchBox". Shifting 1 by that layer number
		/// gives a one-bit mask that selects only such colliders.
		/// </summary>
		static GameObject FrozenBoxPrefab()
		{
			return Asset(() =>
			{
				DF_FrozenBox box = Add<DF_FrozenBox>("FrozenBox");
				box.gameObject.layer = Layer("TouchBox");
				box.gameObject.AddComponent<BoxCollider>().size = new Vector3(2, 3, 2);
				box.Pickmask = 1 << Layer("TouchBox");
				box.TouchMessage = new[] { Blank("Touch1"), Blank("Touch2"), Blank("Touch3") };
				return box.gameObject;
			});
		}

		/// <summary>
		/// The six build times and six grade models (typeModel0 to typeModel5) line up by index.
		/// The switch adds the attacking script and links it both ways with DF_TowerControl through
		/// m_MyTowerCtrl and ScriptSubControl.
		/// </summary>
		static GameObject Tower(string type)
		{
			return Asset(() =>
			{
				DF_TowerControl tower = Add<DF_TowerControl>(type + "Tower");
				tower.gameObject.layer = Layer("Tower");
				tower.TowerType = type;
				tower.m_fBuildTimeList = new[] { 2f, 2f, 3f, 4f, 5f, 6f };
				tower.TowerResourceList = Enumerable.Range(0, 6).Select(g => Asset(() =>
				{
					DF_TowerDirection model = Add<DF_TowerDirection>(type + "Model" + g);
					model.iType = 1;
					model.gameObject.AddComponent<Animation>().AddClip("Take 001", 0.5f, false);
					return model.gameObject;
				})).ToArray();
				tower.PowerUpEff = Asset(() => { GameObject effect = new GameObject("PowerUp"); effect.AddComponent<MeshRenderer>(); return effect; });
				tower.FrozenBox = FrozenBoxPrefab();
				// The area object is made and parented directly, not through Asset, so it stays
				// inside the tower's tree and is filled along with it.
				tower.m_goMyArea = new GameObject("Area");
				tower.m_goMyArea.transform.parent = tower.transform;
				tower.m_goMyArea.AddComponent<MeshRenderer>();
				BoxCollider touch = Child<BoxCollider>(tower.gameObject, "TouchBox");
				touch.gameObject.layer = Layer("TouchBox");
				touch.size = new Vector3(1.6f, 3, 1.6f);
				// The tower itself carries only a trigger sphere. The solid box for picking is on
				// the TouchBox child, which is what DF_TowerUI's mask selects.
				tower.gameObject.AddComponent<SphereCollider>().isTrigger = true;
				tower.gameObject.AddComponent<DF_TowerUI>().Pickmask = 1 << Layer("TouchBox");
				switch (type)
				{
				case "Arrow":
					DF_ArrowTower arrow = tower.gameObject.AddComponent<DF_ArrowTower>();
					arrow.m_MyTowerCtrl = tower;
					arrow.m_goMyBullet = Asset(() => { DF_ArrowControl shot = Missile<DF_ArrowControl>("Arrow"); shot.m_fSpeed = 10; shot.goEff = Blank("ArrowHit"); return shot.gameObject; });
					tower.ScriptSubControl = arrow;
					break;
				case "Bomb":
					DF_BombTower bomb = tower.gameObject.AddComponent<DF_BombTower>();
					bomb.m_MyTowerCtrl = tower;
					tower.ScriptSubControl = bomb;
					break;
				case "Ice":
					DF_IceTower ice = tower.gameObject.AddComponent<DF_IceTower>();
					ice.m_MyTowerCtrl = tower;
					tower.ScriptSubControl = ice;
					break;
				// Any type other than Arrow, Bomb or Ice ends up here, not only "Thunder".
				default:
					DF_ThunderTower thunder = tower.gameObject.AddComponent<DF_ThunderTower>();
					thunder.m_MyTowerCtrl = tower;
					// Six entries, one per index of m_fBuildTimeList and TowerResourceList.
					thunder.m_iGradeTargetCont = new[] { 1, 1, 2, 2, 3, 3 };
					thunder.m_goMyBullet = Asset(() =>
					{
						DF_Thunder bolt = Add<DF_Thunder>("Thunderbolt");
						bolt.gameObject.AddComponent<PackedSprite>();
						bolt.goEff = Blank("ThunderHit");
						return bolt.gameObject;
					});
					tower.ScriptSubControl = thunder;
					break;
				}
				return tower.gameObject;
			});
		}
	}
}
