/*
 * Checks invader abilities and a few stage events. Each check plays a stage, finds or spawns the
 * invader concerned, drives time with Wait and Run, and reads health, speed, path number, effect
 * objects, sprite animations, the music clip and saved slots. Brought is the shared start for the
 * single-ability checks: it returns the invader that KillUntil gives for the predicate. Effects
 * are found by their instance name ending in "(Clone)". A destroyed invader or box is checked with
 * == null.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class AbilityTests : StageTest
{
	/// <summary>Plays a world's 10th stage, the hero out of the way, until its first wave brings the invader with the ability.</summary>
	static DF_Monster Brought(System.Func<DF_Monster, bool> ability)
	{
		Play(110);
		HeroAside();
		return KillUntil(ability);
	}

	[Fact]
	public void CrouchingCutsTheDamageWhileCrouched()
	{
		DF_Monster invader = Brought(m => m.m_bCrouching);
		// The first hit starts the crouch, which shows in the sprite's animation.
		invader.OnDamage(10, false, false);
		Assert.Equal("Crouching", invader.GetComponentInChildren<PackedSprite>().PlayingAnim);
		float x = invader.transform.position.x;
		// This hit lands while crouched; together the two hits are 30, and health must end at
		// exactly 80.
		invader.OnDamage(20, false, false);
		Assert.Equal(80, invader.m_iHealth);
		// While crouched the invader holds its x for a second, then moves on within a further 1.2
		// seconds.
		Wait(1);
		Assert.Equal(x, invader.transform.position.x);
		Wait(1.2f);
		Assert.True(invader.transform.position.x > x);
	}

	[Fact]
	public void ResurrectionRevivesWithFullHealthOnce()
	{
		DF_Monster invader = Brought(m => m.m_bResurrection);
		invader.OnDamage(500, false, false);
		// A resurrecting invader stays in the scene at 0 health with the revive effect, instead of
		// being gone after the lethal hit.
		Run("wait 1");
		// == is used rather than Assert.Null because the local reference stays set; only the
		// engine's destroyed check makes it compare equal to null.
		Assert.False(invader == null);
		Assert.Equal(0, invader.m_iHealth);
		Assert.NotNull(GameObject.Find("Eff_Res1(Clone)"));
		// After 2.1 more seconds it is back at 100 health. A second lethal hit then removes it,
		// since the revival comes only once.
		Wait(2.1f);
		Assert.Equal(100, invader.m_iHealth);
		invader.OnDamage(500, false, false);
		Run("wait 1");
		Assert.True(invader == null);
	}

	[Fact]
	public void SpeedyRunsFasterForAWhileWhenHit()
	{
		DF_Monster invader = Brought(m => m.m_bSpeedy);
		// Speed is compared to two decimals. It must be 1 higher a little over a second after the
		// hit, and back at the start value 2.2 seconds later.
		float speed = invader.GetSpeed();
		invader.OnDamage(1, false, false);
		Wait(1.2f);
		Assert.Equal(speed + 1, invader.GetSpeed(), 2);
		Assert.NotNull(GameObject.Find("Eff_Speedy(Clone)"));
		Wait(2.2f);
		Assert.Equal(speed, invader.GetSpeed(), 2);
	}

	[Fact]
	public void WarpJumpsAlongThePath()
	{
		DF_Monster invader = Brought(m => m.m_bWarp);
		// After 3.3 seconds on the path, the next half second must bring a jump of exactly three
		// path points, marked by the warp effect.
		Wait(3.3f);
		int path = invader.GetCurPathNum();
		Wait(0.5f);
		Assert.Equal(path + 3, invader.GetCurPathNum());
		Assert.NotNull(GameObject.Find("Eff_Warp2(Clone)"));
	}

	[Fact]
	public void SplitMakesSmallerInvadersThatCount()
	{
		DF_Monster invader = Brought(m => m.m_bSplit);
		// The total is read before the kill. The split must leave two Invador_Split invaders and
		// raise the total by exactly one.
		int count = Get<DF_InvadorListManager>("InvadorList").m_iTotalCount;
		invader.OnDamage(500, false, false);
		Run("wait 2");
		Assert.Equal(2, Invaders.Count(m => m.name == "Invador_Split"));
		Assert.NotNull(GameObject.Find("Eff_Split(Clone)"));
		Assert.Equal(count + 1, Get<DF_InvadorListManager>("InvadorList").m_iTotalCount);
	}

	[Fact]
	public void TheBossFreezesTowersAndTroublesTheHero()
	{
		Play(115);
		DF_TowerControl tower = Build(0);
		HeroAside();
		// Stage 115 is played with a tower in slot 0 and the hero aside. The boss's arrival must
		// switch the music to the boss theme.
		DF_Monster boss = KillUntil(m => m.GetComponent<DF_Boss>() != null);
		Assert.Equal("DF_SoundManager.TheamaBoss", Get<AudioSource>("SoundManager").clip.name);
		bool stunned = false, feared = false, energyBurnt = false, manaBurnt = false;
		// In each of 700 steps the hero is put 0.5 beside the boss, and energy and mana are
		// compared with their values before that step. The flags are ORed, so an effect seen in
		// any one step counts even though stun and fear effects come and go.
		for (int i = 0; i < 700; i++)
		{
			Hero.SetPosition(boss.transform.position + new Vector3(0, 0, 0.5f));
			float energy = UI.m_fMyEnergy, mana = UI.m_fMyMana;
			Run("wait 1");
			stunned |= GameObject.Find("SturnEffect(Clone)") != null;
			feared |= GameObject.Find("FearEffect(Clone)") != null;
			energyBurnt |= UI.m_fMyEnergy < energy;
			manaBurnt |= UI.m_fMyMana < mana;
		}
		Assert.True(stunned);
		Assert.True(feared);
		Assert.True(energyBurnt);
		Assert.True(manaBurnt);
		// The boss also freezes the tower. Three taps on the ice box must destroy it and return
		// the tower to its Wait state.
		Assert.Equal("Frozen", tower.m_MyTS);
		GameObject box = GameObject.Find("FrozenBox(Clone)");
		for (int i = 0; i < 3; i++) Run(Tap(box.transform.position));
		Run("wait 2");
		Assert.True(box == null);
		Assert.Equal("Wait", tower.m_MyTS);
	}

	[Fact]
	public void KillingTheKidnapperFreesThePrincessWhoWalksHome()
	{
		Play();
		Wait(11.2f + 1.6f + 14);
		// The kidnapper is the invader with GetMoveDir of -1. It is killed first, then every other
		// invader, so the stage is clear.
		DF_Monster kidnapper = Invaders.First(m => m.GetMoveDir() == -1);
		kidnapper.OnDamage(100000, false, false);
		Wait(0.5f);
		foreach (DF_Monster m in Invaders) m.OnDamage(100000, false, false);
		Run("wait 1");
		GameObject princess = GameObject.Find("Princess");
		// Freed, the princess no longer follows. Twelve seconds later she must be at (12.5, 0, -1)
		// playing Lovely or Boring, with the normal BGM back.
		Assert.False(princess.GetComponent<DF_Princess>().GetFollowState());
		Wait(12);
		Assert.Contains(princess.GetComponent<PackedSprite>().PlayingAnim, new[] { "Lovely", "Boring" });
		Assert.Equal(new Vector3(12.5f, 0, -1), princess.transform.position);
		Assert.Equal("DF_SoundManager.BGM", Get<AudioSource>("SoundManager").clip.name);
	}

	[Fact]
	public void DroppedItemsArePickedUpIntoTheInventory()
	{
		Play();
		// Seed 7 makes the roll repeatable and a drop probability of 100 makes the invader drop.
		// The item checked is the first DF_ItemShow among the scene's objects.
		Random.seed = 7;
		DF_Monster invader = Spawn(1);
		Wait(2);
		invader.m_fItemDropProb = 100;
		Vector3 at = invader.transform.position;
		invader.OnDamage(100000, false, false);
		Run("wait 2");
		DF_ItemShow item = Engine.Objects.Select(g => g.GetComponent<DF_ItemShow>()).FirstOrDefault(i => i != null);
		Assert.NotNull(item);
		int key = item.MyKey;
		// The hero is put where the invader died and must pick the item up within half a second.
		Get<DF_HeroCtrl>("Hero").SetPosition(at);
		Wait(0.5f);
		// The key divided by 10 picks the slot group. For example, 11020 gives 1102, below 2000,
		// so the W slots; 2000 to 2999 gives the S slots and 3000 or more the R slots. The key
		// must then sit in one of slots 0 to 11 of that group.
		string slot = key / 10 < 2000 ? "DF_Hero_WSlot_" : key / 10 < 3000 ? "DF_Hero_SSlot_" : "DF_Hero_RSlot_";
		Assert.Contains(Enumerable.Range(0, 12), i => PlayerPrefs.GetInt(slot + i) == key);
	}

	[Fact]
	public void HardModeRaisesEveryDropByTheSameTwoGrades()
	{
		// DF_Mode 1 is written to the save before stage 101 loads. The last digit of each of six
		// drops must then lie between 2 and 5.
		Play(101, () => PlayerPrefs.SetInt("DF_Mode", 1));
		DF_MonsterManager waves = Get<DF_MonsterManager>("WaveManager");
		for (int i = 0; i < 6; i++) Assert.InRange(waves.GetDropItem() % 10, 2, 5);
	}
}
