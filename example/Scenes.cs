// The host's scenes: what Unity would load from the game's saved scenes, built here with the
// objects, components and public fields the game's code looks up. Art is left blank: sprites
// carry only their sprite names.
using System.Collections.Generic;
using UnityEngine;
using Jalrinor.Components;
using Jalrinor.Resources;
using Jalrinor.Tutorials;
using Jalrinor.UI;

public static class Scenes
{
	/// <summary>
	/// Program.Start loads this scene first, and BuildMainMenu builds it.
	/// </summary>
	public const string MainMenu = "ShooterMainMenu";
	/// <summary>
	/// BuildLoading builds this scene with only the loading background and text.
	/// </summary>
	public const string Loading = "ShooterLoadingMission";

	/// <summary>
	/// Registers every scene builder and the prefabs the spawns and effects load.
	/// </summary>
	public static void Register()
	{
		Engine.RegisterScene(MainMenu, BuildMainMenu);
		Engine.RegisterScene(Loading, BuildLoading);
		// Every mission's scene name is registered with the same builder, so each mission scene is
		// built with the layout from BuildMission.
		foreach(MissionInfo missionInfo in ShooterData.Instance.GetMissionInfos())
		{
			Engine.RegisterScene(missionInfo.mission_scene, BuildMission);
		}
		// Each enemy prefab is a bare object named after the last part of its path: Enemies/Sniper
		// gives Sniper, with a child Sniper_gun that carries a Weapon. The spawn points in
		// BuildMission list these same paths.
		foreach(string path in new[] { "Enemies/Soldier", "Enemies/Sniper", "Enemies/Heavy" })
		{
			GameObject enemy = new GameObject(path.Split('/')[1]);
			Go(enemy.name + "_gun", enemy).AddComponent<Weapon>();
			Engine.RegisterPrefab(path, enemy);
		}
		// The hit effect is registered under the path that the HUD's GameObjectLoader names in
		// BuildMission, and it is registered inactive.
		GameObject effect = new GameObject("fx_hit");
		Sprite(effect, "fx_hit");
		effect.active = false;
		Engine.RegisterPrefab("Effects/fx_hit", effect);
	}

	/// <summary>
	/// Makes a named object and sets its own active flag; with a null parent the object has no
	/// parent.
	/// </summary>
	static GameObject Go(string name, GameObject parent, bool active = true)
	{
		GameObject go = new GameObject(name);
		go.active = active;
		if(parent != null)
		{
			go.transform.parent = parent.transform;
		}
		return go;
	}

	/// <summary>
	/// Adds a sprite to an existing object; the sprite name is the only art the sprite carries.
	/// </summary>
	static UISprite Sprite(GameObject go, string spriteName, bool enabled = true)
	{
		UISprite sprite = go.AddComponent<UISprite>();
		sprite.spriteName = spriteName;
		sprite.enabled = enabled;
		return sprite;
	}

	/// <summary>
	/// The object and its sprite share one name, so Program prints a line such as "sprite crosshair
	/// [crosshair]".
	/// </summary>
	static UISprite Sprite(string name, GameObject parent, bool enabled = true)
	{
		return Sprite(Go(name, parent), name, enabled);
	}

	/// <summary>
	/// Labels start with empty text by default, and Program's screen listing skips empty labels, so
	/// such a label appears only once game code writes text into it.
	/// </summary>
	static UILabel Label(string name, GameObject parent, string text = "", bool enabled = true)
	{
		UILabel label = Go(name, parent).AddComponent<UILabel>();
		label.text = text;
		label.enabled = enabled;
		return label;
	}

	/// <summary>A touchable sprite whose clicks reach UIActionHandler.</summary>
	static GameObject Button(string name, GameObject parent)
	{
		GameObject go = Sprite(name, parent).gameObject;
		go.AddComponent<UIEvent>();
		return go;
	}

	/// <summary>
	/// Tweens are added disabled with only their duration set, so none of them plays until game
	/// code enables it; callers set from or to on the returned tween.
	/// </summary>
	static T Tween<T>(GameObject go, float duration) where T : UITweener
	{
		T tween = go.AddComponent<T>();
		tween.duration = duration;
		tween.enabled = false;
		return tween;
	}

