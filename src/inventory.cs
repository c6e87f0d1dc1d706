/*
 * Shows and buys one upgrade track of one weapon. The level is kept in PlayerPrefs under
 * weapon_<number>_<inventory_name>, and weapon_selection reads the clipsize and damage levels.
 * fill_bar and activate_blips both read the level and stage the next level in next_invent_no and
 * its price in upgrade_price_text. upgrade_pressed parses that text as the cost and saves
 * next_invent_no as the new level.
 */
using UnityEngine;
using UnityEngine.UI;

public class inventory : MonoBehaviour
{
		string weapon_name;
		public int weapon_number = 1;
		public int initial_value = 1;
		public int final_value = 3;
		public string inventory_name; //clip without underscore
		public Text upgrade_price_text;
		public GameObject upgrade_btn;
		public 	GameObject not_enough_coinobj;
		public weapons_upgrade weapon_upgrade;
		public GameObject[] blips;
	public Image bar_image;
		int next_invent_no;
		public int[] upgrade_prices;

		void Awake ()
		{
				weapon_name = "weapon_" + weapon_number.ToString () + "_" + inventory_name;
		}

	void OnEnable()
	{
		fill_bar ();
		activate_blips ();
	}

	public void fill_bar()
	{
		int current_upgrade = PlayerPrefs.GetInt (weapon_name);
		// Each level fills 1/final_value of the bar, so the last level fills it.
		bar_image.fillAmount = (float)current_upgrade / final_value;

		// At level 2 of 3 the bar is two-thirds full and the text shows upgrade_prices[3], so
		// prices are indexed by target level and index 0 is unused.
		if(current_upgrade<final_value)
		{
			current_upgrade++;
			upgrade_price_text.text = upgrade_prices [current_upgrade].ToString ();
		}else{
			upgrade_price_text.text="UPGRADED";
		}

		next_invent_no = current_upgrade;

	}

		public void activate_blips ()
		{
				int current_upgrade = PlayerPrefs.GetInt (weapon_name);
				
				if (blips != null) {
						// Blip 0 is skipped, and blip i lights once level i is reached.
						for (int i = 1; i < blips.Length; i++) {
								if (i <= current_upgrade) {
										blips [i].SetActive (true);
								} else {
										blips [i].SetActive (false);
								}
						}

						// Below the top level the button shows with the next price. At the top
						// level it is hidden and the text is cleared.
						if (current_upgrade < final_value) {
								upgrade_btn.SetActive (true);
								current_upgrade++;
								upgrade_price_text.text = upgrade_prices [current_upgrade].ToString ();

						} else {
								upgrade_btn.SetActive (false);		
								upgrade_price_text.text = "";
						}

						next_invent_no = current_upgrade;
				}

		}

		public void upgrade_pressed ()
		{
				if (tut_manager_for_main_menu.is_tut_running) {
						GameObject.FindGameObjectWithTag ("tut_manager_for_main_menu").SendMessage ("upgrade_btn_pressed");
				}

			Camera.main.SendMessage ("weapon_select_sound");
				int total_coins = PlayerPrefs.GetInt ("total_coins", 0);
				// The cost is whatever price text the last refresh left.
				int coin_to_give = int.Parse (upgrade_price_text.text);

				if (total_coins >= coin_to_give) {
						// The new level is saved and both views refreshed, so the text then shows
						// the following level's price.
						PlayerPrefs.SetInt (weapon_name, next_invent_no);
						activate_blips ();
			fill_bar();
						total_coins -= coin_to_give;
						PlayerPrefs.SetInt ("total_coins", total_coins);
			
				}else {
						if (not_enough_coinobj != null) {
								not_enough_coinobj.SetActive (true);
						}
				}
		}
}
