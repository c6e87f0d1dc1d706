/*
 * xUnit tests that act as a player on the menu scenes. Each test starts from host.fresh or
 * host.menu, sends the messages the buttons would send, then checks PlayerPrefs, active objects,
 * statics and the lines printed to host.output. Unless a test starts host.serve, the country
 * lookup hits the closed port and fails, and the gated-country checks depend on that.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
	/// <summary>
	/// The lookup fails here, so this covers the fallback: the stored country is the gated one, and
	/// more_games_btn stays off while remove_ads_btn stays on.
	/// </summary>
	[Fact]
	public void preload_loads_the_menu_and_a_failed_lookup_hides_the_gated_buttons ()
	{
		host.menu ();
		Assert.Equal ("main_menu", EngineLoop.active_scene);
		Assert.Equal ("Pakistan", PlayerPrefs.GetString ("which_country"));
		Assert.False (host.find ("more_games_btn").activeSelf);
		Assert.True (host.find ("remove_ads_btn").activeSelf);
		Assert.True (host.find ("main_menu_panel").activeSelf);
	}

	[Fact]
	public void lookup_on_the_local_server_stores_the_country_and_the_more_games_link ()
	{
		host.fresh ();
		// serve must follow fresh, because fresh resets http_get.server to the closed port. The
		// server answers every non-/json path with a store link plus the path, so the asserted URL
		// shows that the more-games link came from a request whose path begins /bsg/bsg_.
		// Disposing the listener ends its thread.
		using (var server = host.serve ("{\"country_code\":\"US\",\"country_name\":\"United States\",\"city\":\"Springfield\"}")) {
			host.load_menu ();
			Assert.Equal ("United States", PlayerPrefs.GetString ("which_country"));
			// The first start outside the gated country asks for the language.
			Assert.True (host.find ("languages_panel").activeSelf);
			// Picks language 1, which closes the panel and reveals the more-games button for this
			// country.
			host.send ("menu", "language_selection_panel", 1);
			Assert.True (host.find ("more_games_btn").activeSelf);
			host.send ("custom_banner", "more_game_pressed_1");
			Assert.Contains ("OpenURL: https://play.google.com/store/apps/details?id=served/bsg/bsg_", host.output.ToString ());
		}
	}

	/// <summary>
	/// Worked through the rows: 1/1/2017 opens by year and 3/7/2016 by month. 28/5/2016 opens but
	/// 27/5/2016 does not, so the day comparison makes 28 May 2016 the first open date. The gated
	/// country stays closed even on 1/1/2017.
	/// </summary>
	[Theory]
	[InlineData (1, 1, 2017, "", true)]
	[InlineData (3, 7, 2016, "", true)]
	[InlineData (28, 5, 2016, "", true)]
	[InlineData (27, 5, 2016, "", false)]
	[InlineData (1, 1, 2017, "Pakistan", false)]
	public void release_date_opens_year_then_month_then_day_outside_the_gated_country (int date, int month, int year, string country, bool open)
	{
		host.fresh ();
		PlayerPrefs.SetString ("which_country", country);
		read_date gate = new GameObject ("gate").AddComponent<read_date> ();
		foreach (var f in new[] { ("date", date), ("month", month), ("year", year) }) {
			typeof (read_date).GetField (f.Item1, BindingFlags.NonPublic | BindingFlags.Instance).SetValue (gate, f.Item2);
		}
		// Reset right before the call, so the assertion sees only what compare_to_release sets.
		read_date.dev_release = false;
		gate.compare_to_release ();
		Assert.Equal (open, read_date.dev_release);
	}

	[Fact]
	public void settings_store_music_and_sound_and_mute_the_clicks ()
	{
		host.menu ();
		host.send ("menu", "setting_btn_pressed");
		host.send ("menu", "music_clicked_off", host.find ("music_off_btn"));
		host.send ("menu", "sound_clicked_off", host.find ("sound_off_btn"));
		// The stored values act as mute flags: turning music off writes "yes", and turning sound
		// back on writes "no".
		Assert.Equal ("yes", PlayerPrefs.GetString ("Music"));
		Assert.True (GameManager1.isMusicMute && GameManager1.isSoundMute);
		Assert.True (host.find ("sound_off_btn").activeSelf && !host.find ("sound_on_btn").activeSelf);
		// Output is cleared so only the back press's click is checked. While sound is muted no
		// click is printed, and after sound_clicked_on the same press prints one.
		host.output.GetStringBuilder ().Clear ();
		host.send ("menu", "back_of_setting_pressed");
		Assert.DoesNotContain ("sound: click", host.output.ToString ());
		Assert.True (host.find ("main_menu_panel").activeSelf);
		host.send ("menu", "setting_btn_pressed");
		host.send ("menu", "sound_clicked_on", host.find ("sound_on_btn"));
		Assert.Equal ("no", PlayerPrefs.GetString ("Sound"));
		host.send ("menu", "back_of_setting_pressed");
		Assert.Contains ("sound: click", host.output.ToString ());
	}

	[Fact]
	public void language_choice_is_stored_and_the_texts_change ()
	{
		host.menu ();
		host.send ("menu", "language_change");
		// Language 3 switches the labels to French. GetText looks a text up by its source text and
		// returns it in the selected language.
		host.send ("menu", "language_selection_panel", 3);
		Assert.Equal (3, PlayerPrefs.GetInt ("language_selected"));
		Assert.Equal ("NOTEZ-NOUS", host.get<Text> ("rate_us_label").text);
		Assert.Equal ("PLUS DE JEUX", Language_Changer_Manager.Instance.GetText ("MAS JUEGOS"));
		Assert.True (host.find ("main_menu_panel").activeSelf);
	}

	[Fact]
	public void level_selection_shows_the_unlocked_levels_and_goes_on_to_weapons ()
	{
		// With levels_unlocked at 3, levels 1 to 3 are open and level 4 is the first locked one.
		// level_btn_pressed then stores the chosen number in GameManager.level_no.
		host.menu (("levels_unlocked", 3));
		host.send ("menu", "play_btn_presssed");
		Assert.True (host.find ("level_open_3").activeSelf);
		Assert.False (host.find ("level_locked_3").activeSelf);
		Assert.False (host.find ("level_open_4").activeSelf);
		Assert.True (host.find ("level_locked_4").activeSelf);
		host.send ("menu", "level_btn_pressed", 2);
		Assert.Equal (2, GameManager.level_no);
		Assert.True (host.find ("Weapon_Selection").activeSelf);
	}

	[Fact]
	public void weapons_are_bought_with_enough_coins_and_not_with_too_few ()
	{
		// Starting with 600 coins, buying weapon 2 leaves 100, so it costs 500. Two more next
		// clicks reach weapon 4, which costs more than 100, so the buy opens not_enough_coin_panel
		// and changes neither its key nor the coins. The price label is passed as the message
		// argument.
		host.menu (("total_coins", 600), ("weapons_unlocked_3", 1));
		host.send ("menu", "play_btn_presssed");
		host.send ("menu", "level_btn_pressed", 1);
		// A bought weapon stays bought: the key is never written over.
		Assert.True (host.find ("unlocked_3").activeSelf);
		host.send ("Weapon_Selection", "next_weapon_btn_click");
		host.send ("Weapon_Selection", "buy_weapon", host.get<Text> ("price_2"));
		Assert.Equal (1, PlayerPrefs.GetInt ("weapons_unlocked_2"));
		Assert.Equal (100, PlayerPrefs.GetInt ("total_coins"));
		Assert.Equal ("100", host.get<Text> ("weapon_coins").text);
		host.send ("Weapon_Selection", "next_weapon_btn_click");
		host.send ("Weapon_Selection", "next_weapon_btn_click");
		host.send ("Weapon_Selection", "buy_weapon", host.get<Text> ("price_4"));
		Assert.True (host.find ("not_enough_coin_panel").activeSelf);
		Assert.Equal (0, PlayerPrefs.GetInt ("weapons_unlocked_4"));
		Assert.Equal (100, PlayerPrefs.GetInt ("total_coins"));
	}

	[Fact]
	public void upgrades_raise_the_level_and_charge_its_price ()
	{
		// With 150 coins, the first damage upgrade costs 100, leaving 50, and raises the level to
		// 1. The next price shown is 200, which exceeds 50, so the second press keeps level 1 and
		// opens the not-enough panel.
		host.menu (("total_coins", 150));
		host.send ("menu", "play_btn_presssed");
		host.send ("menu", "level_btn_pressed", 1);
		host.send ("Weapon_Selection", "upgrade_weapon", 1);
		host.send ("upgrade_1_damage", "upgrade_pressed");
		Assert.Equal (1, PlayerPrefs.GetInt ("weapon_1_damage"));
		Assert.Equal (50, PlayerPrefs.GetInt ("total_coins"));
		Assert.Equal ("200", host.get<Text> ("upgrade_price_1_damage").text);
		host.send ("upgrade_1_damage", "upgrade_pressed");
		Assert.Equal (1, PlayerPrefs.GetInt ("weapon_1_damage"));
		Assert.True (host.find ("not_enough_coin_panel").activeSelf);
	}

	[Fact]
	public void store_records_the_panel_and_unpaid_billing_adds_nothing ()
	{
		host.menu ();
		host.send ("menu", "play_btn_presssed");
		host.send ("menu", "open_store_panel");
		// Opening the store must log no engine errors.
		Assert.Empty (EngineLoop.errors);
		Assert.Equal ("500", host.get<Text> ("pack_coins_1").text);
		foreach (string pack in new[] { "one", "two", "three", "fourth", "fifth", "sixth" }) {
			host.send ("store_panel", "buy_coins_pack_" + pack);
		}
		host.send ("menu", "remove_ads");
		// None of the six packs or remove_ads adds coins or sets RemoveAds, because billing
		// reports each purchase unpaid. The printed line shows this for the last pack.
		Assert.Equal (10, PlayerPrefs.GetInt ("total_coins"));
		Assert.Equal (0, PlayerPrefs.GetInt ("RemoveAds"));
		Assert.Contains ("purchase of cash_pack_6 not completed (unpaid)", host.output.ToString ());
		// ok_pressed closes the store and returns to level selection.
		host.send ("store_panel", "ok_pressed");
		Assert.False (host.find ("store_panel").activeSelf);
		Assert.True (host.find ("level_selection_panel").activeSelf);
	}

	[Fact]
	public void exit_asks_to_rate_then_rate_us_and_links_open_their_pages ()
	{
		host.menu ();
		host.send ("menu", "exit_rate");
		Assert.True (host.find ("want_to_rate").activeSelf);
		// Answering yes (1) opens the rate panel and stores yes_no_rate_us as 1.
		host.send ("menu", "yes_or_no", 1);
		Assert.True (host.find ("rate_us_panel").activeSelf);
		Assert.Equal (1, PlayerPrefs.GetInt ("yes_no_rate_us"));
		host.send ("menu", "rate_us_btn_pressed");
		host.send ("menu", "privacy_btn");
		host.send ("menu", "share_game");
		string printed = host.output.ToString ();
		Assert.Contains ("OpenURL: " + links.rate_us_link, printed);
		Assert.Contains ("OpenURL: " + links.privacy_link, printed);
		Assert.Contains ("OpenURL: mailto:?subject=", printed);
		// With yes_no_rate_us stored, exit_rate keeps the rate panel up and does not quit. Only
		// answering 0 requests the quit.
		host.send ("menu", "exit_rate");
		Assert.True (EngineLoop.quit_requested == false && host.find ("rate_us_panel").activeSelf);
		host.send ("menu", "yes_or_no", 0);
		Assert.True (EngineLoop.quit_requested);
	}

	[Fact]
	public void a_sound_paced_popup_grows_for_the_clip_length_even_muted_then_shows_its_buttons ()
	{
		host.menu ();
		popup_scaling popup = host.get<popup_scaling> ("popup");
		// A sound-paced popup takes its growth time from hit_sound's one-second length. Muting
		// does not shorten that. Its buttons stay hidden for the first two frames and are shown
		// after 72 frames in all, when sound_end has also been instantiated.
		popup.is_sound_depended = true;
		popup.hit_sound = new AudioClip { length = 1 };
		popup.gameObject.AddComponent<AudioSource> ();
		popup.sound_end_effect = EngineLoop.make_prefab (new GameObject ("sound_end"));
		GameManager1.isSoundMute = true;
		host.send ("menu", "exit_rate");
		host.send ("menu", "yes_or_no", 1);
		EngineLoop.frames (2);
		Assert.False (host.find ("popup_buttons").activeSelf);
		EngineLoop.frames (70);
		Assert.True (host.find ("popup_buttons").activeSelf);
		Assert.Contains (EngineLoop.all_objects, g => g.name == "sound_end");
	}

	[Fact]
	public void interstitials_wait_for_the_release_date_and_the_country ()
	{
		host.menu ();
		InGameGUI gui = new GameObject ("gui").AddComponent<InGameGUI> ();
		// Cleared so earlier lines cannot satisfy the check. After the failed lookup the country
		// is the gated one and the release flag is off, so no interstitial is shown.
		host.output.GetStringBuilder ().Clear ();
		gui.show_ad_with_date_checker ("admob");
		Assert.DoesNotContain ("interstitial", host.output.ToString ());
		// A non-gated country together with read_date_starter.dev_release set is enough for
		// show_ad_with_date_checker to print the Admob interstitial.
		PlayerPrefs.SetString ("which_country", "United States");
		read_date_starter.dev_release = true;
		gui.show_ad_with_date_checker ("admob");
		Assert.Contains ("ads: interstitial from Admob", host.output.ToString ());
	}

	[Fact]
	public void tutorial_is_switched_off_at_start_and_its_steps_follow_the_messages ()
	{
		host.menu ();
		Assert.False (tut_manager_for_main_menu.is_tut_running);
		Assert.False (host.find ("tutorials").activeSelf);
		// The tutorial starts switched off with step 13 stored. The upgrade press followed by the
		// not-enough back press moves the stored step to 11.
		Assert.Equal (13, PlayerPrefs.GetInt ("main_menu_tut"));
		tut_manager_for_main_menu tut = host.get<tut_manager_for_main_menu> ("tutorials");
		tut.upgrade_btn_pressed ();
		tut.nec_panel_back_pressed ();
		Assert.Equal (11, PlayerPrefs.GetInt ("main_menu_tut"));
		Assert.True (tut.weapon_upgrade_back.activeSelf && !tut.not_enough_panel.activeSelf);
	}

	[Fact]
	public void next_on_weapon_selection_loads_the_level_with_the_weapon_data ()
	{
		host.menu (("weapon_1_damage", 2));
		host.send ("menu", "play_btn_presssed");
		host.send ("menu", "level_btn_pressed", 1);
		// next_pressed copies the stored weapon_1_damage of 2 into game_data before loading. The
		// loading bar reads 99% after 10 frames, and scene "1" is active after 20 more.
		host.send ("Weapon_Selection", "next_pressed");
		Assert.Equal (2, game_data.Instance.ist_damage);
		EngineLoop.frames (10);
		Assert.Equal ("99%", host.get<Text> ("percentage").text);
		EngineLoop.frames (20);
		Assert.Equal ("1", EngineLoop.active_scene);
	}

	[Fact]
	public void menu_widgets_rotate_and_open_their_links ()
	{
		host.menu ();
		custom_banner banner = host.get<custom_banner> ("custom_banner");
		// No banner is active at first, and on_btn_banner turns on exactly one.
		Assert.DoesNotContain (banner.banners, b => b.activeSelf);
		banner.on_btn_banner ();
		Assert.Single (banner.banners, b => b.activeSelf);
		host.send ("custom_ad", "open_link");
		// open_link without an argument opens a game_ store page, while with a package name it
		// opens that id.
		host.send ("adv_games", "open_link", "com.moregames.x");
		Assert.Contains ("OpenURL: https://play.google.com/store/apps/details?id=com.moregames.game_", host.output.ToString ());
		Assert.Contains ("OpenURL: https://play.google.com/store/apps/details?id=com.moregames.x", host.output.ToString ());
		// exit shows the popup, whose buttons appear once it has grown over 70 frames.
		host.send ("menu", "exit");
		EngineLoop.frames (70);
		Assert.True (host.find ("popup_buttons").activeSelf);
	}
}