	/// <summary>
	/// Every label made here is empty, so none of them is printed until it is filled.
	/// </summary>
	static void Labels(GameObject parent, params string[] names)
	{
		foreach(string name in names)
		{
			Label(name, parent);
		}
	}

	/// <summary>
	/// One enabled flag covers all the names, and disabled sprites stay out of Program's screen
	/// listing.
	/// </summary>
	static void Sprites(GameObject parent, bool enabled, params string[] names)
	{
		foreach(string name in names)
		{
			Sprite(name, parent, enabled);
		}
	}

	static void BuildMainMenu()
	{
		// The UI camera is made first because its Camera is handed to the mission list adapter and
		// to the gallery's anchor below.
		GameObject camera = Go("UICamera", null);
		Camera uiCamera = camera.AddComponent<Camera>();
		GameObject menu = Go("mainmenu_01panel", null);
		Button("mainmenu_01_mission01", menu);
		Button("ready_01_btn05", menu);
		UISprite moreGames = Sprite("mainmenu_01_moregames", menu);
		// The badge's us field holds the sprite on the badge's own object, and the quest badge
		// below is wired the same way.
		moreGames.gameObject.AddComponent<MoreGameBadge>().us = moreGames;
		UISprite quest = Sprite("mainmenu_01_quest", menu);
		quest.gameObject.AddComponent<NewQuestBadge>().us = quest;
		GameObject model = Go("mainmenu_01_model", menu);
		// The drag area turns the model's transform at half scale on each axis. Its bare UIWidget
		// is neither a label nor a sprite, so it is never printed.
		NGUIDrag3D drag3D = Go("mainmenu_01_drag3d", menu).AddComponent<NGUIDrag3D>();
		drag3D.gameObject.AddComponent<UIWidget>();
		drag3D.target = model.transform;
		drag3D.dragScale = new Vector2(0.5f, 0.5f);
		drag3D.autoRotate = true;

		// All the UI manager, handler and adapter components below are added to this one object.
		GameObject ui = Go("_UI", null);
		ui.AddComponent<ShooterUIManager>();
		ui.AddComponent<MainUIHandler>();

		// The mission list: the download card, the group lock and the mission rows in a gallery.
		GameObject level = Go("level_01panel", null, false);
		Button("level_01_btnlast", level);
		Button("level_01_btnnext", level);
		MissionInfoAdapter missions = ui.AddComponent<MissionInfoAdapter>();
		missions.uiCamera = uiCamera;
		missions.bg = Sprite("level_01_lockbg", level);
		missions.lockIcon = Sprite("level_01_lock", level);
		missions.starIcon = Sprite("level_01_star", level);
		missions.starLabel = Label("level_01_starnub", level);
		// The download card and its progress group sit under the level panel, and the adapter
		// keeps direct references to their parts.
		missions.downloadGo = Go("download_01panel", level);
		Sprite("download_01_sceneimg01", missions.downloadGo);
		missions.downloadTitle = Label("download_01_title", missions.downloadGo);
		missions.downloadDescription = Label("download_01_info", missions.downloadGo);
		missions.downloadSize = Label("download_01_size", missions.downloadGo);
		missions.downloadBtnGo = Button("download_01_btn01", missions.downloadGo);
		missions.downloadClick = missions.downloadBtnGo.AddComponent<NGUIClick>();
		missions.downloadProgressGo = Go("download_01_progress", missions.downloadGo);
		missions.downloadProgressLabel = Label("download_01_progresstxt", missions.downloadProgressGo);
		missions.downloadProgress = Sprite("download_01_progressbar", missions.downloadProgressGo);
		GameObject gallery = Go("level_01_gallery", level);
		gallery.AddComponent<UIWidget>();
		UIGallery uiGallery = gallery.AddComponent<UIGallery>();
		uiGallery.uiAnchor = gallery.AddComponent<UIAnchor>();
		uiGallery.uiAnchor.uiCamera = uiCamera;
		missions.missionGo = gallery;
		// Builds four identical mission views, MissionInfo001 to MissionInfo004. Each view is
		// added both as a gallery item and to missions.views, in the same order. Their children
		// share names, so a path such as
		// MissionInfo002/missioninfo_01_panelbtn01/missioninfo_01_btn201 selects one row's button
		// in Program.
		for(int i = 1; i <= 4; i++)
		{
			GameObject view = Go("MissionInfo00" + i, gallery);
			view.AddComponent<UIAnchor>();
			view.AddComponent<UIStretch>().relativeSize = new Vector2(0.3f, 0.6f);
			uiGallery.items.Add(view.AddComponent<MissionInfoGalleryItem>());
			GameObject row = Go("missioninfo_01_panelbtn01", view);
			Label("missioninfo_01_nub101", row);
			Button("missioninfo_01_btn201", row).AddComponent<NGUIClick>();
			Sprites(row, true, "missioninfo_01_star101", "missioninfo_01_star102", "missioninfo_01_star103", "missioninfo_01_lvstyle01", "missioninfo_01_boss01", "missioninfo_01_night01", "missioninfo_01_lock01", "missioninfo_01_star104");
			Label("missioninfo_01_nub102", row);
			missions.views.Add(view);
		}
		// The group adapter is handed the mission list adapter built above.
		ui.AddComponent<MissionGroupAdapter>().missionInfoAdapter = missions;

		// The ready screen with the random skill and the start button.
		GameObject ready = Go("ready_01panel", null, false);
		MissionReadyAdapter readyAdapter = ui.AddComponent<MissionReadyAdapter>();
		// The mission's name, info and the two weapon power labels start empty.
		readyAdapter.name = Label("ready_01_name", ready);
		readyAdapter.description = Label("ready_01_info", ready);
		readyAdapter.machinegunPower = Label("ready_01_power01", ready);
		readyAdapter.sniperPower = Label("ready_01_power02", ready);
		SkillAdapter skills = ui.AddComponent<SkillAdapter>();
		skills.randomSkill.buy = Button("ready_01_btn10", ready).AddComponent<NGUIClick>();
		skills.randomSkill.icon = Sprite("ready_01_skillicon", ready);
		skills.randomSkill.title = Label("ready_01_skillname", ready);
		// The start button also carries an anchor.
		Button("ready_01_start01", ready).AddComponent<UIAnchor>();

		// The weapon screen: models, parts, upgrade, download progress and the fragment missions.
		GameObject weapon = Go("weapon_01panel", null, false);
		WeaponGoList weapons = ui.AddComponent<WeaponGoList>();
		// The two weapon models are kept in order in weapons.models, and the drag area below
		// targets that list at half scale.
		weapons.models.Add(Sprite("weapon_01_model01", weapon).gameObject);
		weapons.models.Add(Sprite("weapon_01_model02", weapon).gameObject);
		NGUIDragGoList dragList = Go("weapon_01_drag", weapon).AddComponent<NGUIDragGoList>();
		dragList.gameObject.AddComponent<UIWidget>();
		dragList.target = weapons;
		dragList.dragScale = new Vector2(0.5f, 0.5f);
		GameObject parts = Go("weapon_01_panel51", weapon);
		// Four part buttons are placed under weapon_01_panel51.
		foreach(string name in new[] { "weapon_01_btn31", "weapon_01_btn32", "weapon_01_btn33", "weapon_01_btn34" })
		{
			Button(name, parts);
		}
		GameObject buy = Go("weapon_01_panelbuy02", weapon);
		Button("weapon_01_btn10", buy);
		Button("weapon_01_btn01", buy);
		weapons.downloadLabel = Label("weapon_01_download", weapon);
		weapons.downloadProgress = Sprite("weapon_01_downloadbar", weapon);
		PartFragAdapter frags = ui.AddComponent<PartFragAdapter>();
		// Builds three fragment views whose children share names, reached as
		// partfrag_01/missiondialog_btn01 and so on, and adds them to frags.views in order.
		for(int i = 1; i <= 3; i++)
		{
			GameObject view = Go("partfrag_0" + i, weapon);
			Labels(view, "missiondialog_text3", "missiondialog_text4");
			Button("missiondialog_btn01", view).AddComponent<NGUIClick>();
			frags.views.Add(view);
		}

		// The tutorial's guide, the toaster, the balloon, the cover and the loading panel.
		UIGuider guider = Go("guider", null).AddComponent<UIGuider>();
		// The guide's black background, its content and its arrow all start inactive; the guider
		// holds the arrow by its UIAnchor.
		guider.blackBg = Sprite("guide_black", guider.gameObject).gameObject;
		guider.blackBg.active = false;
		guider.content = Go("guide_content", guider.gameObject, false);
		guider.contentLabel = Label("guide_text", guider.content);
		guider.arrow = Sprite("guide_arrow", guider.gameObject).gameObject.AddComponent<UIAnchor>();
		guider.arrow.gameObject.active = false;
		UIToaster toaster = Go("toaster", null).AddComponent<UIToaster>();
		// The toast and the balloon start inactive under owners that are active.
		toaster.toast = Go("toast_01", toaster.gameObject, false);
		toaster.label = Label("toast_01_txt", toaster.toast);
		UIBallon ballon = Go("ballon", null).AddComponent<UIBallon>();
		ballon.balloon = Go("ballon_01", ballon.gameObject, false);
		ballon.anchor = ballon.balloon.AddComponent<UIAnchor>();
		ballon.icon = Sprite("ballon_01_icon", ballon.balloon);
		ballon.label = Label("ballon_01_txt", ballon.balloon);
		// A root sprite named black, built inactive.
		Sprite("black", null).gameObject.active = false;
		// The main menu carries the loading panel hidden, and BuildMission builds the same panel
		// shown.
		LoadingPanel(false);

		// The tutorial manager is added last, once every object above exists.
		ui.AddComponent<MainMenuTutorialManager>();
	}

