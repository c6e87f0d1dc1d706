/*
 * Drives the main menu scene by switching which UI panel is active in response to button calls,
 * and keeps the audio, language, rating and starting-progress settings in PlayerPrefs. Start seeds
 * missing PlayerPrefs defaults first, then reads the Music and Sound flags and chooses the first
 * panel. Most handlers hide one panel, show another, play a click through the main camera and,
 * while the main-menu tutorial runs, forward the step to the object tagged
 * tut_manager_for_main_menu. The chosen level is passed on through the static
 * GameManager.level_no, and audio mutes are mirrored into GameManager1.
 */
using System;
using UnityEngine;

public class main_menu_1 : MonoBehaviour
{
	/// <summary>
	/// Mission index added into the level number in level_btn_pressed; Start resets it to 0 every
	/// time the menu loads.
	/// </summary>
	public static int mission_no;

	private bool isMusicMute;

	private bool isSoundMute;

	public GameObject store_panel;

	public GameObject store_panel_play;

	public GameObject level_selection_panel;

	public GameObject setting_menu_panel;

	public GameObject main_menu_panel;

	public GameObject stor_panel;

	public GameObject Weapon_Selection;

	public GameObject Weapon_Upgarde;

	public GameObject rate_us_panel;

	public GameObject adv_panel;

	public GameObject not_enough_coin_panel;

	public GameObject tutorials;

	public GameObject languages_panel;

	private int levels_unlocked = 1;

	private int level_no;

	private bool first_time;

	public GameObject want_to_rate;

	private bool once;

	private GameObject ads_obj;

	/// <summary>
	/// Index 0 is shown while sound plays and index 1 while it is muted; both arrays need at least
	/// two entries.
	/// </summary>
	public GameObject[] sound_buttons = new GameObject[2];

	public GameObject[] music_buttons = new GameObject[2];

	/// <summary>
	/// Objects hidden when the player leaves the main menu for play or settings; an empty array
	/// skips the loop.
	/// </summary>
	public GameObject[] anim;

	private void Awake()
	{
		Physics2D.gravity = Vector2.zero;
	}

	private void Start()
	{
		// Runs first so every default key exists before the reads below.
		set_player_prefs();
		tutorials.SetActive(true);
		foreach (GameObject button in sound_buttons)
		{
			button.SetActive(false);
		}
		foreach (GameObject button in music_buttons)
		{
			button.SetActive(false);
		}
		// A stored "yes" means muted, so the mute flag is true and the second button is shown; a
		// missing key gives an empty string and counts as not muted.
		if (PlayerPrefs.GetString("Music") == "yes")
		{
			isMusicMute = true;
			music_buttons[1].SetActive(true);
		}
		else
		{
			isMusicMute = false;
			music_buttons[0].SetActive(true);
		}
		if (PlayerPrefs.GetString("Sound") == "yes")
		{
			isSoundMute = true;
			sound_buttons[1].SetActive(true);
		}
		else
		{
			isSoundMute = false;
			sound_buttons[0].SetActive(true);
		}
		if (!PlayerPrefs.HasKey("levels_unlocked"))
		{
			PlayerPrefs.SetInt("levels_unlocked", 1);
		}
		levels_unlocked = PlayerPrefs.GetInt("levels_unlocked");
		// The flag is cleared once used, so only this load opens straight on level selection.
		if (GameManager1.make_weapon_selection)
		{
			GameManager1.make_weapon_selection = false;
			main_menu_panel.SetActive(false);
			level_selection_panel.SetActive(true);
		}
		else if (PlayerPrefs.GetString("which_country") != "Pakistan" || preloadingscene.ignore_country)
		{
			// The key is written before the panel is shown, so language choice appears only on the
			// first launch; later launches go straight to the main menu.
			if (!PlayerPrefs.HasKey("language_selected"))
			{
				PlayerPrefs.SetInt("language_selected", 1);
				languages_panel.SetActive(true);
				main_menu_panel.SetActive(false);
			}
			else
			{
				languages_panel.SetActive(false);
				main_menu_panel.SetActive(true);
			}
		}
		else
		{
			languages_panel.SetActive(false);
			main_menu_panel.SetActive(true);
		}
		// Cached here for remove_ads, which retries the lookup if no such object existed yet.
		if (GameObject.FindGameObjectWithTag("ads_obj") != null)
		{
			ads_obj = GameObject.FindGameObjectWithTag("ads_obj");
		}
		// Keeps the screen on while the menu is open.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		Screen.orientation = ScreenOrientation.LandscapeLeft;
		mission_no = 0;
		// Refreshes every show_values display, after set_player_prefs has made sure keys such as
		// total_coins exist.
		foreach (show_values balance in FindObjectsOfType(typeof(show_values)) as show_values[])
		{
			balance.show();
		}
	}

