/*
 * Sets up a level and holds the game paused behind the start panel until the player starts it.
 * Awake clamps the static level number, spawns an environment and may show an ad. OnEnable freezes
 * time, and Start hides the gameplay objects and shows a banner. start_the_game undoes all of this
 * once, and the remaining methods show interstitial ads from a named network.
 */
using UnityEngine;
using UnityEngine.UI;
public class game_starter : MonoBehaviour
{
    private bool is_game_started;
    private int level_no;
    public bool play_it_is;
    public GameObject[] prefabs_enemy_objs;
    public GameObject[] env_array;   // three different ones  , the first one has zero index
    public Transform[] env_array_pos;

    public Text level_show_text;
    public GameObject start_panel;
    public GameObject[] start_objs;
    public GameObject tutorials;
    private InGameGUI gui_script;
    GameObject ads_obj;
    private bool once_called;
    private float native_width = 1280;
    private float native_height = 800;
    public static bool play_VoiceOvers;

    void Awake()
    {

        // play_it_is skips level setup and the opening ad entirely.
        if (play_it_is)
        {
            Camera.main.GetComponent<GameManager>();
            return;
        }

        // Level 0 (nothing set yet) and levels past the environment list both fall back to 1; with
        // three environments, level 3 becomes 1, so the valid levels are 1 and 2.
        level_no = GameManager.level_no;
        if (level_no == 0)
        {
            level_no = 1;
            GameManager.level_no = level_no;
        }
        if (level_no >= env_array.Length)
        {
            Debug.Log("level number is greater than what we have made");
            level_no = 1;
            GameManager.level_no = level_no;
        }
        GameManager.level_no = level_no;
        // The level's own environment is spawned at the level's position.
        if (env_array[level_no] != null)
        {
            Instantiate(env_array[level_no], env_array_pos[level_no].position, env_array_pos[level_no].rotation);


        }
        show_ad_with_date_checker("unity");
    }
    void OnEnable()
    {
        if (GameObject.FindGameObjectWithTag("ads_obj") != null)
        {
            ads_obj = GameObject.FindGameObjectWithTag("ads_obj");
        }
        gui_script = GameObject.FindGameObjectWithTag("ingamegui").GetComponent<InGameGUI>();
        gui_script.Mode = -1;
        // Time stops only the first time the component is enabled, so enabling it again does not
        // pause the game again.
        if (!is_game_started)
        {
            is_game_started = true;
            Time.timeScale = 0;
        }

    }
    void Start()
    {
        gui_script.Mode = -1;
        // Gameplay objects stay hidden until start_the_game shows them.
        foreach (GameObject start_obj in start_objs)
        {
            if (start_obj != null)
            {
                start_obj.SetActive(false);
            }
        }

        level_show_text.text = level_no.ToString();   // setting level from playerprefs to the text on start panel

        Show_Banner();
    }
    void Update()
    {

    }
    public void start_the_game()
    {
        // Set on every call, including repeats.
        play_VoiceOvers = true;
        if (once_called)
        {
            return;
        }

        // Everything below runs once; later presses return above.
        once_called = true;
        Hide_Banner();
        Time.timeScale = 1;
        gui_script.Mode = InGameGUI.GameMode.Playing;
        StartCoroutine(gui_script.permit_to_fire());

        if (GameObject.FindGameObjectWithTag("interactive_sound") != null)
        {
            // Random.Range with ints excludes the top value, so this is a 50% chance, and level 1
            // always plays the line.
            if (Random.Range(0, 2) == 0 || level_no == 1)
            {
                GameObject.FindGameObjectWithTag("interactive_sound").SendMessage("play_kill_them_all");
            }

        }

        foreach (GameObject start_obj in start_objs)
        {
            if (start_obj != null)
            {
                start_obj.SetActive(true);
            }
        }
        start_panel.SetActive(false);

        this.enabled = false;     // this script
        Camera.main.SendMessage("play_click_sound");
    }

    public void show_ads()
    {
    }

    public void Show_Banner()
    {
        Advertisements.Instance.ShowBanner(BannerPosition.BOTTOM,BannerType.SmartBanner);
    }
    public void Hide_Banner()
    {
        Advertisements.Instance.HideBanner();
    }
    public void show_ad_without_date_checker(string ad_is = null)
    {
    
        // Maps ad_is to an advertiser; null or an unknown name falls to the call with no
        // advertiser.
        if (ad_is == "unity")
        {
            Advertisements.Instance.ShowInterstitial(GleyMobileAds.SupportedAdvertisers.Unity);
        }
    
        else if (ad_is == "chartboost")
        {
            Advertisements.Instance.ShowInterstitial(GleyMobileAds.SupportedAdvertisers.Chartboost);
        }
        else if (ad_is == "admob")
        {
            Advertisements.Instance.ShowInterstitial(GleyMobileAds.SupportedAdvertisers.Admob);
        }
        else if (ad_is == "facebook")
        {
            Advertisements.Instance.ShowInterstitial(GleyMobileAds.SupportedAdvertisers.Facebook);
        }
        else if (ad_is == "heyzap")
        {
            Advertisements.Instance.ShowInterstitial(GleyMobileAds.SupportedAdvertisers.Heyzap);
        }
        else if (ad_is == "applovin")
        {
            Advertisements.Instance.ShowInterstitial(GleyMobileAds.SupportedAdvertisers.AppLovin);     
        }
        else
            Advertisements.Instance.ShowInterstitial();
      }


    public void show_ad_with_date_checker(string ad_is = null)
    {

        // Same mapping as above, but only if the stored country string differs from the one named
        // here or preloadingscene.ignore_country is set, and read_date_starter.dev_release is
        // true; otherwise nothing is shown.
        if (PlayerPrefs.GetString("which_country") != "Pakistan" || preloadingscene.ignore_country)
        {
            if (read_date_starter.dev_release)
            {
                if (ad_is == "unity")
                {
                    Advertisements.Instance.ShowInterstitial(GleyMobileAds.SupportedAdvertisers.Unity);
                }
                else if (ad_is == "chartboost")
                {
                    Advertisements.Instance.ShowInterstitial(GleyMobileAds.SupportedAdvertisers.Chartboost);
                }
                else if (ad_is == "admob")
                {
                    Advertisements.Instance.ShowInterstitial(GleyMobileAds.SupportedAdvertisers.Admob);
                }
                else if (ad_is == "facebook")
                {
                    Advertisements.Instance.ShowInterstitial(GleyMobileAds.SupportedAdvertisers.Facebook);
                }
                else if (ad_is == "heyzap")
                {
                    Advertisements.Instance.ShowInterstitial(GleyMobileAds.SupportedAdvertisers.Heyzap);
                }
                else if (ad_is == "applovin")
                {
                    Advertisements.Instance.ShowInterstitial(GleyMobileAds.SupportedAdvertisers.AppLovin);
               
                }
                else
                    Advertisements.Instance.ShowInterstitial();
            }
        }
    }
}
