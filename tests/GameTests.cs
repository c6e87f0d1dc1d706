/*
 * Plays the game's scenes without a renderer and checks their rules end to end. Each test loads a
 * level through host.level and then acts on it by sending messages, calling InGameGUI handlers or
 * shooting at objects. It lets time pass with EngineLoop.frames or until, then reads tags, panel
 * visibility, UI texts, saved PlayerPrefs and the printed sound lines. Frame counts are written as
 * 60 times a number of seconds. Soldiers are found by tag, so a soldier retagged dead_soldier
 * drops out of soldiers(), and any soldier a test follows past its death is captured beforehand.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameTests
{
	static GameObject[] soldiers () { return host.tagged ("enemy_soldier"); }

	[Fact]
	public void two_shots_kill_a_soldier_and_the_last_falls_to_the_golden_bullet ()
	{
		host.level ();
		Assert.Contains ("sound: kill_them_all", host.output.ToString ());
		Assert.Equal (2, soldiers ().Length);
		// Both are captured before any shot, because after a kill soldiers() no longer lists the
		// dead one and the indexes would shift.
		GameObject first = soldiers ()[0], last = soldiers ()[1];
		host.shoot_at (first);
		Assert.Equal ("enemy_soldier", first.tag);
		host.shoot_at (first);
		Assert.Equal ("dead_soldier", first.tag);
		Assert.Equal ("1", host.find ("enemies_killed").GetComponent<Text> ().text);
		// With one soldier left the shot becomes the golden bullet: slow motion at half speed, and
		// the kill only lands once frames pass.
		host.shoot_at (last);
		Assert.True (golden_effect_controller.is_golden_bullet);
		Assert.Equal (0.5f, Time.timeScale);
		EngineLoop.frames (120);
		Assert.Equal ("dead_soldier", last.tag);
		Assert.False (golden_effect_controller.is_golden_bullet);
		Assert.Equal (1f, Time.timeScale);
		Assert.Equal (2, GameManager.soldier_killed);
	}

	[Fact]
	public void winning_the_last_wave_pays_coins_and_unlocks_the_next_level ()
	{
		// The pairs seed saved values that the asserts read back: levels_unlocked goes from 1 to
		// 2, and total_coins starts at 10.
		InGameGUI gui = host.level (0, 1, ("levels_unlocked", 1), ("total_coins", 10));
		foreach (GameObject s in soldiers ()) {
			s.SendMessage ("die_with_air_strike");
		}
		// The player dies within the 0.4 s before the end message: the win stands.
		Assert.True (until (() => host.output.ToString ().Contains ("sound: mission_accomplished"), 30));
		host.send ("Player", "kill_the_player");
		EngineLoop.frames (60);
		Assert.True (host.find ("level_success_panel").activeSelf);
		Assert.False (host.find ("level_fail_panel").activeSelf);
		Assert.Equal (2, PlayerPrefs.GetInt ("levels_unlocked"));
		int earned = int.Parse (host.find ("success_coins").GetComponent<Text> ().text);
		Assert.Contains (earned, new[] { 60, 80, 100 });
		Assert.Equal (10 + earned, PlayerPrefs.GetInt ("total_coins"));
		Assert.Contains ("sound: mission_accomplished", host.output.ToString ());
		// Doubling pays the reward a second time; with 80 earned the total goes from 90 to 170 and
		// the label shows 160.
		gui.double_coins_pressed ();
		Assert.Equal (10 + 2 * earned, PlayerPrefs.GetInt ("total_coins"));
		Assert.Equal ((2 * earned).ToString (), host.find ("double_coins").GetComponent<Text> ().text);
		gui.next_button_pressed ();
		EngineLoop.frames (40);
		Assert.Equal ("main_menu", EngineLoop.active_scene);
		Assert.Equal (2, GameManager.level_no);
	}

	[Fact]
	public void enemy_fire_lowers_health_until_the_level_is_lost ()
	{
		host.level ();
		// Looking straight up makes the player's shot miss every soldier, which sets them firing
		// back.
		Camera.main.transform.LookAt (Camera.main.transform.position + Vector3.up);
		host.send ("Player", "shoot_pressed");
		// Every fifth bullet of a soldier goes straight at the player.
		EngineLoop.frames (60 * 6);
		Assert.True (FPSController.overall_damage > 0);
		Assert.True (host.find ("health").GetComponent<Image> ().fillAmount < 1f);
		// Taking the remaining 100 damage does not show the fail panel at once; it appears only
		// after frames pass.
		host.find ("Player").GetComponent<FPSController> ().bullet_hit (100);
		Assert.False (host.find ("level_fail_panel").activeSelf);
		EngineLoop.frames (30);
		Assert.True (host.find ("level_fail_panel").activeSelf);
		Assert.Contains ("sound: mission_fail", host.output.ToString ());
		// With the fail panel up, a purchase confirmed in the store leaves that panel showing.
		host.send ("ingamegui", "buy_button_pressed");
		host.send ("store_panel", "ok_pressed");
		Assert.True (host.find ("level_fail_panel").activeSelf);
	}

	[Fact]
	public void air_strike_kills_the_soldiers_and_at_zero_opens_the_store ()
	{
		host.level (0, 2, ("air_strike_count", 1));
		Assert.Equal ("1", host.find ("air_strike_count").GetComponent<Text> ().text);
		host.send ("ingamegui", "air_strike_pressed");
		Assert.Equal ("0", host.find ("air_strike_count").GetComponent<Text> ().text);
		GameObject[] targets = soldiers ();
		// targets was read before the strike, since the struck soldiers leave soldiers() once
		// retagged.
		EngineLoop.frames (150);
		Assert.All (targets, s => Assert.NotEqual ("enemy_soldier", s.tag));
		// With the count at zero, the button opens the store instead, and OK returns to the
		// in-game panel.
		host.send ("ingamegui", "air_strike_pressed");
		Assert.True (host.find ("store_panel").activeSelf);
		host.send ("store_panel", "ok_pressed");
		Assert.True (host.find ("ingame_panel").activeSelf);
	}

	[Fact]
	public void medic_kit_restores_health_and_at_zero_opens_the_store ()
	{
		host.level (0, 1, ("medic_pack_count", 1));
		// 40 damage leaves the bar at 0.6, compared to three decimals.
		host.find ("Player").GetComponent<FPSController> ().bullet_hit (40);
		Image health = host.find ("health").GetComponent<Image> ();
		Assert.Equal (0.6f, health.fillAmount, 3);
		// The kit fills the bar, clears the damage and spends the only kit, so the next press
		// opens the store.
		host.send ("ingamegui", "medi_kit_pressed");
		Assert.Equal (1f, health.fillAmount);
		Assert.Equal (0, FPSController.overall_damage);
		Assert.Equal (0, PlayerPrefs.GetInt ("medic_pack_count"));
		host.send ("ingamegui", "medi_kit_pressed");
		Assert.True (host.find ("store_panel").activeSelf);
	}

	[Fact]
	public void pause_freezes_time_and_home_and_restart_load_their_scenes ()
	{
		InGameGUI gui = host.level ();
		gui.paused_btn_pressed ();
		Assert.Equal (0f, Time.timeScale);
		Assert.True (host.find ("pause_panel").activeSelf);
		// Shooting while paused kills nobody.
		host.send ("Player", "shoot_pressed");
		Assert.Empty (host.tagged ("dead_soldier"));
		gui.resume_pressed ();
		Assert.Equal (1f, Time.timeScale);
		gui.restart_btn_pressed ();
		EngineLoop.frames (40);
		Assert.Equal ("1", EngineLoop.active_scene);
		Assert.True (host.find ("start_panel").activeSelf);
		// The music object of the first load goes on; the reloaded copy removes itself.
		Assert.Single (EngineLoop.all_objects, g => g.name == "music");
		host.get<InGameGUI> ("ingamegui").home_btn_pressed ();
		EngineLoop.frames (40);
		Assert.Equal ("main_menu", EngineLoop.active_scene);
	}

	/// <summary>Runs frames until the condition holds; false if it never did within the limit.</summary>
	static bool until (System.Func<bool> condition, int frames)
	{
		// The condition is tested before each frame and once after the loop, so a condition that
		// already holds runs no frames, and at most the given number of frames run.
		for (int i = 0; i < frames && !condition (); i++) {
			EngineLoop.frame ();
		}
		return condition ();
	}

	[Fact]
	public void a_diving_bird_scratches_the_screen_then_kills_the_player ()
	{
		host.level ();
		// The bird's scratch comes within 15 seconds of the shot, and the loss comes within 5
		// seconds after it.
		host.shoot_at (host.find ("bird"));
		Assert.True (until (() => host.find ("scratch_panel").activeSelf, 60 * 15));
		Assert.False (host.find ("level_fail_panel").activeSelf);
		Assert.True (until (() => host.find ("level_fail_panel").activeSelf, 60 * 5));
		Assert.Contains ("sound: mission_fail", host.output.ToString ());
	}

	[Fact]
	public void paratroopers_land_and_open_fire ()
	{
		host.level (1);
		GameObject para = soldiers ()[0];
		// The paratrooper starts above height 40; by the first enemy_bullet it stands below 2 with
		// the parachute hidden.
		Assert.True (para.transform.position.y > 40);
		Assert.True (until (() => EngineLoop.all_objects.Any (g => g.name == "enemy_bullet"), 60 * 10));
		Assert.True (para.transform.position.y < 2);
		Assert.False (host.find ("parachute").activeSelf);
	}

	[Fact]
	public void riflemen_patrol_fire_when_alerted_and_die_by_damage ()
	{
		host.level (2);
		GameObject rifleman = soldiers ()[0];
		// Before any cover point is given, patrolling near the world origin is no cover arrival.
		rifleman.transform.position = Vector3.zero;
		Vector3 start = rifleman.transform.position;
		EngineLoop.frames (60);
		// NotEqual goes through Vector3's tolerant ==, so any move larger than 1e-5 passes.
		Assert.NotEqual (start, rifleman.transform.position);
		Assert.Empty (EngineLoop.errors);
		// A missed shot alerts them: they run to cover and fire at the player.
		Camera.main.transform.LookAt (Camera.main.transform.position + Vector3.up);
		host.send ("Player", "shoot_pressed");
		Assert.True (until (() => FPSController.overall_damage > 0, 60 * 12));
		Assert.Contains (EngineLoop.all_objects, g => g.name == "rifle_bullet");
		host.shoot_at (rifleman);
		host.shoot_at (rifleman);
		Assert.Equal ("dead_soldier", rifleman.tag);
		Assert.Contains ("sound: enemy_die", host.output.ToString ());
		Assert.Equal (1, GameManager.soldier_killed);
	}

	[Fact]
	public void riflemen_fire_from_the_second_spot_of_every_pillar_they_take ()
	{
		host.level (2);
		GameObject rifleman = soldiers ()[0];
		// Each cover point becomes a pillar with a new spot 0.9 units in front of it, toward
		// negative z.
		Transform[] spots = host.get<dest_positions> ("dest_pos").dest_pos.Select (cover => {
			target_properties pillar = cover.GetComponent<target_properties> ();
			pillar.is_blocker = false;
			pillar.is_pillar = true;
			pillar.pillar_new_destination = new GameObject ("spot").transform;
			// Under a unit from the pillar: wherever the soldier stops there, the spot is within
			// the two units of its firing check.
			pillar.pillar_new_destination.position = cover.position + new Vector3 (0, 0, -0.9f);
			return pillar.pillar_new_destination;
		}).ToArray ();
		Camera.main.transform.LookAt (Camera.main.transform.position + Vector3.up);
		host.send ("Player", "shoot_pressed");
		// Gives the spot within 2 units of the rifleman while his animator plays a state tagged
		// firing_stand_tag, and null otherwise.
		Transform firing_at () {
			if (!rifleman.GetComponent<Animator> ().GetCurrentAnimatorStateInfo (0).IsTag ("firing_stand_tag")) {
				return null;
			}
			return spots.FirstOrDefault (s => Vector3.Distance (rifleman.transform.position, s.position) < 2);
		}
		Assert.True (until (() => firing_at () != null, 60 * 30));
		Transform first = firing_at ();
		// A second firing spot must differ from the first; != on Transforms compares references.
		Assert.True (until (() => firing_at () != null && firing_at () != first, 60 * 30));
	}

	[Fact]
	public void an_explosive_bullet_kills_the_soldiers_within_fifteen_units ()
	{
		host.level ();
		GameObject hit = soldiers ()[0], near = soldiers ()[1];
		// A bare trigger tagged Bullet carrying 100 damage is dropped onto one soldier; both that
		// soldier and his neighbour die, and the bullet is destroyed, so it compares equal to
		// null.
		GameObject bullet = new GameObject ("rocket") { tag = "Bullet" };
		bullet.AddComponent<Collider> ().isTrigger = true;
		bullet.AddComponent<Damage> ().Damage = 100;
		bullet.transform.position = hit.transform.position;
		EngineLoop.frames (2);
		Assert.Equal ("dead_soldier", hit.tag);
		Assert.Equal ("dead_soldier", near.tag);
		Assert.True (bullet == null);
	}

	[Fact]
	public void voice_overs_come_every_five_seconds_until_the_last_wave ()
	{
		host.level (0, 2);
		// Splitting gives one more piece than there are matches, so two voice lines give 3 pieces
		// and a count of 2.
		int count () => host.output.ToString ().Split ("sound: voice_").Length - 1;
		Assert.Equal (1, count ());
		EngineLoop.frames (60 * 5);
		Assert.Equal (2, count ());
		foreach (GameObject s in soldiers ()) {
			s.SendMessage ("die_with_air_strike");
		}
		// Clearing the wave moves current_wave to 2, and the 11 seconds after it bring no further
		// voice line.
		EngineLoop.frames (2);
		Assert.Equal (2, host.get<enemy_spawner> ("enemy_spawner").current_wave);
		EngineLoop.frames (60 * 11);
		Assert.Equal (2, count ());
	}

	[Fact]
	public void frame_rates_are_counted_with_the_label_hidden_and_the_flag_waves_slowly ()
	{
		host.level ();
		double counted = HUDFPS.frame_counter;
		EngineLoop.frames (130);
		// The counter rises by exactly 2 over 130 frames.
		Assert.Equal (counted + 2, HUDFPS.frame_counter);
		Assert.False (host.get<Text> ("fps").enabled);
		Assert.Equal (0.3f, host.find ("flag").GetComponent<Animation> ()["flag_wave"].speed);
	}

	[Fact]
	public void golden_bullet_needs_exactly_one_enemy_and_rockets_saved_are_the_fewer ()
	{
		InGameGUI gui = host.level (0, 1, ("saved_missiles", 5));
		Assert.False (bullet_manager.Instance.should_golden_bullet ());
		// soldiers() is read again each time, so the second message goes to whichever soldier is
		// still alive; the check holds only between the two messages.
		soldiers ()[0].SendMessage ("damage");
		Assert.True (bullet_manager.Instance.should_golden_bullet ());
		soldiers ()[0].SendMessage ("damage");
		Assert.False (bullet_manager.Instance.should_golden_bullet ());
		// The saved count keeps the smaller of the saved and remaining rockets: 7 against 5 keeps
		// 5, then 3 against 5 gives 3.
		gui.rocket_remaining = 7;
		gui.check_for_rockets ();
		Assert.Equal (5, PlayerPrefs.GetInt ("saved_missiles"));
		gui.rocket_remaining = 3;
		gui.check_for_rockets ();
		Assert.Equal (3, PlayerPrefs.GetInt ("saved_missiles"));
	}
}