	/// <summary>
	/// Stores the chosen language id, which also keeps the first-launch language panel from showing
	/// again, then tells the language manager to update.
	/// </summary>
	public void language_selection_panel(int lang_id)
	{
		PlayerPrefs.SetInt("language_selected", lang_id);
		Language_Changer_Manager.Instance.language_has_been_changed();
		languages_panel.SetActive(false);
		main_menu_panel.SetActive(true);
		Camera.main.SendMessage("Click");
	}

	public void language_change()
	{
		languages_panel.SetActive(true);
		main_menu_panel.SetActive(false);
		Camera.main.SendMessage("Click");
	}

	public void play_btn_presssed()
	{
		// The tutorial is notified before the panels change, so it can move to its next step.
		if (tut_manager_for_main_menu.is_tut_running)
		{
			GameObject.FindGameObjectWithTag("tut_manager_for_main_menu").SendMessage("play_btn_pressed");
		}
		main_menu_panel.SetActive(false);
		adv_panel.SetActive(false);
		level_selection_panel.SetActive(true);
		Camera.main.SendMessage("Click");
		if (anim.Length != 0)
		{
			Array.ForEach(anim, delegate(GameObject a)
			{
				a.SetActive(false);
			});
		}
	}

	public void setting_btn_pressed()
	{
		if (tut_manager_for_main_menu.is_tut_running)
		{
			GameObject.FindGameObjectWithTag("tut_manager_for_main_menu").SendMessage("Setting_Btn_Menu");
		}
		main_menu_panel.SetActive(false);
		setting_menu_panel.SetActive(true);
		Camera.main.SendMessage("Click");
		if (anim.Length != 0)
		{
			Array.ForEach(anim, delegate(GameObject a)
			{
				a.SetActive(false);
			});
		}
	}

	public void show_pop_up()
	{
		rate_us_panel.SetActive(true);
	}

	public void exit_rate()
	{
		// With yes_no_rate_us at its default -1, the first exit asks whether the player wants to
		// rate; 1 opens the rating panel; 0 quits. Once the question has been asked, a still -1
		// value falls through to quitting.
		if (!once && PlayerPrefs.GetInt("yes_no_rate_us") == -1)
		{
			want_to_rate.SetActive(true);
			once = true;
		}
		else if (PlayerPrefs.GetInt("yes_no_rate_us") == 1)
		{
			show_pop_up();
		}
		else
		{
			Application.Quit();
		}
	}

	/// <summary>
	/// 1 stores the answer and opens the rating panel, 0 stores it and quits; any other value
	/// changes nothing.
	/// </summary>
	public void yes_or_no(int answer)
	{
		if (answer == 1)
		{
			want_to_rate.SetActive(false);
			PlayerPrefs.SetInt("yes_no_rate_us", 1);
			show_pop_up();
		}
		else if (answer == 0)
		{
			want_to_rate.SetActive(false);
			PlayerPrefs.SetInt("yes_no_rate_us", 0);
			Application.Quit();
		}
	}

	public void exit()
	{
		// rate_us_pressed defaults to 0, so the rating panel shows on exit until that key holds
		// another value.
		if (PlayerPrefs.GetInt("rate_us_pressed") == 0)
		{
			rate_us_panel.SetActive(true);
		}
		else
		{
			Application.Quit();
		}
		Camera.main.SendMessage("Click");
	}

	public void rate_us_btn_pressed()
	{
		Application.OpenURL(links.rate_us_link);
		Camera.main.SendMessage("Click");
	}

	public void more_game_pressed()
	{
		Application.OpenURL(links.more_games_link);
		Camera.main.SendMessage("Click");
	}

	/// <summary>
	/// Turns the in-mission button into a global level number: button 3 in mission 2 with 10 levels
	/// per mission gives 3 + 2 * 10 = 23.
	/// </summary>
	public void level_btn_pressed(int level_no_pressed)
	{
		if (tut_manager_for_main_menu.is_tut_running)
		{
			GameObject.FindGameObjectWithTag("tut_manager_for_main_menu").SendMessage("level_btn_pressed");
		}
		level_no = level_no_pressed;
		level_no += mission_no * mission_sel_locking.levels_in_mission;
		GameManager.level_no = level_no;
		level_selection_panel.SetActive(false);
		Weapon_Selection.SetActive(true);
		Camera.main.SendMessage("Click");
	}

	public void back_of_level_selection_pressed()
	{
		level_selection_panel.SetActive(false);
		main_menu_panel.SetActive(true);
		Camera.main.SendMessage("Click");
	}

