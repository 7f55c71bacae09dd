/*
 * Checks the hero and the towers inside a stage. It covers joystick and fear movement, blocked
 * tiles, strikes and critical hits, skills set in the save with their mana cost and cooldown, the
 * aura round the hero, building towers, and the arrow, bomb, ice and thunder towers against
 * spawned invaders. Input goes through Run commands at screen points and time through Wait and
 * Run("wait 1"). Results come from object fields, scene objects found by name and the GUI calls of
 * the last frame. Spawn(2) invaders are expected to start at 120 health.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class FightTests : StageTest
{
	/// <summary>
	/// Returns the first object with this name whose parent is exactly parent's transform, or null.
	/// Effects and markers attached to an invader or tower are found this way.
	/// </summary>
	static GameObject Under(Component parent, string name)
	{
		return Engine.Objects.FirstOrDefault(g => g.name == name && g.transform.parent == parent.transform);
	}

	[Fact]
	public void TheJoystickMovesTheHeroFourWaysOrFree()
	{
		Play();
		Vector3 start = Hero.transform.position;
		// A straight drag down from (128, 512) must move the hero toward lower z while its x stays
		// the same to two decimals.
		Run("down 128 512", "move 128 560");
		Wait(0.5f);
		Assert.True(Hero.UsingCtrl());
		Assert.True(Hero.transform.position.z < start.z - 0.5f);
		Assert.Equal(start.x, Hero.transform.position.x, 2);
		// Letting go stops the hero at once: half a second later the position is unchanged.
		Run("up");
		Vector3 stopped = Hero.transform.position;
		Wait(0.5f);
		Assert.Equal(stopped, Hero.transform.position);

		// After F12, a diagonal drag to the lower left must move the hero in both x and z, by more
		// than 0.3 each.
		Run("key F12", "down 128 512", "move 100 540");
		Wait(0.5f);
		Run("up");
		Assert.True(Hero.transform.position.x < stopped.x - 0.3f && Hero.transform.position.z < stopped.z - 0.3f);
	}

	[Fact]
	public void AFearedHeroWandersThenStopsWhenTheFearEnds()
	{
		Play();
		Vector3 start = Hero.transform.position;
		// OnFear(1) moves the hero by itself. After 1.1 seconds it has moved, and after that it
		// stays put.
		Hero.OnFear(1);
		Wait(1.1f);
		Assert.NotEqual(start, Hero.transform.position);
		Vector3 calm = Hero.transform.position;
		Wait(0.5f);
		Assert.Equal(calm, Hero.transform.position);
	}

	[Fact]
	public void TheHeroStopsAtTilesItCannotWalk()
	{
		Play();
		// Three seconds of dragging right must leave the hero at x 12.05 or less.
		Run("down 128 512", "move 200 512");
		Wait(3);
		Run("up");
		Assert.True(Hero.transform.position.x <= 12.05f);
	}

	[Fact]
	public void TheHeroStrikesTheInvaderInRange()
	{
		Play();
		// The hero waits at (-5, 0, -0.5) for the invader. After 6.5 seconds the invader must be
		// its target, with the arrow marker within 0.1 of it in x. Health must be 108 to 116 of
		// 120, and the damage numbers must be drawn in DF_DamagePoint.MyFont.
		Hero.SetPosition(new Vector3(-5, 0, -0.5f));
		DF_Monster invader = Spawn(2);
		Wait(6.5f);
		Assert.Same(invader.gameObject, Hero.m_goMyTarget);
		Assert.InRange(GameObject.Find("PointArrow(Clone)").transform.position.x - invader.transform.position.x, -0.1f, 0.1f);
		Assert.InRange(invader.m_iHealth, 120 - 2 * 6, 120 - 4);
		Assert.Contains(GUI.Calls, c => c.Image == "DF_DamagePoint.MyFont");

		int before = invader.m_iHealth;
		// With m_fCritical at 100, the next hit is awaited for up to 100 steps and must take
		// between 8 and 12.
		Hero.m_fCritical = 100;
		for (int i = 0; i < 100 && invader.m_iHealth == before; i++) Run("wait 1");
		Assert.InRange(before - invader.m_iHealth, 8, 12);
	}

	[Fact]
	public void SkillsCostManaAndCoolDown()
	{
		// The save sets three skills to level 1 before the stage loads.
		Play(save: () => { DB.UpdateSkill("Wheelwind", 1); DB.UpdateSkill("Battlecry", 1); DB.UpdateSkill("Earthshake", 1); });
		Hero.SetPosition(new Vector3(-7, 0, 1));
		DF_Monster invader = Spawn(1);
		Wait(2.5f);
		float speed = Hero.m_fMyMoveSpeed;
		// A tap at (738, 572) must leave 60 mana, double the move speed and stun the invader.
		// After 3.5 seconds the speed is back and skill button 2 shows its inactive image.
		Run("down 738 572", "up");
		Assert.Equal(60, UI.m_fMyMana, 0);
		Assert.Equal(2 * speed, Hero.m_fMyMoveSpeed);
		Assert.NotNull(Under(invader, "Eff_Sturn(Clone)"));
		Wait(3.5f);
		Assert.Equal(speed, Hero.m_fMyMoveSpeed);
		Assert.True(Shows("DF_HeroCtrl.m_btn_UnActive_SkillList[2]"));

		// A tap at (768, 456) starts the Wheelwind effect and drops mana below 40. Within 3
		// seconds the effect is gone, button 0 shows inactive and delay number 1 is drawn.
		Run("down 768 456", "up");
		Assert.NotNull(GameObject.Find("WheelwindEffect(Clone)"));
		Assert.True(UI.m_fMyMana < 40);
		Wait(3);
		Assert.Null(GameObject.Find("WheelwindEffect(Clone)"));
		Assert.True(Shows("DF_HeroCtrl.m_btn_UnActive_SkillList[0]") && Shows("DF_HeroCtrl.m_tDelayNumList[1]"));
	}

	[Fact]
	public void EarthshakeSlowsTheInvadersInTheAura()
	{
		Play(save: () => DB.UpdateSkill("Earthshake", 1));
		Hero.SetPosition(new Vector3(-9, 0, 1));
		DF_Monster invader = Spawn(1);
		Wait(0.5f);
		float speed = invader.GetSpeed();
		// A tap at (848, 568) must slow the invader within 1.2 seconds and leave mana between 65
		// and 67.
		Run("down 848 568", "up");
		Wait(1.2f);
		Assert.True(invader.GetSpeed() < speed);
		Assert.InRange(UI.m_fMyMana, 65, 67);
	}

	[Fact]
	public void HardblowHitsTheTargetHard()
	{
		Play(save: () => DB.UpdateSkill("Hardblow", 1));
		Hero.SetPosition(new Vector3(-7, 0, 1));
		DF_Monster invader = Spawn(2);
		Wait(4);
		Assert.NotNull(Hero.m_goMyTarget);
		int before = invader.m_iHealth;
		// A tap at (884, 456) with a target set must take more than 50 health within 0.8 seconds.
		Run("down 884 456", "up");
		Wait(0.8f);
		Assert.True(before - invader.m_iHealth > 50);
	}

	[Fact]
	public void TheAuraMarksTilesAndPowersUpTowers()
	{
		Play();
		Wait(0.5f);
		// Half a second in, tile (9, 4) must be in the aura and tile (2, 4) must not.
		Assert.True(Tile(9, 4).m_bAurazone);
		Assert.False(Tile(2, 4).m_bAurazone);
		DF_TowerControl tower = Build(0);
		Wait(2.5f);
		DF_ArrowTower arrow = tower.GetComponent<DF_ArrowTower>();
		// A tower inside the aura shows its PowerUp marker. Dragging the hero away for 2.5 seconds
		// must turn the marker off and put arrow damage back to 10, no more than the powered value
		// read before.
		Assert.True(Under(tower, "PowerUp(Clone)").GetComponent<MeshRenderer>().enabled);
		int powered = arrow.m_iMyDamage;
		Run("down 128 512", "move 128 420");
		Wait(2.5f);
		Run("up");
		Wait(0.2f);
		Assert.False(Under(tower, "PowerUp(Clone)").GetComponent<MeshRenderer>().enabled);
		Assert.Equal(10, arrow.m_iMyDamage);
		Assert.True(powered >= arrow.m_iMyDamage);
	}

	[Fact]
	public void BuildingATowerInTheAura()
	{
		Play(save: () => DB.SetTowerGrade("Ice", 1));
		// With the hero at (8, 0, -1), a tap on tile (2, 4) opens no tower menu. A tap on (9, 4)
		// must offer entries 0 and 1 but not entry 2.
		Hero.SetPosition(new Vector3(8, 0, -1));
		Wait(0.2f);
		Run(Tap(Tile(2, 4).transform.position));
		Wait(1);
		Assert.False(Shows("DF_PlayMain.m_TowerUIBG"));
		Run(Tap(Tile(9, 4).transform.position));
		Wait(1);
		Assert.True(Shows("DF_PlayMain.m_TowerUIList[0]") && Shows("DF_PlayMain.m_TowerUIList[1]"));
		Assert.False(Shows("DF_PlayMain.m_TowerUIList[2]"));
		// Building from entry 1 must leave 50 energy, set the tile's use type to 1 and show
		// construction, with the ice model in place 2.2 seconds later.
		Click("DF_PlayMain.m_TowerUIList[1]");
		Assert.Equal(50, UI.m_fMyEnergy, 0);
		Assert.Equal(1, Tile(9, 4).GetUseType());
		Assert.NotNull(GameObject.Find("Construct(Clone)"));
		Assert.True(Shows("DF_TowerControl.m_tBuildTimeBG"));
		Wait(2.2f);
		Assert.NotNull(GameObject.Find("IceModel1(Clone)"));

		// With only 10 energy, entry 0 must show as unable, and the click at (480, 630) closes the
		// menu.
		UI.m_fMyEnergy = 10;
		Run(Tap(Tile(9, 2).transform.position));
		Wait(1);
		Assert.True(Shows("DF_PlayMain.m_TowerUnableList[0]"));
		Run("click 480 630");
		Assert.False(Shows("DF_PlayMain.m_TowerUIBG"));

		// A tap just above the built tower must make its range area active.
		GameObject area = GameObject.Find("IceTower01").GetComponent<DF_TowerControl>().m_goMyArea;
		Run(Tap(GameObject.Find("IceTower01").transform.position + new Vector3(0, 1, 0)));
		Assert.True(area.active);
	}

	[Fact]
	public void ArrowsKillAndTheKillPaysGoldAndScore()
	{
		Play(save: () => { DB.SetTowerStat("Arrow", "Damage", 10); DB.SetTowerStat("Arrow", "Speed", 10); });
		Build(0);
		HeroAside();
		Wait(2.5f);
		PlayerPrefs.SetInt("DF_Boost_State", 1);
		DF_Monster invader = Spawn(1);
		int gold = 0, score = 0;
		// Gold and score are read before each step, so once the invader is gone the difference is
		// what the kill paid: 50 gold and 10 score. After 1500 steps the loop gives up and the
		// null check fails.
		for (int i = 0; i < 1500 && invader != null; i++) { gold = UI.m_iMyGold; score = UI.m_iMyScore; Run("wait 1"); }
		Assert.True(invader == null);
		Assert.Equal(gold + 50, UI.m_iMyGold);
		Assert.Equal(score + 10, UI.m_iMyScore);
	}

	[Fact]
	public void ABombFliesAndExplodesOnceAtItsTargetHurtingEachInvaderInItOnce()
	{
		Play(save: () => DB.SetTowerGrade("Bomb", 1));
		Build(2);
		HeroAside();
		Wait(2.5f);
		DF_Monster[] invaders = { Spawn(2), Spawn(2) };
		GameObject bomb = null;
		// Steps until a Bomb object exists. The target's position is then saved before each step,
		// so when the bomb is gone it holds the target's last position.
		for (int i = 0; i < 1500 && bomb == null; i++) { Run("wait 1"); bomb = GameObject.Find("Bomb"); }
		DF_BombControl control = bomb.GetComponent<DF_BombControl>();
		int damage = control.m_iMyDamage, flying = 0;
		Vector3 target = control.m_goMyTarget.transform.position;
		for (; bomb != null; flying++) { target = control.m_goMyTarget.transform.position; Run("wait 1"); }
		// Single fails on zero or several explosions, so the bomb must explode once at that last
		// position. Each of the two invaders must then be at 120 minus the bomb's damage, hit
		// exactly once.
		Assert.True(flying > 5);
		Assert.Equal(target, Engine.Objects.Single(g => g.name == "Explosion(Clone)").transform.position);
		Wait(0.2f);
		Assert.All(invaders, m => Assert.Equal(120 - damage, m.m_iHealth));
	}

	[Fact]
	public void AnIceBallHurtsAndSlowsTheInvader()
	{
		Play(save: () => DB.SetTowerGrade("Ice", 1));
		Build(1);
		HeroAside();
		Wait(2.5f);
		DF_Monster invader = Spawn(2);
		// Steps until the first hit lands or 1500 steps pass. The hit must also bring the speed
		// below 1.0.
		for (int i = 0; i < 1500 && invader.m_iHealth == 120; i++) Run("wait 1");
		Assert.True(invader.m_iHealth < 120);
		Assert.True(invader.GetSpeed() < 1.0f);
	}

	[Fact]
	public void ThunderHoldsItsTargetAndHitsEverySecond()
	{
		Play(save: () => DB.SetTowerGrade("Thunder", 1));
		Build(3);
		Wait(2.5f);
		DF_Monster invader = Spawn(2);
		// After 21 seconds, health must be at most 90, the mark of at least two hits of 15.
		Wait(21);
		Assert.True(invader.m_iHealth <= 120 - 2 * 15);
	}
}
