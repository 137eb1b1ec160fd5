/*
 * Runs the battle of mission M001 and checks its enemy spawns, the camera drag and the HUD tasks.
 * Each case submits a task through TaskManager the way battle code would, then advances simulated
 * time with Engine.Frame or Engine.Run. It then reads the result from components or from the lines
 * Program.Screen reports. The spawn cases call the spawns and their manager directly. Every case
 * starts from a fresh game run, so nothing one case changes reaches the next.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The battle scene's spawns, drag and HUD tasks, run as the battle code starts them.
/// </summary>
public class BattleTests : GameTest
{
	/// <summary>
	/// Veteran restarts with both tutorials marked done, and every case then begins inside M001's
	/// battle before its mission dialog is clicked.
	/// </summary>
	public BattleTests()
	{
		Veteran();
		Battle("M001");
	}

	[Fact]
	public void OrderSpawnReleasesItsPathsInOrderUntilUsedUpThenRewinds()
	{
		// North works through its list in order: Soldier, then Sniper placed at the spawn's own
		// position. After that it reports done and spawns nothing until ResetSpawn starts the list
		// over.
		AbsCombatantSpawn north = CombatantSpawnManager.Instance.Find("north");
		Assert.Equal("Soldier(Clone)", north.Spawn().name);
		GameObject sniper = north.Spawn();
		Assert.Equal("Sniper(Clone)", sniper.name);
		Assert.Equal(north.transform.position, sniper.transform.position);
		Assert.True(north.IsSpawnDone());
		Assert.Null(north.Spawn());
		north.ResetSpawn();
		Assert.Equal("Soldier(Clone)", north.Spawn().name);
	}

	[Fact]
	public void RandomSpawnReleasesTargetCountEnemiesFromItsPaths()
	{
		// South picks from Soldier and Heavy, so only membership is checked. Being done right
		// after the third spawn shows its target count is three.
		AbsCombatantSpawn south = CombatantSpawnManager.Instance.Find("south");
		string[] names = { south.Spawn().name, south.Spawn().name, south.Spawn().name };
		Assert.All(names, n => Assert.Contains(n, new[] { "Soldier(Clone)", "Heavy(Clone)" }));
		Assert.True(south.IsSpawnDone());
		Assert.Null(south.Spawn());
		south.ResetSpawn();
		Assert.NotNull(south.Spawn());
	}

	[Fact]
	public void ManagerFindsSpawnsByNameSpawnsThroughThemAndIsDoneOnlyWhenAllAre()
	{
		// The scene has two spawns, north and south. An unknown spawn name or an unknown prefab
		// path gives null, and a named spawn places the prefab at its own position.
		CombatantSpawnManager manager = CombatantSpawnManager.Instance;
		Assert.Equal(2, manager.spawns.Count);
		Assert.Null(manager.Find("west"));
		Assert.Null(manager.Spawn("west", "Enemies/Soldier"));
		Assert.Equal(manager.Find("south").transform.position, manager.Spawn("south", "Enemies/Heavy").transform.position);
		Assert.Null(manager.Spawn("north", "Enemies/Nothing"));
		Assert.Contains(manager.FindOne(), manager.spawns);
		// Spawns until south reports done, however much of its count the Heavy above used up. The
		// manager is still not done while north has spawns left.
		while(!manager.Find("south").IsSpawnDone())
		{
			manager.Find("south").Spawn();
		}
		Assert.False(manager.IsSpawnDone());
		while(!manager.Find("north").IsSpawnDone())
		{
			manager.Find("north").Spawn();
		}
		Assert.True(manager.IsSpawnDone());
		manager.ResetSpawn();
		Assert.False(manager.Find("north").IsSpawnDone() || manager.Find("south").IsSpawnDone());
	}

	[Fact]
	public void DragOnTheBattleViewTurnsThePlayersCamera()
	{
		// Drag turns at 0.1 degree per pixel: 100 pixels in x add 10 degrees of yaw, and 50 pixels
		// in y give -5 degrees of pitch.
		Do("drag BattleView 100 50");
		Vector3 euler = Go("PlayerCamera").transform.localEulerAngles;
		Assert.Equal(10f, euler.y, 3);
		Assert.Equal(-5f, euler.x, 3);
	}

	[Fact]
	public void HitMarkerFlashesLargeAndFades()
	{
		// The marker starts hidden. The task shows it at twice its size, and it is gone within 0.4
		// seconds.
		Hides("sprite crosshair_hitted [crosshair_hitted]");
		Submit(new UICrossHairHittedTask());
		Shows("sprite crosshair_hitted [crosshair_hitted]");
		Assert.Equal(2f, Get<UIStretch>("crosshair_hitted").relativeSize.x);
		Engine.Run(0.4f);
		Hides("sprite crosshair_hitted [crosshair_hitted]");
	}

	[Fact]
	public void CrosshairKicksAndSettles()
	{
		// The crosshair jumps to 1.5 times its size and is back to 1 within half a second.
		Submit(new UICrossHairScaleTask());
		Assert.Equal(1.5f, Get<UIStretch>("crosshair").relativeSize.x);
		Engine.Run(0.5f);
		Assert.Equal(1f, Get<UIStretch>("crosshair").relativeSize.x);
	}

	[Fact]
	public void EnemyLoadBarCountsDownThenHides()
	{
		// The load lasts 1 second, so halfway through the bar is about half full and the label
		// reads 0.5. Submitting with false hides the bar, its label and its anchor and zeroes
		// enabledTime after one frame.
		EnemyTag tag = Get<EnemyTag>("Enemy01");
		Submit(new UIEnemyLoadTask(tag, true, 1));
		Engine.Run(0.5f);
		Shows("sprite enemy_01_loadbg [enemy_01_loadbg]");
		Assert.InRange(tag.loadProgress.fillAmount, 0.4f, 0.6f);
		Assert.Equal("0.5", tag.loadTime.text);
		Assert.True(tag.enabledTime > 0);
		Submit(new UIEnemyLoadTask(tag, false));
		Engine.Frame();
		Assert.False(tag.loadBg.enabled || tag.loadTime.enabled || tag.anchor.gameObject.active);
		Assert.Equal(0, tag.enabledTime);
	}

	[Fact]
	public void MarkerFollowsItsObjectUntilTheObjectIsGone()
	{
		GameObject enemy = Go("Enemy01");
		// After the enemy moves to (5, 0, 10) and one frame runs, the marker sits right of centre
		// at height 0.57, which is 0.5 plus the 0.07 handed to the task.
		Submit(new UIFollowTask("enemy_marker", enemy, 0.07f));
		enemy.transform.position = new Vector3(5, 0, 10);
		Engine.Frame();
		UIAnchor marker = Get<UIAnchor>("enemy_marker");
		Assert.True(marker.relativeOffset.x > 0.5f);
		Assert.Equal(0.57f, marker.relativeOffset.y, 3);
		Shows("sprite enemy_marker [enemy_marker]");
		// At 0.1 degree per pixel this drag turns the camera 90 degrees, which puts the enemy left
		// of the screen.
		Do("drag BattleView 900 0");
		Assert.True(marker.relativeOffset.x < 0);
		// Once the enemy is destroyed, one frame is enough for its marker to hide.
		Object.Destroy(enemy);
		Engine.Frame();
		Hides("sprite enemy_marker [enemy_marker]");
	}

	[Fact]
	public void FieldOfViewEasesToItsTarget()
	{
		// The camera starts at its default of 60, so easing to 40 over 1 second passes about 50 at
		// the half, and 40 then becomes the idle field of view. A duration of 0 applies the value
		// within one frame.
		Submit(new UIFovTask(40, 1));
		Engine.Run(0.5f);
		Assert.InRange(Get<Camera>("PlayerCamera").fieldOfView, 48f, 52f);
		Engine.Run(0.6f);
		Assert.Equal(40f, Get<Camera>("PlayerCamera").fieldOfView);
		Assert.Equal(40f, ShooterGameTricker.Instance.idleFov);
		Submit(new UIFovTask(60, 0));
		Engine.Frame();
		Assert.Equal(60f, Get<Camera>("PlayerCamera").fieldOfView);
	}

	[Fact]
	public void ParticleIsCopiedToTheAnchorForAWhileOnHighEndDevicesOnly()
	{
		// The hit effect is copied onto the anchor named first, at relative x 0.9, and is gone
		// after the 1 second given. On a low-end device no copy is made at all; Restart marks the
		// device high-end for each case.
		Submit(new UIParticleTask("war_01_gun2D_02", "fx_hit01", 1));
		Engine.Frame();
		GameObject copy = Go("fx_hit01(Clone)");
		Assert.Equal(0.9f, copy.GetComponent<UIAnchor>().relativeOffset.x);
		Shows("sprite fx_hit(Clone) [fx_hit]");
		Engine.Run(1.1f);
		Assert.Null(Go("fx_hit01(Clone)"));
		SysInfoManager.IsSysLevelHigh = false;
		Submit(new UIParticleTask("war_01_gun2D_02", "fx_hit01", 1));
		Engine.Frame();
		Assert.Null(Go("fx_hit01(Clone)"));
	}

	[Fact]
	public void HitShowsTheOverlayAndTheArrowTowardsTheAttacker()
	{
		// At 0.1 degree per pixel the drags leave the camera turned 0, then 90, then -90, then
		// -170 degrees in total. Each 0.6 second wait lets the previous arrow fade, as the first
		// Run shows.
		string[] arrows = { "sprite bloodarrow_01 [bloodarrow_01]", "sprite bloodarrow_02 [bloodarrow_02]", "sprite bloodarrow_03 [bloodarrow_03]", "sprite bloodarrow_04 [bloodarrow_04]" };
		Weapon gun = Get<Weapon>("Enemy01/Enemy01_gun");
		Submit(new UIPlayerAttackedTask(gun));
		Shows("sprite blood [blood]", arrows[0]);
		Engine.Run(0.6f);
		Hides(arrows);
		Do("drag BattleView 900 0");
		Submit(new UIPlayerAttackedTask(gun));
		Shows(arrows[1]);
		Hides(arrows[0], arrows[2], arrows[3]);
		Do("drag BattleView -1800 0", "wait 0.6");
		Submit(new UIPlayerAttackedTask(gun));
		Shows(arrows[3]);
		Hides(arrows[0], arrows[1], arrows[2]);
		Do("drag BattleView -800 0", "wait 0.6");
		Submit(new UIPlayerAttackedTask(gun));
		Shows(arrows[3]);
		Hides(arrows[1]);
	}

	[Fact]
	public void SomeHitsBlurTheView()
	{
		// The seed is the first of 0 to 99 whose first System.Random value is above 0.8. With it
		// this hit is expected to blur, and blur_01 shows for under 0.4 seconds.
		UnityEngine.Random.seed = Enumerable.Range(0, 100).First(s => new System.Random(s).NextDouble() > 0.8);
		Submit(new UIPlayerAttackedTask(null));
		Assert.True(Get<UISprite>("blur_01").enabled);
		Engine.Run(0.4f);
		Assert.False(Get<UISprite>("blur_01").enabled);
	}

	[Fact]
	public void ReloadPlaysOneSoundShowsTheRingCountdownAndHides()
	{
		// A 1 second reload plays exactly one fx_reload sound, fx_reload1, and hides the idle
		// point. The ring is about half full at 0.55 seconds. Once time is up it stays at 0.0
		// until a false reload hides it and brings the point back.
		Submit(new UIPlayerReloadTask(true, 1));
		Assert.Single(Engine.log, l => l.StartsWith("audio: play fx_reload"));
		Assert.Contains("audio: play fx_reload1", Engine.log);
		Hides("sprite crosshair_point_normal [crosshair_point_normal]");
		Engine.Run(0.55f);
		Assert.InRange(Get<UISprite>("war_01_ring_02").fillAmount, 0.45f, 0.55f);
		Engine.Run(0.6f);
		Shows("sprite war_01_ring_02 [war_01_ring_02]", "label war_01_time02: 0.0");
		Submit(new UIPlayerReloadTask(false));
		Hides("sprite war_01_ring_02 [war_01_ring_02]", "sprite war_01_bg04 [war_01_bg04]", "label war_01_time02: 0.0");
		Shows("sprite crosshair_point_normal [crosshair_point_normal]");
	}

	const string Crosshair = "sprite crosshair [crosshair]";
	const string Point = "sprite crosshair_point [crosshair_point]";

	[Fact]
	public void WeaponSlotsShowTheirIcons()
	{
		// The part after the dot in each path is what shows in brackets for its slot.
		Submit(new UIPlayerUpdateGun("UI/All0.gun_m4", "UI/All0.gun_pistol"));
		Shows("sprite war_01_gun2D_02 [gun_m4]", "sprite war_01_gun2D_01 [gun_pistol]");
	}

	[Fact]
	public void AimCrosshairGoesOffAndOn()
	{
		Submit(new UIShowAimUITask(false));
		Hides(Crosshair, Point);
		Submit(new UIShowAimUITask(true));
		Shows(Crosshair, Point);
	}

	[Fact]
	public void IdlePointGoesOffAndOn()
	{
		Submit(new UIShowIdleUITask(false));
		Hides("sprite crosshair_point_normal [crosshair_point_normal]");
		Submit(new UIShowIdleUITask(true));
		Shows("sprite crosshair_point_normal [crosshair_point_normal]");
	}

	[Fact]
	public void SniperScopeReplacesTheCrosshairAndGivesItBack()
	{
		// The four reticles take the place of the crosshair and its point, and turning the scope
		// off swaps them back.
		string[] scope = { "sprite reticle_01 [reticle_01]", "sprite reticle_02 [reticle_02]", "sprite reticle_03 [reticle_03]", "sprite reticle_04 [reticle_04]" };
		Submit(new UIShowSniperUITask(true));
		Shows(scope);
		Hides(Crosshair, Point);
		Submit(new UIShowSniperUITask(false));
		Hides(scope);
		Shows(Crosshair, Point);
	}

	[Fact]
	public void NamedWidgetGoesOnAndOff()
	{
		Submit(new UIShowUIWidgetTask("warning_01", true));
		Shows("sprite warning_01 [warning_01]");
		Submit(new UIShowUIWidgetTask("warning_01", false));
		Hides("sprite warning_01 [warning_01]");
	}

	[Fact]
	public void ProgressFillsWithTheXpSoundAndCallsBack()
	{
		// The fill goes from 0.2 to 0.8 over 2 seconds, so it is near 0.5 after 1 second. By the
		// end it is exactly 0.8, the callback has run and fx_xp has stopped.
		bool finished = false;
		UISprite sprite = Get<UISprite>("win_01_progress01");
		Submit(new UISpriteProgressTask(sprite, 0.2f, 0.8f, 2, () => finished = true));
		Assert.Contains("audio: play fx_xp", Engine.log);
		Engine.Run(1);
		Assert.InRange(sprite.fillAmount, 0.45f, 0.55f);
		Engine.Run(1.1f);
		Assert.Equal(0.8f, sprite.fillAmount);
		Assert.True(finished);
		Assert.Contains("audio: stop fx_xp", Engine.log);
	}

	[Fact]
	public void LabelRollsItsNumberEndsOnItsTextAndCallsBack()
	{
		bool finished = false;
		UILabel label = Get<UILabel>("win_01_nub01");
		// The number climbs from 0 to 100 over 2 seconds through the format, so it reads 45 to 55
		// xp at 1 second. At the end the label shows the final text instead.
		Submit(new UILabelRandomTask(label, 0, 100, "done", "{0} xp", 2, () => finished = true));
		Engine.Run(1);
		Assert.Matches("^(4[5-9]|5[0-5]) xp$", label.text);
		Engine.Run(1.1f);
		Assert.Equal("done", label.text);
		Assert.True(finished);
	}

	[Fact]
	public void WarningFlashesForAWhile()
	{
		// Over its 2 seconds the warning's green is near full at 0.5 seconds and near zero at 1
		// second, and the widget hides once time is up. A name with no widget only has to run out
		// without throwing.
		UISprite warning = Get<UISprite>("warning_01");
		Submit(new UIWarningTask("warning_01", 2));
		Shows("sprite warning_01 [warning_01]");
		Engine.Run(0.5f);
		Assert.InRange(warning.color.g, 0.9f, 1f);
		Engine.Run(0.5f);
		Assert.InRange(warning.color.g, 0f, 0.1f);
		Engine.Run(1.1f);
		Hides("sprite warning_01 [warning_01]");
		Submit(new UIWarningTask("no_such_widget", 0.1f));
		Engine.Run(0.2f);
	}

	/// <summary>
	/// A tutorial step that only records that it ended.
	/// </summary>
	class Step : MainMenuTutorialManager.ShooterTutorial
	{
		public bool ended;

		public override void OnStart()
		{
		}

		public override void OnEnd()
		{
			ended = true;
		}
	}

	[Fact]
	public void TutorialStepEndsAWhileAfterTheBattleStarts()
	{
		// The wait counts from the battle start, not from the submit: 2 seconds pass with no
		// effect. After the mission dialog click, the step ends between 0.9 and 1.1 seconds later.
		Step step = new Step();
		step.tutorialManager = Go("_UI").AddComponent<MainMenuTutorialManager>();
		Submit(new WaitStartTask(step, 1));
		Engine.Run(2);
		Assert.False(step.ended);
		Do("click MissionDialog");
		Engine.Run(0.9f);
		Assert.False(step.ended);
		Engine.Run(0.2f);
		Assert.True(step.ended);
	}
}
