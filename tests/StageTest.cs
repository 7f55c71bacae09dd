// A stage as the game plays it: the save's hero, the stage chosen, the stage scene loaded.
using System.Linq;
using UnityEngine;

public abstract class StageTest : GameTest
{
	protected static void Play(int stage = 101, System.Action save = null)
	{
		Start("Start");
		DB.SetHeroName("Arthur");
		// The save callback runs after the hero is named and before the stage is chosen, so it can
		// override saved keys.
		if (save != null) save();
		DB.iStartStageNum = stage;
		Application.LoadLevel("Stage");
		Run("wait 4");
	}

	protected static TestPlayUI UI { get { return Get<TestPlayUI>("PlayUI"); } }
	protected static DF_HeroCtrl Hero { get { return Get<DF_HeroCtrl>("Hero"); } }
	protected static DF_Monster[] Invaders { get { return Engine.Objects.Select(g => g.GetComponent<DF_Monster>()).Where(m => m != null).ToArray(); } }

	protected static DF_Tile Tile(int x, int z) { return GameObject.Find("Tile" + x + "_" + z).GetComponent<DF_Tile>(); }
	protected static string Tap(Vector3 world)
	{
		Vector3 s = Camera.main.WorldToScreenPoint(world);
		// WorldToScreenPoint counts y up from the bottom, while the click counts y down from the
		// top, hence the flip.
		return "click " + s.x + " " + (Screen.height - s.y);
	}

	/// <summary>Builds a tower of the kind (menu button 0 Arrow, 1 Ice, 2 Bomb, 3 Thunder) on the tile beside the hero.</summary>
	protected static DF_TowerControl Build(int kind)
	{
		Run(Tap(Tile(9, 4).transform.position));
		Wait(1);
		Click("DF_PlayMain.m_TowerUIList[" + kind + "]");
		return GameObject.Find("TowerList").GetComponentInChildren<DF_TowerControl>();
	}

	/// <summary>Puts the hero in a corner of the map, away from the path and the towers.</summary>
	protected static void HeroAside() { Hero.SetPosition(new Vector3(-9, 0, 7)); }

	/// <summary>Kills each invader the frame after it comes, wave after wave, until the one looked for comes (it is left alive)
	/// or the stage is cleared.</summary>
	protected static DF_Monster KillUntil(System.Func<DF_Monster, bool> wanted)
	{
		DF_Monster[] seen = { };
		// The 5000-pass cap ends the loop if the stage never clears, and null is returned.
		for (int i = 0; i < 5000 && !UI.m_bClearStage; i++)
		{
			DF_Monster found = Invaders.FirstOrDefault(wanted);
			if (found != null) { Run("wait 1"); return found; }
			// Invaders already destroyed come back as null and are skipped.
			foreach (DF_Monster m in seen.Where(m => m != null)) m.OnDamage(100000, false, false);
			seen = Invaders;
			Run("wait 1");
		}
		return null;
	}

	/// <summary>Brings an invader onto the path as DF_WavePath does.</summary>
	protected static DF_Monster Spawn(int code)
	{
		DF_MonsterManager waves = Get<DF_MonsterManager>("WaveManager");
		GameObject go = (GameObject)Object.Instantiate(Resources.Load("New Unit/Invader" + code));
		// The name and parent match what the wave manager uses for its invaders.
		go.transform.parent = waves.m_InvadorList.transform;
		go.name = "Invador";
		DF_Monster invader = go.GetComponent<DF_Monster>();
		invader.m_MyManager = waves;
		invader.SetPathManager(waves.MyPathList[0].GetComponent<DF_PathManager>());
		// This invader skips the wave, so the list's total is raised by hand to keep it counted.
		waves.m_InvadorList.GetComponent<DF_InvadorListManager>().m_iTotalCount++;
		Run("wait 1");
		return invader;
	}
}