	/// <summary>
	/// The loading panel with the mission dialog, which waits disabled until loading stops.
	/// </summary>
	static void LoadingPanel(bool active)
	{
		// Both scenes get the same objects from this method; only the panel's starting active flag
		// differs.
		GameObject loading = Go("loading_01panel", null, active);
		Sprite(loading, "loading_bg");
		// The panel's one-second alpha tween starts disabled, like every tween made by Tween.
		Tween<TweenAlpha>(loading, 1);
		Label("loading_01_txt", loading, "Loading...");
		GameObject dialog = Go("MissionDialog", loading);
		Sprite(dialog, "missiondialog_bg");
		ShooterSceneLoadingMission mission = dialog.AddComponent<ShooterSceneLoadingMission>();
		mission.enabled = false;
		mission.title = Label("missiondialog_01_name", dialog);
		mission.info = Label("missiondialog_01_info", dialog);
	}

	static void BuildLoading()
	{
		// The separate loading scene has only the background and the text, without the tween or
		// the mission dialog.
		GameObject loading = Go("loading_01panel", null);
		Sprite(loading, "loading_bg");
		Label("loading_01_txt", loading, "Loading...");
	}

	static void BuildMission()
	{
		// Each mission scene gets its own _UI object, which carries only the UI manager.
		GameObject ui = Go("_UI", null);
		ui.AddComponent<ShooterUIManager>();

		// The player: camera, controller and weapon, handed to the GameManager.
		GameObject cameraGo = Go("PlayerCamera", null);
		// The MainCamera tag makes this camera Camera.main, which EnemyTag uses to place its tag
		// over the enemy.
		cameraGo.tag = "MainCamera";
		Camera camera = cameraGo.AddComponent<Camera>();
		// CameraAction copies the current action's field of view onto this camera every frame.
		cameraGo.AddComponent<CameraAction>().playerCamera = camera;
		GameObject hud = Go("hud", null);
		// The blur sprite starts disabled; BlurEffectWrapper.Begin enables it for its time, 0.3
		// seconds by default.
		cameraGo.AddComponent<BlurEffectWrapper>().blur = Sprite("blur_01", hud, false);
		// The player holds the camera's transform and its own gun's Weapon, and the GameManager
		// receives the player as inputController.
		PlayerController player = Go("Player", null).AddComponent<PlayerController>();
		player.cameraTransform = cameraGo.transform;
		player.weapon = Go("Player_gun", player.gameObject).AddComponent<Weapon>();
		Go("GameManager", null).AddComponent<GameManager>().inputController = player;
		// A bare widget is neither a label nor a sprite, so BattleView is never printed, although
		// Program can still drag it.
		Go("BattleView", hud).AddComponent<UIWidget>().gameObject.AddComponent<PlayerDrag>();

		// The HUD the UI tasks switch on and off.
		UISprite crosshair = Sprite("crosshair", hud);
		crosshair.gameObject.AddComponent<UIStretch>();
		// When played, the crosshair's stretch tween starts at 1.5 times its size.
		Tween<TweenStretchRelative>(crosshair.gameObject, 0.2f).from = new Vector2(1.5f, 1.5f);
		Sprites(hud, true, "crosshair_point", "crosshair_point_normal", "blood", "war_01_gun2D_01");
		// These sprites start disabled and stay out of the printed screen until something enables
		// them.
		Sprites(hud, false, "reticle_01", "reticle_02", "reticle_03", "reticle_04", "war_01_ring_02", "war_01_bg04");
		GameObject hitted = Sprite("crosshair_hitted", hud).gameObject;
		// Alpha 0 keeps the hit marker off the printed screen, which lists only widgets with alpha
		// above 0. Its tweens grow it from double size and fade it to 0 over 0.3 seconds.
		hitted.GetComponent<UISprite>().alpha = 0;
		hitted.AddComponent<UIStretch>();
		Tween<TweenStretchRelative>(hitted, 0.3f).from = new Vector2(2, 2);
		Tween<TweenAlpha>(hitted, 0.3f).to = 0;
		// Each overlay is hidden by alpha 0, and its one-second tween fades it to 0 when played.
		foreach(string name in new[] { "blood", "bloodarrow_01", "bloodarrow_02", "bloodarrow_03", "bloodarrow_04" })
		{
			// blood was already made with the enabled sprites above, so it is looked up here
			// rather than made a second time, which would give two objects with that name.
			GameObject overlay = name == "blood" ? hud.transform.Find(name).gameObject : Sprite(name, hud).gameObject;
			overlay.GetComponent<UISprite>().alpha = 0;
			Tween<TweenAlpha>(overlay, 1).to = 0;
		}
		// The ring made disabled above gets a one-second progress tween.
		Tween<TweenProgress>(hud.transform.Find("war_01_ring_02").gameObject, 1);
		Label("war_01_time02", hud, "", false);
		UISprite gun = Sprite("war_01_gun2D_02", hud);
		// The second gun image is anchored at (0.9, 0.1).
		gun.gameObject.AddComponent<UIAnchor>().relativeOffset = new Vector2(0.9f, 0.1f);
		// The warning sprite starts disabled, and its half-second colour tween ping-pongs from
		// red.
		TweenColor warning = Tween<TweenColor>(Sprite("warning_01", hud, false).gameObject, 0.5f);
		warning.from = new Color(1, 0, 0, 1);
		warning.style = UITweener.Style.PingPong;
		GameObject marker = Sprite("enemy_marker", hud, false).gameObject;
		// The enemy marker and its anchor both start disabled.
		marker.AddComponent<UIAnchor>().enabled = false;
		Tween<TweenAlpha>(marker, 1);
		GameObject effect = Go("fx_hit01", hud);
		effect.AddComponent<UIAnchor>();
		// The loader's path matches the effect prefab registered in Register.
		effect.AddComponent<GameObjectLoader>().path = "Effects/fx_hit";

		// An enemy with its gun and tag, and the spawn points.
		GameObject enemy = Go("Enemy01", null);
		Go("Enemy01_gun", enemy).AddComponent<Weapon>();
		// The enemy stands 10 units from the origin along z.
		enemy.transform.position = new Vector3(0, 0, 10);
		EnemyTag tag = enemy.AddComponent<EnemyTag>();
		// The tag's anchor object lives under the HUD and is built active, so EnemyTag.Update
		// places it and adds to enabledTime from the first frame. Its background, bar and time
		// label start disabled.
		tag.anchor = Go("enemy_01_tag", hud).AddComponent<UIAnchor>();
		tag.uiPanel = tag.anchor.gameObject.AddComponent<UIPanel>();
		tag.loadBg = Sprite("enemy_01_loadbg", tag.anchor.gameObject, false);
		tag.loadProgress = Sprite("enemy_01_loadbar", tag.anchor.gameObject, false);
		tag.loadTime = Label("enemy_01_loadtime", tag.anchor.gameObject, "", false);
		// Both spawn points' prefab paths are among the enemy prefabs that Register adds; north
		// spawns in order and south at random, with a target count of 3.
		OrderCombatantSpawn north = Go("spawn_01", null).AddComponent<OrderCombatantSpawn>();
		north.spawnName = "north";
		north.prefabPaths = new List<string> { "Enemies/Soldier", "Enemies/Sniper" };
		RandomCombatantSpawn south = Go("spawn_02", null).AddComponent<RandomCombatantSpawn>();
		south.spawnName = "south";
		south.targetCount = 3;
		south.prefabPaths = new List<string> { "Enemies/Soldier", "Enemies/Heavy" };

		// The result panels.
		GameObject win = Go("win_01panel", null, false);
		Sprites(win, true, "win_01_btn01", "win_01_btn11", "win_01_star01", "win_01_star02", "win_01_star03", "win_01_card01", "win_01_card02", "win_01_card03", "win_01_progress01");
		Labels(win, "win_01_txt01", "win_01_txt02", "win_01_txt03", "win_01_lv01", "win_01_nub01", "win_01_nub02");
		// The lose panels come from TweenedPanel, so each carries its own background sprite and
		// tweens.
		GameObject lose = TweenedPanel("lose_01");
		Sprites(lose, true, "lose_01_btn01", "lose_01_btn11", "lose_01_star01", "lose_01_star02", "lose_01_star03", "lose_01_progress01");
		Labels(lose, "lose_01_txt01", "lose_01_txt02", "lose_01_txt03", "lose_01_lv01", "lose_01_nub01", "lose_01_nub02");
		foreach(GameObject panel in new[] { Go("pvpwin_01panel", null, false), TweenedPanel("pvplose_01") })
		{
			// The panel's name without "panel" becomes the prefix, so pvpwin_01panel gets children
			// such as pvpwin_01_icon and pvplose_01panel gets pvplose_01_name.
			string prefix = panel.name.Replace("panel", "");
			Sprites(panel, true, prefix + "_icon", prefix + "_star01", prefix + "_star02", prefix + "_star03");
			Labels(panel, prefix + "_name", prefix + "_rank", prefix + "_txt01", prefix + "_txt02", prefix + "_txt03");
		}
		Label("levelup_01_lv01", Go("levelup_01panel", null, false));
		Go("rate_01panel", null, false);
		// The mission scene starts with the loading panel shown.
		LoadingPanel(true);
	}

	/// <summary>A hidden result panel that slides and fades in.</summary>
	static GameObject TweenedPanel(string prefix)
	{
		// For example, TweenedPanel("lose_01") makes lose_01panel, with the sprite lose_01_bg on
		// the panel itself.
		GameObject panel = Go(prefix + "panel", null, false);
		Sprite(panel, prefix + "_bg");
		panel.AddComponent<UIAnchor>();
		// Both half-second tweens start disabled: the anchor tween runs from (0, 1) and the alpha
		// tween from 0.
		Tween<TweenAnchor>(panel, 0.5f).from = new Vector2(0, 1);
		Tween<TweenAlpha>(panel, 0.5f).from = 0;
		return panel;
	}
}
