// The engine's part of the game: builds the objects of each scene in code from the real src/
// classes, with their tags and public fields filled as the scenes would fill them. Art and sound
// are blank placeholders named after their use.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Each scene builder creates its objects directly and wires the public fields between them.
/// Objects are looked up by tag or by the field that holds them, so names and tags here must match
/// what the scripts search for.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// A child starts at its parent's world position, and later placements overwrite that. The
	/// active flag is applied last, after the tag and the parent are set. Passing false builds the
	/// panels that start hidden.
	/// </summary>
	public static GameObject obj (string name, GameObject parent = null, string tag = null, bool active = true)
	{
		GameObject go = new GameObject (name);
		if (tag != null) {
			go.tag = tag;
		}
		if (parent != null) {
			go.transform.parent = parent.transform;
			go.transform.position = parent.transform.position;
		}
		go.SetActive (active);
		return go;
	}

	static T add<T> (GameObject go) where T : Component { return go.AddComponent<T> (); }

	/// <summary>
	/// The text is set as given. Language_Changer_Manager translates a label by matching its
	/// current text against its table, so "RATE US" below can be switched to another language while
	/// unknown texts stay as they are.
	/// </summary>
	static Text label (string name, GameObject parent, string value = "")
	{
		Text t = add<Text> (obj (name, parent));
		t.text = value;
		return t;
	}

	static Image image (string name, GameObject parent, bool active = true) { return add<Image> (obj (name, parent, null, active)); }

	/// <summary>
	/// A placeholder clip one second long unless a length is given.
	/// </summary>
	static AudioClip clip (string name, float length = 1f) { return new AudioClip { name = name, length = length }; }

	/// <summary>
	/// Adds one clip per name, each one second long, so the names must match the ones the scripts
	/// play.
	/// </summary>
	static Animation animation (GameObject go, params string[] clips)
	{
		Animation a = add<Animation> (go);
		foreach (string c in clips) {
			a.AddClip (new AnimationClip { length = 1f }, c);
		}
		return a;
	}

	/// <summary>
	/// Names the objects name_0 to name_{count-1}: row("banner", banner, 3) gives banner_0,
	/// banner_1 and banner_2.
	/// </summary>
	static GameObject[] row (string name, GameObject parent, int count, bool active = true)
	{
		return Enumerable.Range (0, count).Select (i => obj (name + "_" + i, parent, null, active)).ToArray ();
	}

	/// <summary>The main camera, with the script that plays the button sounds.</summary>
	static GameObject camera (GameObject parent = null)
	{
		// The MainCamera tag is what makes it Camera.main, which the aim command and
		// GunHanddle.Shoot use.
		GameObject cam = obj ("Main Camera", parent, "MainCamera");
		add<Camera> (cam);
		sound_player (cam);
		return cam;
	}

	static void sound_player (GameObject go)
	{
		// The AudioSource is added before the player script so it is already there for the script
		// to use.
		add<AudioSource> (go);
		interactive_sound_player s = add<interactive_sound_player> (go);
		// Every public AudioClip field of interactive_sound_player gets a placeholder named after
		// the field, so new clip fields are filled without changes here.
		foreach (var f in typeof (interactive_sound_player).GetFields ().Where (f => f.FieldType == typeof (AudioClip))) {
			f.SetValue (s, clip (f.Name));
		}
	}

	public static void register ()
	{
		// These names are the ones the scene command accepts.
		EngineLoop.register_scene ("preload", preload);
		EngineLoop.register_scene ("main_menu", main_menu);
		EngineLoop.register_scene ("1", level);
	}

	static void preload ()
	{
		// The persistent object carries the scripts that the later scenes look up through static
		// instances or tags, such as Language_Changer_Manager.Instance and the "ads_obj" tag.
		GameObject keep = obj ("persistent");
		add<infinite_object> (keep);
		add<GeoData> (keep);
		add<Language_Changer_Manager> (keep);
		add<billing_stand_in> (obj ("ads_obj", keep, "ads_obj"));
		GameObject loading = obj ("preloading");
		preloadingscene pre = add<preloadingscene> (loading);
		fake_loading fake = add<fake_loading> (loading);
		// The fake loader gets its bar and a reference to the preloading script on the same
		// object.
		fake.buttonToLoad = image ("loading_bar", loading);
		fake.preloadingscene_script = pre;
		add<read_date_starter> (obj ("date_check"));
	}

	static void main_menu ()
	{
		camera ();
		GameObject menu = obj ("menu");
		main_menu_1 m = add<main_menu_1> (menu);
		add<read_date> (obj ("date_check"));
		add<Share> (obj ("share"));
		add<remote_more_games> (obj ("remote_more_games"));

		m.main_menu_panel = obj ("main_menu_panel", menu);
		// The coins label's Text and show_values sit on one object.
		label ("coins", m.main_menu_panel, "0").gameObject.AddComponent<show_values> ();
		add<can_enable> (obj ("more_games_btn", m.main_menu_panel));
		// The three buttons share the same script and differ only by these flags; more_games_btn
		// sets neither.
		add<can_enable> (obj ("remove_ads_btn", m.main_menu_panel)).is_remove_button = true;
		add<can_enable> (obj ("language_btn", m.main_menu_panel)).is_language_changer_button = true;
		GameObject rate = obj ("rate_us_btn", m.main_menu_panel);
		add<Button> (rate);
		label ("rate_us_label", rate, "RATE US");
		rate_us_check rc = add<rate_us_check> (rate);
		// The icon is the Image on the button itself, and the script switches it between the two
		// sprites set below.
		rc.icon = add<Image> (rate);
		rc.more_Games = new Sprite { name = "more_games_icon" };
		rc.rateus = new Sprite { name = "rate_us_icon" };
		add<open_adv_games> (obj ("adv_games", m.main_menu_panel));
		GameObject banner = obj ("custom_banner", m.main_menu_panel);
		add<custom_banner> (banner).banners = row ("banner", banner, 3);
		GameObject ad = obj ("custom_ad", m.main_menu_panel);
		custom_ad_static cas = add<custom_ad_static> (ad);
		cas.icon = image ("ad_icon", ad).gameObject;
		cas.game_name = label ("ad_name", ad);
		// The images, names and store links are parallel arrays: index 0 describes Game A and
		// index 1 describes Game B.
		cas.game_images = new[] { new Sprite { name = "game_a" }, new Sprite { name = "game_b" } };
		cas.game_names = new[] { "Game A", "Game B" };
		cas.games_links = new[] { "com.moregames.game_a", "com.moregames.game_b" };
		GameObject sound_icon = obj ("sound_icon", m.main_menu_panel);
		add<Image> (sound_icon);
		sprite_switch sw = add<sprite_switch> (sound_icon);
		sw.image_1 = new Sprite { name = "sound_on_icon" };
		sw.image_2 = new Sprite { name = "sound_off_icon" };

		// Created switched off, like most of the menu panels. The sound and music buttons come in
		// on/off pairs.
		m.setting_menu_panel = obj ("setting_menu_panel", menu, null, false);
		m.sound_buttons = new[] { obj ("sound_on_btn", m.setting_menu_panel), obj ("sound_off_btn", m.setting_menu_panel) };
		m.music_buttons = new[] { obj ("music_on_btn", m.setting_menu_panel), obj ("music_off_btn", m.setting_menu_panel) };

		m.level_selection_panel = obj ("level_selection_panel", menu, null, false);
		level_selection_locking lsl = add<level_selection_locking> (m.level_selection_panel);
		// levels_in_mission + 1 entries, one for each index from 0 through levels_in_mission, in
		// both the unlocked and the locked rows.
		lsl.unlocked_levels = row ("level_open", m.level_selection_panel, mission_sel_locking.levels_in_mission + 1);
		lsl.locked_levels = row ("level_locked", m.level_selection_panel, mission_sel_locking.levels_in_mission + 1);
		foreach (GameObject level in lsl.unlocked_levels) {
			// Only unlocked levels get the level_glow clip.
			animation (level, "level_glow");
		}

		// The three panel fields of main_menu_1 share one inactive object, which find can also
		// reach through its "store" tag.
		m.store_panel = m.store_panel_play = m.stor_panel = obj ("store_panel", menu, "store", false);
		nec_selection store = add<nec_selection> (m.store_panel);
		store.coins_count = new[] { 500, 1200, 2500, 6000, 15000, 40000 };
		store.buy_prices = new[] { "$0.99", "$1.99", "$3.99", "$7.99", "$14.99", "$29.99" };
		// Range(1, 6) numbers the fields 1 to 6, one per pack; coins_count, buy_prices and both
		// field arrays line up by index.
		store.pack_coins_text_fields = Enumerable.Range (1, 6).Select (i => label ("pack_coins_" + i, m.store_panel)).ToArray ();
		store.pack_price_text_fields = Enumerable.Range (1, 6).Select (i => label ("pack_price_" + i, m.store_panel)).ToArray ();

		m.not_enough_coin_panel = obj ("not_enough_coin_panel", menu, null, false);
		m.Weapon_Selection = obj ("Weapon_Selection", menu, null, false);
		// The object is named Weapon_Upgrade although the field is spelled Weapon_Upgarde, so the
		// call command finds it by the object's name.
		m.Weapon_Upgarde = obj ("Weapon_Upgrade", menu, null, false);
		weapon_selection ws = add<weapon_selection> (m.Weapon_Selection);
		weapons_upgrade wu = add<weapons_upgrade> (m.Weapon_Upgarde);
		// Selection and upgrade panels point at each other and at the shared coin, level and store
		// panels, so moving between them needs no lookup.
		ws.not_enough_coinobj = m.not_enough_coin_panel;
		ws.level_sel_panel = m.level_selection_panel;
		ws.store_panel = m.store_panel;
		ws.weapon_upgrade_panel = m.Weapon_Upgarde;
		wu.weapons_selection_panel = m.Weapon_Selection;
		label ("weapon_coins", m.Weapon_Selection, "0").gameObject.AddComponent<show_values> ();
		// Ten guns, where index i of ws.guns and of wu.guns describe the same weapon.
		ws.guns = new GameObject[10];
		wu.guns = new GameObject[10];
		for (int i = 0; i < 10; i++) {
			GameObject gun = ws.guns[i] = obj ("gun_" + i, m.Weapon_Selection);
			guns lockable = add<guns> (gun);
			lockable.this_weapon_no = i;
			lockable.locked_obj = obj ("locked_" + i, gun);
			lockable.unlocked_obj = obj ("unlocked_" + i, gun);
			// The locked price reads i × 250: gun_0 shows "0" and gun_4 shows "1000".
			label ("price_" + i, lockable.locked_obj, (i * 250).ToString ());
			GameObject upgrade = wu.guns[i] = obj ("upgrade_gun_" + i, m.Weapon_Upgarde);
			// Two upgradable stats per gun, so twenty inventory objects in all.
			foreach (string stat in new[] { "damage", "clipsize" }) {
				GameObject s = obj ("upgrade_" + i + "_" + stat, upgrade);
				inventory inv = add<inventory> (s);
				inv.weapon_number = i;
				inv.inventory_name = stat;
				inv.upgrade_price_text = label ("upgrade_price_" + i + "_" + stat, s);
				inv.upgrade_btn = obj ("upgrade_btn_" + i + "_" + stat, s);
				inv.not_enough_coinobj = m.not_enough_coin_panel;
				inv.weapon_upgrade = wu;
				// Four blips and four upgrade prices per stat, and the first price is 0.
				inv.blips = row ("blip_" + i + "_" + stat, s, 4);
				inv.bar_image = image ("bar_" + i + "_" + stat, s);
				inv.upgrade_prices = new[] { 0, 100, 200, 400 };
			}
		}

		GameObject loading = obj ("loading_panel", menu, null, false);
		loading_text lt = add<loading_text> (loading);
		lt.percentage_loaded = label ("percentage", loading);
		lt.loading_bar = image ("loading_fill", loading);
		lt.objs = new GameObject[0];
		// The selection panel shares this loading panel. objs is left empty so the loader has
		// nothing extra to switch.
		ws.loading_panel = loading;

		m.rate_us_panel = obj ("rate_us_panel", menu, null, false);
		m.adv_panel = obj ("adv_panel", menu);
		m.languages_panel = obj ("languages_panel", menu, null, false);
		m.want_to_rate = obj ("want_to_rate", menu, null, false);
		m.anim = row ("menu_anim", m.main_menu_panel, 2);
		m.tutorials = obj ("tutorials", menu, "tut_manager_for_main_menu", false);
		tut_manager_for_main_menu tut = add<tut_manager_for_main_menu> (m.tutorials);
		// Every public GameObject field of the tutorial manager gets its own inactive child named
		// tut_ plus the field name.
		foreach (var f in typeof (tut_manager_for_main_menu).GetFields ().Where (f => f.FieldType == typeof (GameObject))) {
			f.SetValue (tut, obj ("tut_" + f.Name, m.tutorials, null, false));
		}
		GameObject popup = obj ("popup", m.rate_us_panel);
		popup_scaling ps = add<popup_scaling> (popup);
		// An empty curve, with the popup scaling from 0.2 to full size and popup_buttons set as
		// its next object.
		ps.curve = new AnimationCurve ();
		ps.initial_scale_factor = 0.2f;
		ps.final_scale_factor = 1f;
		ps.next_obj = new[] { obj ("popup_buttons", m.rate_us_panel) };
	}

	static void level ()
	{
		// Tagged Player for enemy bullets, which find the player by this tag and measure their
		// distance to it.
		GameObject player = obj ("Player", null, "Player");
		add<Collider> (player);
		FPSInputController input = add<FPSInputController> (player);
		GunHanddle gun = add<GunHanddle> (player);
		GameObject cam = camera (player);
		// Set after parenting, so the camera stands 1.6 above the origin instead of at the
		// player's position.
		cam.transform.position = new Vector3 (0, 1.6f, 0);
		// Built active, so the first GunHanddle.Zoom hides it.
		gun.zoom_panel = obj ("zoom_panel", null, "zoom_panel");

		// GunHanddle and FPSController find InGameGUI and GameManager through this tag, so both
		// must sit on this one object.
		GameObject hud = obj ("ingamegui", null, "ingamegui");
		InGameGUI gui = add<InGameGUI> (hud);
		add<GameManager> (hud);
		add<store> (hud);
		gui.health_img = image ("health", hud);
		gui.blue_health = new Sprite { name = "blue_health" };
		gui.ingame_penel = obj ("ingame_panel", hud);
		gui.air_strike_count = label ("air_strike_count", gui.ingame_penel);
		gui.medi_kit_count = label ("medi_kit_count", gui.ingame_penel);
		gui.health_value_count = label ("health_value", gui.ingame_penel);
		gui.enemies_killed_count = label ("enemies_killed", gui.ingame_penel);
		gui.pause_panel = obj ("pause_panel", hud, null, false);
		gui.level_success_panel = obj ("level_success_panel", hud, null, false);
		gui.game_end_total_coins = label ("success_coins", gui.level_success_panel);
		gui.game_end_enimies_killed_count = label ("success_kills", gui.level_success_panel);
		gui.game_end_headshots_count = label ("success_headshots", gui.level_success_panel);
		gui.level_fail_panel = obj ("level_fail_panel", hud, null, false);
		gui.level_failed_total_coins = label ("fail_coins", gui.level_fail_panel);
		gui.level_failed_enimies_killed_count = label ("fail_kills", gui.level_fail_panel);
		gui.level_failed_headshots_count = label ("fail_headshots", gui.level_fail_panel);
		gui.rate_us_panel = obj ("rate_us_panel", hud, null, false);
		gui.rate_us_check = obj ("rate_us_question", hud, null, false);
		gui.scrath_panel = obj ("scratch_panel", hud, null, false);
		gui.not_enough_coin_panel = obj ("not_enough_coin_panel", hud, null, false);
		gui.doubled_panel = obj ("doubled_panel", hud, null, false);
		gui.double_coins_text = label ("double_coins", gui.doubled_panel);
		gui.adv_obj = obj ("adv_panel", hud, null, false);
		gui.store_panel = obj ("store_panel", hud, "store", false);
		nec_selection store = add<nec_selection> (gui.store_panel);
		// The level's store has no packs: all four arrays are empty.
		store.coins_count = new int[0];
		store.buy_prices = new string[0];
		store.pack_coins_text_fields = new Text[0];
		store.pack_price_text_fields = new Text[0];
		gui.loading_obj = obj ("loading_panel", hud, null, false);
		loading_text lt = add<loading_text> (gui.loading_obj);
		lt.percentage_loaded = label ("percentage", gui.loading_obj);
		lt.loading_bar = image ("loading_fill", gui.loading_obj);
		lt.objs = new GameObject[0];
		GameObject fps = label ("fps", hud).gameObject;
		add<HUDFPS> (fps);

		GameObject sound = obj ("interactive_sound", null, "interactive_sound");
		sound_player (sound);
		GameObject voices = obj ("voice_overs");
		add<AudioSource> (voices);
		add<Sounds_Manager_NEW> (voices).BG_VoiceOvers = new[] { clip ("voice_move_in"), clip ("voice_take_them_down") };
		add<infinite_object> (obj ("music"));
		add<bullet_manager> (obj ("bullet_manager"));
		GameObject flag = obj ("flag");
		animation (flag, "flag_wave");
		// The name must match the clip added to the flag just above.
		add<animation_acc_time> (flag).animation_name = "flag_wave";

		GameObject effect = obj ("enemy_effect_controller", null, "enemy_effect_controller");
		// The panel a bird's first start_the_effect shows is the same object as the HUD's scratch
		// panel.
		add<enemy_effect_controller> (effect).scratch_panel = gui.scrath_panel;

		// Cover points: a blocker and a pillar with its second spot.
		GameObject dest = obj ("dest_pos", null, "dest_pos");
		dest_positions dp = add<dest_positions> (dest);
		dp.dest_pos = new Transform[3];
		for (int i = 0; i < 3; i++) {
			// Cover points at x = -10, 0 and 10 with z = 40; dest_pos[i] holds cover_i.
			GameObject point = obj ("cover_" + i, dest);
			point.transform.position = new Vector3 (-10 + i * 10, 0, 40);
			target_properties tp = add<target_properties> (point);
			// Exactly one of the two flags is set: cover_1 is the pillar, and cover_0 and cover_2
			// are blockers.
			tp.is_blocker = i != 1;
			tp.is_pillar = i == 1;
			if (tp.is_pillar) {
				tp.pillar_new_destination = obj ("pillar_spot", point).transform;
				// The pillar spot starts at its parent's position and is moved 3 to the side, to
				// (3, 0, 40).
				tp.pillar_new_destination.position = point.transform.position + new Vector3 (3, 0, 0);
			}
			dp.dest_pos[i] = point.transform;
		}
		GameObject wand = obj ("dest_wand", null, "dest_wand");
		position_distributor pd = add<position_distributor> (wand);
		// Patrol points at x = -15, 0 and 15 with z = 60.
		pd.positions = Enumerable.Range (0, 3).Select (i => {
			GameObject p = obj ("patrol_" + i, wand);
			p.transform.position = new Vector3 (-15 + i * 15, 0, 60);
			return p.transform;
		}).ToArray ();

		GameObject items = obj ("store_item_controller", null, "store_item_controller");
		store_item_controller sic = add<store_item_controller> (items);
		GameObject strike = obj ("air_strike");
		add<air_strike_movement> (strike);
		sic.air_strike_prefab = EngineLoop.make_prefab (strike);

		GameObject golden = obj ("golden_bullet");
		add<AudioSource> (golden);
		golden_effect_controller gec = add<golden_effect_controller> (golden);
		gec.hit_sound = clip ("golden_hit");
		gec.flash = obj ("golden_flash", golden);
		gec.cam_object = obj ("golden_cam", golden);
		// The Animation starts with no clips; cam_anim1 is then added at 2.9 seconds.
		animation (gec.cam_object).AddClip (new AnimationClip { length = 2.9f }, "cam_anim1");
		add<golden_shot_cam> (gec.cam_object);
		// GunHanddle instantiates this prefab and takes golden_effect_controller from its root,
		// which is where the controller sits.
		gun.golden_bullet_prefab = EngineLoop.make_prefab (golden);

		GameObject spawner = obj ("enemy_spawner", null, "enemy_spawner");
		enemy_spawner es = add<enemy_spawner> (spawner);
		// Zero humvees and helicopters for each level index.
		es.number_of_humvees = new int[mission_sel_locking.levels_in_mission + 1];
		es.number_of_helis = new int[mission_sel_locking.levels_in_mission + 1];
		es.max_waves = 2;
		es.spawn_points = Enumerable.Range (0, 2).Select (i => {
			GameObject p = obj ("spawn_" + i, spawner);
			// Spawn points at x = -5 and 5, at eye height 1.6 and z = 50.
			p.transform.position = new Vector3 (-5 + i * 10, 1.6f, 50);
			return p.transform;
		}).ToArray ();
		// Each call builds a separate prefab, so the two soldiers do not share blood or bullet
		// prefabs.
		es.soldier_prefabs = new[] { soldier (false), soldier (true), rifleman () };

		// Birds fly between the children of their container.
		GameObject env = obj ("environment", null, "env");
		add<array_start_pos> (env);
		GameObject container = obj ("bird_moving_container", null, "bird_moving_container");
		for (int i = 0; i < 4; i++) {
			// Four waypoints at x = -12, -4, 4 and 12, at height 20 and z = 30. The bird starts
			// between the middle two.
			obj ("bird_point_" + i, container).transform.position = new Vector3 (i * 8 - 12, 20, 30);
		}
		GameObject bird = obj ("bird");
		bird.transform.position = new Vector3 (0, 20, 30);
		bird_movement_1 bm = add<bird_movement_1> (bird);
		bm.animations = new[] { "idle", "fly", "dive", "kill", "after_kill" };
		// The same name list is used for the bird's script and for the clips, so every name it
		// plays exists.
		bm.anim = animation (bird, bm.animations);
		// A collider lets the rifle's raycast hit the bird.
		add<Collider> (bird);

		GameObject starter = obj ("game_starter");
		game_starter gs = add<game_starter> (starter);
		gs.start_panel = obj ("start_panel", hud);
		gs.level_show_text = label ("level_number", gs.start_panel);
		// The spawner and the bird are the objects handed to the starter.
		gs.start_objs = new[] { spawner, bird };
		GameObject env_prefab = obj ("environment_prefab");
		// Repeat copies one reference, so every level index shares a single environment prefab and
		// a single spot.
		gs.env_array = Enumerable.Repeat (EngineLoop.make_prefab (env_prefab), mission_sel_locking.levels_in_mission + 1).ToArray ();
		gs.env_array_pos = Enumerable.Repeat (obj ("environment_spot").transform, mission_sel_locking.levels_in_mission + 1).ToArray ();
	}

	/// <summary>
	/// Soldier prefabs: one driven by legacy clips (enemy_controller), or a paratrooper of the same
	/// kind dropping in.
	/// </summary>
	static GameObject soldier (bool paratrooper)
	{
		// Both kinds carry the enemy_soldier tag, which GunHanddle checks for the golden bullet
		// and uses to alert every soldier.
		GameObject s = obj (paratrooper ? "paratrooper" : "soldier", null, "enemy_soldier");
		add<Collider> (s).size = new Vector3 (1, 2, 1);
		add<Rigidbody> (s).isKinematic = true;
		enemy_controller ec = add<enemy_controller> (s);
		ec.animations = new[] { "idle", "walk", "run", "crouch", "die", "shoot", "explode_die", "run_in" };
		ec.anim = animation (s, ec.animations);
		ec.is_paratrooper = paratrooper;
		if (paratrooper) {
			ec.parachute_obj = obj ("parachute", s);
		}
		// Bullets and blood both come from the soldier's own position.
		ec.bullet_fire_pos = ec.blood_ins_pos = s.transform;
		ec.blood_prefab = EngineLoop.make_prefab (obj ("blood"));
		GameObject bullet = obj ("enemy_bullet");
		add<enemy_bullet_mover> (bullet);
		ec.bullet_prefab = EngineLoop.make_prefab (bullet);
		GameObject bar = obj ("health_bar", s);
		// The health bar script drives the Image on its own object.
		add<health_dis_controller> (bar).health_bar = add<Image> (bar);
		ec.health_dis_contrl = bar;
		return EngineLoop.make_prefab (s);
	}

	/// <summary>
	/// Soldier prefab driven by an Animator and a navigation agent: it patrols (enemy_movement1),
	/// takes cover when alerted and fires (enemy_attacking_1), and dies by enemy_damage.
	/// </summary>
	static GameObject rifleman ()
	{
		GameObject s = obj ("rifleman", null, "enemy_soldier");
		add<Collider> (s).size = new Vector3 (1, 4, 1);
		add<UnityEngine.AI.NavMeshAgent> (s);
		Animator animator = add<Animator> (s);
		// Each pair gives a state name and its tag, and every state lasts 1.5 seconds. The crouch
		// and start_fire_for_pillar states share firing_stand_tag.
		foreach (var state in new[] { ("look_here_there", "look_here_there_tag"), ("idle_look", "idle_look_tag"), ("idle_pillar", "idle_for_pillar"), ("crouch", "firing_stand_tag"), ("start_fire_for_pillar", "firing_stand_tag") }) {
			animator.add_state (state.Item1, state.Item2, 1.5f);
		}
		enemy_attacking_1 attack = add<enemy_attacking_1> (s);
		attack.anim_controller = animator;
		// The stand, crouch and prone poses are three child transforms of the soldier.
		attack.stand = obj ("stand", s).transform;
		attack.crouch = obj ("crouch", s).transform;
		attack.prone = obj ("prone", s).transform;
		attack.gun = obj ("rifle", s);
		// Shots leave from the rifle object's transform.
		attack.bullet_fire_pos = attack.gun.transform;
		GameObject bullet = obj ("rifle_bullet");
		add<enemy_bullet_mover> (bullet);
		attack.bullet_prefab = EngineLoop.make_prefab (bullet);
		enemy_damage damage = add<enemy_damage> (s);
		damage.blood_prefab = EngineLoop.make_prefab (obj ("rifleman_blood"));
		damage.explosion_prefeb = EngineLoop.make_prefab (obj ("explosion"));
		add<enemy_movement1> (s);
		return EngineLoop.make_prefab (s);
	}
}
