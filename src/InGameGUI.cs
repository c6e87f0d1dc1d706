/*
 * Runs the in-game HUD and the pause, level-won and level-lost panels. Buttons swap panels, set
 * Time.timeScale and Mode, and pass scene changes to loading_obj by SendMessage. game_is_ended
 * works once per instance: it turns GameManager's kill counters into coins, adds them to the saved
 * "total_coins", and on a win raises "levels_unlocked" and may start the rating prompt. Banner and
 * interstitial ads go through the Advertisements singleton.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class InGameGUI : MonoBehaviour {

	public Image health_img;
	public Sprite blue_health;
	
	private bool is_game_ended;
	
	private bool game_status;
	
	private int soldier_killed;
	private int humvee_destroyed;
	private int heli_destroyed;
	
	private int total_coins;
	
	private int player_health;
	
	private int level_no;
	
	private int failure_rand;
	private int total_air_strikes;
	private int total_shields;
	private int total_medic_packs;
	private store_item_controller store_controller;
	private int shield_value;
	
	private store store_script;
	
	private int last_saved_missile_count;
	private int store_random_help_index;

	public GameObject adv_obj;

    private GameObject ads_obj;
    /// <summary>
    /// Static, so it keeps counting across scene reloads; check_is_heyzap_avail increments it
    /// whenever the first-level prompt is not shown.
    /// </summary>
    public static int rate_us_iterator = 1;

	private string[] failure_string = {
		"Losing health too soon?\nGet a med kit and last longer!",
		"Out of major firepower?\nVisit the armory to get blasting\n at it again!",
		"Protect yourself from bullets\n with this Kevlar coated armor",
		"Feeling overwhelmed?\nOrder in the airforce to \n eliminate the resistance",
	};
	
	private float native_width =1280;
	private float native_height = 800;

	public GameObject rocket_launcher_obj;
	public int total_level_rockets;

	public static class GameMode { public const int Playing = 0; }

	/// <summary>
	/// 0 while playing, 1 while paused, 2 once the game-end delay has passed.
	/// </summary>
	[HideInInspector]
	public int Mode = GameMode.Playing;

	[HideInInspector]
	public int rocket_remaining;

	[HideInInspector]
	public bool should_show_crosshair;

	[HideInInspector]
	public bool red_cross_hair;

	[HideInInspector]
	public bool can_fire;

	private bool loading;

	/// <summary>
	/// Static counter raised by show_ads, only when an object tagged "ads_obj" was found in Start.
	/// </summary>
	public static int ads_counter = 0;

	private bool should_show_rate_us;

	public GameObject loading_obj;

	public GameObject store_panel;
	public GameObject ingame_penel;
	public GameObject pause_panel;
	public GameObject level_success_panel;
	public GameObject level_fail_panel;
	public GameObject rate_us_panel;
	public GameObject rate_us_check;
	public GameObject scrath_panel;
	public GameObject not_enough_coin_panel;
	public Text air_strike_count;
	public Text medi_kit_count;
	public Text health_value_count;
	public Text enemies_killed_count;
	public Text game_end_total_coins;
	public Text game_end_enimies_killed_count;
	public Text game_end_headshots_count;
	public GameObject doubled_panel;
	public Text double_coins_text;
    public Text level_failed_total_coins;
	public Text level_failed_enimies_killed_count;
	public Text level_failed_headshots_count;
	// Use this for initialization
	void Awake () 
	{
		Mode = GameMode.Playing;
		player_health = 100;

		// Keeps the screen from dimming during play, since touch input may pause for long spells.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		Screen.orientation = ScreenOrientation.LandscapeLeft;
		
	
	}
	
	void Start () 
	{
		store_script = gameObject.GetComponent<store>();
		level_no = GameManager.level_no;
		total_level_rockets = enemy_spawner.max_rockets;
		// Needs an object tagged "store_item_controller" in the scene; without it this line throws
		// and the rest of Start does not run.
		store_controller = GameObject.FindGameObjectWithTag("store_item_controller").GetComponent<store_item_controller>();
		
		last_saved_missile_count = PlayerPrefs.GetInt("saved_missiles",0);

		can_fire = false;

		if(GameObject.FindGameObjectWithTag("ads_obj") != null)
		{
			ads_obj = GameObject.FindGameObjectWithTag("ads_obj");

		}
		
		red_cross_hair = false;

		// Creates the key with 0 only on first run, so a stored value is never overwritten.
		if(!PlayerPrefs.HasKey("video_watched"))
		{
			PlayerPrefs.SetInt("video_watched",0);

		}

		update_soldier_killed();

		// Zero damage draws a full health bar at the start of the level.
		health_changes(0);

	}
	
	void Update () 
	{

	}

	public void update_soldier_killed()
	{
		// Copies the shared static count so the HUD and the game-end label show the same number.
		enemies_killed_count.text  = GameManager.soldier_killed.ToString();
		game_end_enimies_killed_count.text= enemies_killed_count.text;
	}
	
	public void paused_btn_pressed()
	{
        Show_Banner();
        show_ad_without_date_checker();
        ingame_penel.SetActive(false);
        pause_panel.SetActive(true);
        // Freezing timeScale stops every deltaTime-driven motion; popup_scaling falls back to a
        // fixed per-frame step so pause popups still animate.
        Time.timeScale = 0f;
		Mode = 1;
		if(adv_obj != null)
		{
			adv_obj.SetActive(true);
		}
        // Plain SendMessage requires a receiver, so the main camera must have a play_click_sound
        // method or Unity logs an error.
        Camera.main.SendMessage("play_click_sound");
		
	}


	public void resume_pressed()
	{
        Hide_Banner();
        Time.timeScale = 1f;
		Mode = GameMode.Playing;
        if (adv_obj != null)
        {
            adv_obj.SetActive(false);
        }

        ingame_penel.SetActive(true);
        pause_panel.SetActive(false);
        
        Camera.main.SendMessage("play_click_sound");
		
	}
	
	public void restart_btn_pressed()
	{
        Show_Banner();
        // timeScale is global and survives scene loads, so it is reset here or the next scene
        // would start frozen after a pause.
        Time.timeScale = 1f;
		loading_obj.SetActive(true);
		// Reloads the active scene through loading_text's progress bar.
		loading_obj.SendMessage("start_loading_loaded");
        Camera.main.SendMessage("play_click_sound");

    }
	
	public void home_btn_pressed()
	{
        Show_Banner();
        Time.timeScale = 1f;
		loading_obj.SetActive(true);
		loading_obj.SendMessage("start_loading","main_menu");
        Camera.main.SendMessage("play_click_sound");
        
    }
	
	public void rate_us_pressed()
	{
		Application.OpenURL(links.rate_us_link);
        Camera.main.SendMessage("play_click_sound");
    }
	
	public void next_button_pressed() 
	{
        Show_Banner();
        Time.timeScale = 1f;
		// Stores the next level number for the menu scene to read; finishing level 3 sets 4.
		level_no++;
		GameManager.level_no = level_no;
		GameManager1.make_weapon_selection = true;
		loading_obj.SetActive(true);
		loading_obj.SendMessage("start_loading","main_menu");
        Camera.main.SendMessage("play_click_sound");
    }

	public void buy_button_pressed()
	{
		store_panel.SetActive(true);
		// Tells the store which panel to return to when it closes.
		store_panel.SendMessage("set_prev_panel",level_fail_panel);
		
		level_fail_panel.SetActive(false);
			
		Camera.main.SendMessage("play_click_sound");
	}
	
	public void air_strike_pressed()
	{
		// The count comes from set_items_gui_values. At zero the store opens instead.
		if(total_air_strikes > 0)
		{
			store_controller.bombard_enemies();
			
            Camera.main.SendMessage("play_request_air_strike", SendMessageOptions.DontRequireReceiver);
		}
		else
		{
            Show_Banner();
			store_panel.SetActive(true);
			store_panel.SendMessage("set_prev_panel",ingame_penel);
		}
	}
	
	
	public void medi_kit_pressed()
	{
		if(total_medic_packs > 0)
		{
			store_controller.use_medic_kit();
		}
		else
		{

            Show_Banner();
            store_panel.SetActive(true);
			store_panel.SendMessage("set_prev_panel",ingame_penel);
		}
	}


	public void game_is_ended(bool status)
	{
		// Only the first call counts; the flag is never cleared here, so a win followed by a loss
		// report keeps the win.
		if(!is_game_ended)
		{
			is_game_ended = true;
			game_status = status;
			calculate_scores();
			
			// Mode switches to 2 one second later rather than at once.
			Invoke("make_game_end_mode",1f);
			
			if(adv_obj != null)
			{
				adv_obj.SetActive(true);
				
			}
		}
	}


	public void make_game_end_mode()
	{
		Mode = 2;
	}
	
	public void calculate_scores()
	{
        
        Show_Banner();

        show_ad_without_date_checker();

        
        soldier_killed = GameManager.soldier_killed;
		humvee_destroyed = GameManager.humvee_destroyed;
		heli_destroyed = GameManager.heli_destroyed;
		// The integer Range excludes its upper bound, so the multiplier is 3, 4 or 5.
		int multiplier = UnityEngine.Random.Range(3,6);
		
		// Soldiers pay 10 times the multiplier each, humvees 5 and helicopters 10. Example: 4
		// soldiers with multiplier 5, 2 humvees and 1 heli give 200 + 10 + 10 = 220.
		total_coins = (10*soldier_killed*multiplier) + (humvee_destroyed*5) + (heli_destroyed*10);
		
		if(game_status)
        {
            // This local total shadows the field; this.total_coins is the amount earned this
            // round.
            int total_coins = PlayerPrefs.GetInt("total_coins");

            total_coins += this.total_coins;

            PlayerPrefs.SetInt("total_coins", total_coins);
		
			int levels_unlocked =  PlayerPrefs.GetInt("levels_unlocked");

			// Unlocks only when the won level is at or above the saved count. With 4 unlocked,
			// winning level 4 gives 5, while replaying level 2 changes nothing. When the count was
			// 9 before the raise, three air strikes are also granted.
			if(level_no >= levels_unlocked)
			{
				if(levels_unlocked == 9)
				{
					int air_strike_count = PlayerPrefs.GetInt("air_strike_count");

					air_strike_count += 3;
					PlayerPrefs.SetInt("air_strike_count",air_strike_count);

				}
				levels_unlocked += 1;
				PlayerPrefs.SetInt("levels_unlocked",levels_unlocked);
		
			}
			Camera.main.SendMessage("play_mission_accomplish_sound",SendMessageOptions.DontRequireReceiver);

			

			ingame_penel.SetActive(false);
			pause_panel.SetActive(false);
			scrath_panel.SetActive(false);
			level_success_panel.SetActive(true);
			game_end_total_coins.text = this.total_coins.ToString();

			game_end_headshots_count.text = GameManager.headshots.ToString();
			

            // The rating prompt can only appear after a win.
            oprn_rate_check();
        }
		else
		{
            // A lost level still credits the coins earned.
            int total_coins = PlayerPrefs.GetInt("total_coins");

            total_coins += this.total_coins;

            PlayerPrefs.SetInt("total_coins", total_coins);

			level_failed_total_coins.text = this.total_coins.ToString();
			level_failed_headshots_count.text = GameManager.headshots.ToString();
			level_failed_enimies_killed_count.text = GameManager.soldier_killed.ToString();
			ingame_penel.SetActive(false);
			pause_panel.SetActive(false);
			scrath_panel.SetActive(false);
			level_fail_panel.SetActive(true);
		}
	}

	

	public void health_changes(int overall_damage)
	{
		// Negative damage pushes health over 100, and the excess becomes shield_value. The bar
		// fill is clamped to 0–1. Example: damage 85 leaves 15, fill 0.15, which is at or below
		// 0.2, so the sprite swaps.
		player_health = 100 - overall_damage;
		shield_value = 0;
		float health = Mathf.Clamp01(player_health/100f);
		
		
		if(health <=0.2f)
		{
			health_img.sprite = blue_health;
		}
        health_img.fillAmount = health;
		

		if(player_health > 100)
        {
            shield_value = player_health - 100;
            player_health = 100;
        }

		if( player_health < 0)
        {
            player_health = 0;
        }


	}
	
	public void check_for_rockets()
	{
		// Saves the smaller of the rockets left and the stored count. With 5 saved, 3 remaining
		// stores 3 and 7 remaining keeps 5.
		int saved_rockets = PlayerPrefs.GetInt("saved_missiles",0);
		if(rocket_remaining > saved_rockets)
		{
			PlayerPrefs.SetInt("saved_missiles",saved_rockets);
		}
		else
		{
			PlayerPrefs.SetInt("saved_missiles",rocket_remaining);
		}
		
	}

    public void set_items_gui_values(int air_strike_value, int medic_pack_value, int shield_count_value)
	{
		total_air_strikes = air_strike_value;
		total_medic_packs = medic_pack_value;
		// Shields are stored but have no label here.
		total_shields = shield_count_value;


		air_strike_count.text = total_air_strikes.ToString();
		medi_kit_count.text = total_medic_packs.ToString();
	}
	
	

	public void start_play()
	{
		Time.timeScale = 1f;
		// Reloads the current scene by index with the legacy API, after unfreezing time.
		Application.LoadLevel(Application.loadedLevel);
	}

	public void refresh_values()
	{
		store_controller.calculate_variable_values();
	}
	
	
	/// <summary>
	/// Must be run with StartCoroutine. WaitForSeconds uses scaled time, so firing stays blocked
	/// while timeScale is 0.
	/// </summary>
	public  IEnumerator permit_to_fire()
	{
		yield return new WaitForSeconds(0.3f);
		can_fire = true;
	}
	
	
	public void open_More_games1()
    {
        Application.OpenURL(links.more_games_link1);
    }

	 public void show_ads()
    {
        if(ads_obj != null)
        {
            ads_counter++;
        }
    }

    public void oprn_rate_check()
    {
        // The stored answer means: -1 asks the yes/no question; 1 goes on to the rating check. 0,
        // and a missing key (GetInt returns 0), do nothing.
        if(PlayerPrefs.GetInt("yes_no_rate_us") == -1)
        {
            rate_us_check.SetActive(true);
        }
        else if(PlayerPrefs.GetInt("yes_no_rate_us") == 1)
        {   
            check_is_heyzap_avail();
        }

    }

    /// <summary>
    /// 1 saves a yes and goes on to the rating check; 0 saves a no and hands over to any
    /// rate_us_check component found in the scene.
    /// </summary>
    public void yes_or_no(int answer)
    {
        if(answer == 1)
        {
            rate_us_check.SetActive(false);
            PlayerPrefs.SetInt("yes_no_rate_us",1);
            check_is_heyzap_avail();
        }
        else if(answer == 0)
        {
            rate_us_check.SetActive(false);
            PlayerPrefs.SetInt("yes_no_rate_us",0);

            rate_us_check rt_scpt = FindObjectOfType(typeof(rate_us_check)) as rate_us_check;
            if(rt_scpt != null)
            {
                rt_scpt.Do_Rate_Us_Things();
            }
        }
    }

    public void check_is_heyzap_avail()
    {
        // Until "rate_us_pressed" is set, the rating panel shows after level 1 and after every
        // level divisible by 4. Level 8 shows it; level 6 hides it.
        if(PlayerPrefs.GetInt("rate_us_pressed",0) == 0 &&  GameManager.level_no == 1)
        {
            should_show_rate_us = true;
            rate_us_panel.SetActive(true);
        }
        else if(PlayerPrefs.GetInt("rate_us_pressed",0) == 0 &&  GameManager.level_no % 4 == 0 )
        {
            rate_us_iterator++;
            should_show_rate_us = false;
            rate_us_panel.SetActive(true);
        }
        else
        {
            rate_us_iterator++;
            rate_us_panel.SetActive(false);
        }
    }



	public void reward_video_add_coins()
	{
	
	// Credits the earned amount a second time to the saved total, then doubles the field for
	// display. Earning 220 adds 220 more and shows 440.
	int total_coins = PlayerPrefs.GetInt("total_coins");

    total_coins += this.total_coins;

    PlayerPrefs.SetInt("total_coins", total_coins);
    doubled_panel.SetActive(true);

    this.total_coins += this.total_coins;
    double_coins_text.text = this.total_coins.ToString();
    game_end_total_coins.text = this.total_coins.ToString();
	}

	/// <summary>
	/// Doubles the coins of this round once the rewarded video has been watched.
	/// </summary>
	public void double_coins_pressed()
	{
		Advertisements.Instance.ShowRewardedVideo(reward_video_add_coins);
	}

	public void back_not_enough_coin()
	{
    
    not_enough_coin_panel.SetActive(false);
    Camera.main.SendMessage("Click");
	
	}


	public void exit()
	{
		Application.Quit();
	}

	public void fb()
	{
		Application.OpenURL(links.fb_link);
	}

public void close_doubled_panel()
{
doubled_panel.SetActive(false);
}

public void share_game_simple()
{
// Assumes a Share component exists somewhere in the scene.
Share share_scpt = FindObjectOfType(typeof(Share)) as Share;
share_scpt.share_game();
}



/// <summary>
/// Show a banner add.
/// </summary>
public void Show_Banner()
    {
Advertisements.Instance.ShowBanner(BannerPosition.BOTTOM, BannerType.SmartBanner);
    }

    /// <summary>
    /// Hide the banner from the screen.
    /// </summary>
    public void Hide_Banner()
    {
Advertisements.Instance.HideBanner();
    }

/// <summary>
/// The ad_is string picks one ad network; null or any unmatched name lets the library choose.
/// </summary>
public void show_ad_without_date_checker(string ad_is = null)
    {
        if(ad_is == "unity"){
            Advertisements.Instance.ShowInterstitial(GleyMobileAds.SupportedAdvertisers.Unity);
        }
        else if(ad_is == "chartboost"){
         Advertisements.Instance.ShowInterstitial(GleyMobileAds.SupportedAdvertisers.Chartboost);
        }
        else if(ad_is == "admob"){
         Advertisements.Instance.ShowInterstitial(GleyMobileAds.SupportedAdvertisers.Admob);
        }
        else if(ad_is == "facebook"){
         Advertisements.Instance.ShowInterstitial(GleyMobileAds.SupportedAdvertisers.Facebook);
        }
        else if(ad_is == "heyzap"){
         Advertisements.Instance.ShowInterstitial(GleyMobileAds.SupportedAdvertisers.Heyzap);
        }
        else if(ad_is == "applovin")
        {
            Advertisements.Instance.ShowInterstitial(GleyMobileAds.SupportedAdvertisers.AppLovin);
        }

        else{
        Advertisements.Instance.ShowInterstitial();
        }

    }

  public void show_ad_with_date_checker(string ad_is = null)
    {
// Skips all ads when the stored "which_country" equals the excluded name, unless
// preloadingscene.ignore_country is set. Otherwise it shows them only while
// read_date_starter.dev_release is true.
if(PlayerPrefs.GetString("which_country") != "Pakistan" || preloadingscene.ignore_country)
{
if(read_date_starter.dev_release)
       { 
        if(ad_is == "unity"){
            Advertisements.Instance.ShowInterstitial(GleyMobileAds.SupportedAdvertisers.Unity);
        }
        else if(ad_is == "chartboost"){
         Advertisements.Instance.ShowInterstitial(GleyMobileAds.SupportedAdvertisers.Chartboost);
        }
        else if(ad_is == "admob"){
         Advertisements.Instance.ShowInterstitial(GleyMobileAds.SupportedAdvertisers.Admob);
        }
        else if(ad_is == "facebook"){
         Advertisements.Instance.ShowInterstitial(GleyMobileAds.SupportedAdvertisers.Facebook);
        }
        else if(ad_is == "heyzap"){
         Advertisements.Instance.ShowInterstitial(GleyMobileAds.SupportedAdvertisers.Heyzap);
        }
        else if(ad_is == "applovin")
        {
            Advertisements.Instance.ShowInterstitial(GleyMobileAds.SupportedAdvertisers.AppLovin);
        }

        else{
        Advertisements.Instance.ShowInterstitial();
        }
       }
}

    }


}
