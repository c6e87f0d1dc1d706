/*
 * Runs the main-menu tutorial as a fixed chain of highlighted steps. Each handler hides the
 * current highlight, shows the next one and stores the reached step number in PlayerPrefs
 * "main_menu_tut", counting from 1 up to 13. The value 13 means the tutorial is finished. Awake
 * writes 13 before Start reads the key, so Start finds 13, clears is_tut_running and deactivates
 * this object. The static is_tut_running flag lets other scripts, such as weapons_upgrade, find
 * out whether the tutorial is active.
 */
using UnityEngine;

public class tut_manager_for_main_menu : MonoBehaviour
{

	/// <summary>
	/// This flag stays true from Start's tutorial branch until weapon_next_btn_pressed or a Start
	/// that finds 13.
	/// </summary>
	public static bool is_tut_running;
	public GameObject first_Screeen;
	public GameObject main_menu_tut_settings_btn;
	public GameObject setting_Sound_Btn;
	public GameObject setting_back_btn;
	public GameObject play_btn;
	public GameObject level_selection_btn;
	public GameObject weapon_Selection_panel;
	public GameObject weapon_upgrade_panel;
	public GameObject upgrade_btn;
	public GameObject not_enough_panel;
	public GameObject weapon_upgrade_back;
	public GameObject weapon_next_Btn;

	void Awake ()
	{
		// Awake runs before Start, so Start reads this 13 and the tutorial is hidden.
		PlayerPrefs.SetInt ("main_menu_tut", 13);
	}

	// Use this for initialization
	void Start ()
	{
		// Without this, a first launch would have no key. It starts at step 0.
		if (!PlayerPrefs.HasKey ("main_menu_tut")) {
			PlayerPrefs.SetInt ("main_menu_tut", 0);
		}
		if (PlayerPrefs.GetInt ("main_menu_tut") == 13) {
			is_tut_running = false;
			gameObject.SetActive (false);
		} else {
			// The handlers do not check the stored step. Each one should be reachable only from
			// the highlight that the step before it showed.
			PlayerPrefs.SetInt ("main_menu_tut", 1);
			is_tut_running = true;
			first_Screeen.SetActive (true);
		}

	}

	public void first_Screen_Clicked ()
	{
		PlayerPrefs.SetInt ("main_menu_tut", 2);
		first_Screeen.SetActive (false);
		main_menu_tut_settings_btn.SetActive (true);
	}

	public void Setting_Btn_Menu ()
	{
		PlayerPrefs.SetInt ("main_menu_tut", 3);
		main_menu_tut_settings_btn.SetActive (false);
		setting_Sound_Btn.SetActive (true);
	}

	public void Setting_Sound_Clicked ()
	{
		PlayerPrefs.SetInt ("main_menu_tut", 4);
		setting_Sound_Btn.SetActive (false);
		setting_back_btn.SetActive (true);
	}

	public void back_btn_of_setting ()
	{
		PlayerPrefs.SetInt ("main_menu_tut", 5);
		setting_back_btn.SetActive (false);
		play_btn.SetActive (true);
	}

	public void play_btn_pressed ()
	{
		PlayerPrefs.SetInt ("main_menu_tut", 6);
		play_btn.SetActive (false);
		level_selection_btn.SetActive (true);
	}

	public void level_btn_pressed ()
	{
		PlayerPrefs.SetInt ("main_menu_tut", 7);
		level_selection_btn.SetActive (false);
		weapon_Selection_panel.SetActive (true);
	}

	public void Weapon_selection_btn_Pressed ()
	{
		weapon_Selection_panel.SetActive (false);
		weapon_upgrade_panel.SetActive (true);
		PlayerPrefs.SetInt ("main_menu_tut", 8);
	}

	public void Weapon_selection_upgrade_Pressed ()
	{
		weapon_upgrade_panel.SetActive (false);
		upgrade_btn.SetActive (true);
		PlayerPrefs.SetInt ("main_menu_tut", 9);
	}

	public void upgrade_btn_pressed ()
	{
		upgrade_btn.SetActive (false);
		not_enough_panel.SetActive (true);
		PlayerPrefs.SetInt ("main_menu_tut", 10);
	}

	public void not_enough_ok_pressed ()
	{
		not_enough_panel.SetActive (false);
		weapon_upgrade_back.SetActive (true);
		PlayerPrefs.SetInt ("main_menu_tut", 11);
	}

	/// <summary>
	/// Back from the store opened at the not-enough-coins step counts as its OK.
	/// </summary>
	public void nec_panel_back_pressed ()
	{
		not_enough_ok_pressed ();
	}

	/// <summary>
	/// weapons_upgrade.back_pressed reaches this through SendMessage while is_tut_running is true.
	/// </summary>
	public void upgrade_panel_back_pressed ()
	{
		weapon_upgrade_back.SetActive (false);
		weapon_next_Btn.SetActive (true);
		PlayerPrefs.SetInt ("main_menu_tut", 12);
	}

	public void weapon_next_btn_pressed ()
	{
		// Clearing the flag stops weapons_upgrade from forwarding back presses to this tutorial.
		weapon_next_Btn.SetActive (false);
		PlayerPrefs.SetInt ("main_menu_tut", 13);
		is_tut_running = false;
	}

}
