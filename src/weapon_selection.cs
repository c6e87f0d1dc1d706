/*
 * Runs the weapon selection panel as a carousel over guns[1] to guns[Length-1], leaving index 0
 * unused. It opens on the weapon stored in game_data and lets the player browse, buy the shown
 * weapon with coins, open its upgrade panel, or continue to loading. Purchases set the same
 * weapons_unlocked_N keys that each guns card reads on enable. set_game_data_values copies the
 * clipsize and damage levels saved by inventory into game_data before loading. Browsing alone
 * changes only which card is active.
 */
using UnityEngine;

using System.Xml.Serialization;
using UnityEngine.UI;

public class weapon_selection : MonoBehaviour
{
	private int current_weapon;
	private int total_weapons = 9;
	public static bool is_weapon_selection=false;
	public GameObject[] guns;
	private int panel_to_activate = 1;
	public GameObject loading_panel;
	public GameObject not_enough_coinobj;
	public GameObject level_sel_panel;
	public GameObject store_panel;
	public GameObject weapon_upgrade_panel;

	void Awake ()
	{

	}

	void OnEnable ()
	{
		show_total_coins ();
		activate_weapon ();
		// total_weapons is the last valid index. It is set after activate_weapon, which does not
		// read it.
		total_weapons = guns.Length - 1;
	}

	public void activate_weapon ()
	{
		int current_weapon = game_data.Instance.get_ist_weapon_no ();

		for (int i = 1; i < guns.Length; i++) {
			// A stored weapon number of 0 selects weapon 1.
			if (current_weapon == 0) {
				guns [1].SetActive (true);
				current_weapon = 1;
			}

			if (i == current_weapon) {
				if (current_weapon < guns.Length) {
					guns [current_weapon].SetActive (true);

				} else {
					current_weapon = 1;
					guns [current_weapon].SetActive (true);
					Debug.Log ("guns number is wrongly selected");
				}
			} else {
				guns [i].SetActive (false);
					
			}
		}

		this.current_weapon = current_weapon;

		// The shown weapon is saved as current_weapon every time the panel is enabled.
		PlayerPrefs.SetInt ("current_weapon", this.current_weapon);
	}

	public void disable_all ()
	{
		for (int i = 1; i < guns.Length; i++) {
			if (guns [i] != null) {
				guns [i].SetActive (false);
			}
		}
	}

	public void next_weapon_btn_click ()
	{
		if (tut_manager_for_main_menu.is_tut_running) {
			GameObject.FindGameObjectWithTag ("tut_manager_for_main_menu").SendMessage ("Weapon_selection_btn_Pressed");
		}

		guns [current_weapon].SetActive (false);
		current_weapon++;
		
		// With 9 weapons, next from 9 wraps to 1 and prev from 1 wraps to 9.
		if (current_weapon > total_weapons) {
			current_weapon = 1;
		}
		guns [current_weapon].SetActive (true);

		Camera.main.SendMessage("Click");
	}

	public void prev_weapon_btn_click ()
	{
		guns [current_weapon].SetActive (false);
		current_weapon--;
		
		if (current_weapon <= 0) {
			current_weapon = total_weapons;
		}
		guns [current_weapon].SetActive (true);

		Camera.main.SendMessage("Click");
	}

	public void show_total_coins ()
	{
		show_values[] showing_balance = FindObjectsOfType (typeof(show_values)) as show_values[];
		foreach (show_values balance in showing_balance) {
			balance.show ();
		}
	}

	public void buy_weapon (Text coins_req)
	{
		int total_coins = PlayerPrefs.GetInt ("total_coins", 0);
		int coin_to_give = int.Parse (coins_req.text);

		if (total_coins >= coin_to_give) {
			PlayerPrefs.SetInt ("weapons_unlocked_" + current_weapon, 1);
			PlayerPrefs.SetInt ("current_weapon", current_weapon);
			// game_data is updated first, so activate_weapon picks the bought weapon. Disabling
			// every card and re-enabling that one fires its OnEnable, so its guns component
			// redraws it as unlocked.
			game_data.Instance.set_ist_weapon_no (current_weapon);
			disable_all ();
			activate_weapon ();
			total_coins -= coin_to_give;
			PlayerPrefs.SetInt ("total_coins", total_coins);
			show_total_coins ();		
		} else {
			if (not_enough_coinobj != null) {
				not_enough_coinobj.SetActive (true);
			}
		}

		Camera.main.SendMessage("Click");
	}

	public void set_game_data_values ()
	{
		game_data.Instance.set_ist_weapon_no (current_weapon);

		// These keys follow the inventory pattern weapon_<number>_<inventory_name>, with clipsize
		// and damage as the track names.
		game_data.Instance.ist_clip_size = PlayerPrefs.GetInt ("weapon_" + current_weapon + "_clipsize");
		game_data.Instance.ist_damage = PlayerPrefs.GetInt ("weapon_" + current_weapon + "_damage");
	}

	public void next_pressed ()
	{
		if (tut_manager_for_main_menu.is_tut_running) {
			GameObject.FindGameObjectWithTag ("tut_manager_for_main_menu").SendMessage ("weapon_next_btn_pressed");
		}
		set_game_data_values ();
		this.gameObject.SetActive (false);
		loading_panel.SetActive (true);
		// The loading panel gets the string "1", not an int.
		loading_panel.SendMessage ("start_loading", "1");
		Camera.main.SendMessage("Click");
	}

	public void back_pressed ()
	{
		if (GameObject.FindGameObjectWithTag ("custom_banner") != null) {
			GameObject.FindGameObjectWithTag ("custom_banner").SendMessage ("screen_change", SendMessageOptions.DontRequireReceiver);
		}
		this.gameObject.SetActive (false);
		level_sel_panel.SetActive (true);

		Camera.main.SendMessage("Click2");
	}

	public void rate_us_pressed ()
	{
		Camera.main.SendMessage("Click");

	}

	public void open_store ()
	{
		store_panel.SetActive (true);
	}

	public void upgrade_weapon (int weapon_num)
	{
		if (GameObject.FindGameObjectWithTag ("custom_banner") != null) {
			GameObject.FindGameObjectWithTag ("custom_banner").SendMessage ("screen_change", SendMessageOptions.DontRequireReceiver);
		}

		if (tut_manager_for_main_menu.is_tut_running) {
			GameObject.FindGameObjectWithTag ("tut_manager_for_main_menu").SendMessage ("Weapon_selection_upgrade_Pressed");
		}

		// The weapon number goes into a static field before the upgrade panel is activated.
		GameManager.weapon_upgrade_no = weapon_num;
		weapon_upgrade_panel.SetActive (true);

		Camera.main.SendMessage("Click");
	}
}