	public void music_clicked_on(GameObject button_clicked)
	{
		// All buttons are hidden before the chosen one is shown, so exactly one stays visible.
		foreach (GameObject button in music_buttons)
		{
			button.SetActive(false);
		}
		Camera.main.SendMessage("Click");
		isMusicMute = false;
		music_buttons[0].SetActive(true);
		// "no" is stored for unmuted, matching what Start reads, and the static GameManager1 flag
		// is updated so other scenes see it.
		PlayerPrefs.SetString("Music", "no");
		GameManager1.isMusicMute = false;
	}

	public void music_clicked_off(GameObject button_clicked)
	{
		foreach (GameObject button in music_buttons)
		{
			button.SetActive(false);
		}
		Camera.main.SendMessage("Click");
		isMusicMute = true;
		music_buttons[1].SetActive(true);
		// "yes" stores the muted state, the value Start reads as mute on the next load.
		PlayerPrefs.SetString("Music", "yes");
		GameManager1.isMusicMute = true;
	}

	public void sound_clicked_on(GameObject sound_btnClicked)
	{
		if (tut_manager_for_main_menu.is_tut_running)
		{
			GameObject.FindGameObjectWithTag("tut_manager_for_main_menu").SendMessage("Setting_Sound_Clicked");
		}
		foreach (GameObject button in sound_buttons)
		{
			button.SetActive(false);
		}
		Camera.main.SendMessage("Click");
		isSoundMute = false;
		sound_buttons[0].SetActive(true);
		PlayerPrefs.SetString("Sound", "no");
		GameManager1.isSoundMute = false;
	}

	public void sound_clicked_off(GameObject sound_btnClicked)
	{
		if (tut_manager_for_main_menu.is_tut_running)
		{
			GameObject.FindGameObjectWithTag("tut_manager_for_main_menu").SendMessage("Setting_Sound_Clicked");
		}
		foreach (GameObject button in sound_buttons)
		{
			button.SetActive(false);
		}
		Camera.main.SendMessage("Click");
		isSoundMute = true;
		sound_buttons[1].SetActive(true);
		PlayerPrefs.SetString("Sound", "yes");
		GameManager1.isSoundMute = true;
	}

	public void back_of_setting_pressed()
	{
		if (tut_manager_for_main_menu.is_tut_running)
		{
			GameObject.FindGameObjectWithTag("tut_manager_for_main_menu").SendMessage("back_btn_of_setting");
		}
		setting_menu_panel.SetActive(false);
		main_menu_panel.SetActive(true);
		Camera.main.SendMessage("Click");
	}

	public void show_ads()
	{
	}

	public void show_ads_dev()
	{
	}

	public void open_more_games1()
	{
		Application.OpenURL(links.more_games_link1);
	}

	public void privacy_btn()
	{
		Camera.main.SendMessage("Click");
		Application.OpenURL(links.privacy_link);
	}

	public void open_store_panel()
	{
		Camera.main.SendMessage("Click");
		adv_panel.SetActive(false);
		// The store is activated before the tag lookups, because FindGameObjectWithTag only
		// returns active objects.
		store_panel.SetActive(true);
		// Checks run in this order, so when several panels are active the store gets several
		// set_prev_panel calls, the last one being for level selection.
		if (main_menu_panel.activeInHierarchy)
		{
			GameObject.FindGameObjectWithTag("store").SendMessage("set_prev_panel", main_menu_panel);
		}
		if (setting_menu_panel.activeInHierarchy)
		{
			GameObject.FindGameObjectWithTag("store").SendMessage("set_prev_panel", setting_menu_panel);
		}
		if (Weapon_Selection.activeInHierarchy)
		{
			GameObject.FindGameObjectWithTag("store").SendMessage("set_prev_panel", Weapon_Selection);
		}
		if (level_selection_panel.activeInHierarchy)
		{
			GameObject.FindGameObjectWithTag("store").SendMessage("set_prev_panel", level_selection_panel);
		}
	}

	public void open_store_panel_play()
	{
		Camera.main.SendMessage("Click");
		adv_panel.SetActive(false);
		// Same flow as open_store_panel, but opens the alternate store panel.
		store_panel_play.SetActive(true);
		if (main_menu_panel.activeInHierarchy)
		{
			GameObject.FindGameObjectWithTag("store").SendMessage("set_prev_panel", main_menu_panel);
		}
		if (setting_menu_panel.activeInHierarchy)
		{
			GameObject.FindGameObjectWithTag("store").SendMessage("set_prev_panel", setting_menu_panel);
		}
		if (Weapon_Selection.activeInHierarchy)
		{
			GameObject.FindGameObjectWithTag("store").SendMessage("set_prev_panel", Weapon_Selection);
		}
		if (level_selection_panel.activeInHierarchy)
		{
			GameObject.FindGameObjectWithTag("store").SendMessage("set_prev_panel", level_selection_panel);
		}
	}

	public void remove_ads()
	{
		Camera.main.SendMessage("Click");
		if (ads_obj == null)
		{
			ads_obj = GameObject.FindGameObjectWithTag("ads_obj");
		}
		// Does nothing when no object tagged ads_obj exists.
		if (ads_obj != null)
		{
			ads_obj.SendMessage("buy_remove_ads");
		}
	}

	public void back_not_enough_coin()
	{
		if (tut_manager_for_main_menu.is_tut_running)
		{
			GameObject.FindGameObjectWithTag("tut_manager_for_main_menu").SendMessage("not_enough_ok_pressed");
		}
		not_enough_coin_panel.SetActive(false);
		Camera.main.SendMessage("Click");
	}

	public void fb()
	{
		Application.OpenURL(links.fb_link);
	}

	public void share_game()
	{
		(FindObjectOfType(typeof(Share)) as Share).share_game();
	}

	public void set_player_prefs()
	{
		// Each default is written only when its key is missing, so saved progress is never reset:
		// a new player starts with 10 coins, one air strike and one medic pack.
		if (!PlayerPrefs.HasKey("yes_no_rate_us"))
		{
			PlayerPrefs.SetInt("yes_no_rate_us", -1);
		}
		if (!PlayerPrefs.HasKey("which_country"))
		{
			PlayerPrefs.SetString("which_country", "");
		}
		if (!PlayerPrefs.HasKey("consent_taken_or_not"))
		{
			PlayerPrefs.SetInt("consent_taken_or_not", 1);
		}
		if (!PlayerPrefs.HasKey("sen_value"))
		{
			PlayerPrefs.SetFloat("sen_value", 0.5f);
		}
		if (!PlayerPrefs.HasKey("Playing_first_time"))
		{
			PlayerPrefs.SetInt("Playing_first_time", 1);
		}
		if (!PlayerPrefs.HasKey("total_coins"))
		{
			PlayerPrefs.SetInt("total_coins", 10);
		}
		if (!PlayerPrefs.HasKey("air_strike_count"))
		{
			PlayerPrefs.SetInt("air_strike_count", 1);
		}
		if (!PlayerPrefs.HasKey("medic_pack_count"))
		{
			PlayerPrefs.SetInt("medic_pack_count", 1);
		}
		if (!PlayerPrefs.HasKey("armour_selected"))
		{
			PlayerPrefs.SetInt("armour_selected", -1);
		}
		if (!PlayerPrefs.HasKey("armour_equipped"))
		{
			PlayerPrefs.SetInt("armour_equipped", 0);
		}
		if (!PlayerPrefs.HasKey("rate_us_pressed"))
		{
			PlayerPrefs.SetInt("rate_us_pressed", 0);
		}
	}

	public void show_ad_without_date_checker(string ad_is = null)
	{
		// Names are matched exactly and case-sensitively; null or any other string shows an
		// interstitial without naming an ad network.
		if (ad_is == "unity")
		{
			Advertisements.Instance.ShowInterstitial(GleyMobileAds.SupportedAdvertisers.Unity);
			return;
		}
		if (ad_is == "chartboost")
		{
			Advertisements.Instance.ShowInterstitial(GleyMobileAds.SupportedAdvertisers.Chartboost);
			return;
		}
		if (ad_is == "admob")
		{
			Advertisements.Instance.ShowInterstitial(GleyMobileAds.SupportedAdvertisers.Admob);
			return;
		}
		if (ad_is == "facebook")
		{
			Advertisements.Instance.ShowInterstitial(GleyMobileAds.SupportedAdvertisers.Facebook);
			return;
		}
		if (ad_is == "heyzap")
		{
			Advertisements.Instance.ShowInterstitial(GleyMobileAds.SupportedAdvertisers.Heyzap);
			return;
		}
		if (ad_is == "applovin")
		{
			Advertisements.Instance.ShowInterstitial(GleyMobileAds.SupportedAdvertisers.AppLovin);
			return;
		}
		Advertisements.Instance.ShowInterstitial();
	}

	public void Show_Banner()
	{
		// Shows a smart banner at the bottom of the screen; Hide_Banner removes it.
		Advertisements.Instance.ShowBanner(BannerPosition.BOTTOM, BannerType.SmartBanner);
	}

	public void Hide_Banner()
	{
		Advertisements.Instance.HideBanner();
	}
}
