/*
 * Shows one weapon card as locked or unlocked from the PlayerPrefs flag weapons_unlocked_N. On
 * first run it seeds the flag so that only weapon 1 starts unlocked.
 */
using UnityEngine;

public class guns : MonoBehaviour
{
		public int this_weapon_no = 1;
		public GameObject locked_obj;
		public GameObject unlocked_obj;
		string weapon_string;
		int max_upgrade_limit = 5;

		void Awake ()
		{
				weapon_string = this_weapon_no.ToString ();
				// Awake runs before OnEnable, so the flag exists by the time activate_lock_unlock
				// reads it.
				set_player_prefs ();
		}

		// Use this for initialization
		void Start ()
		{
	
		}

		void OnEnable ()
		{
				activate_lock_unlock ();
		}

		public	void set_player_prefs ()
		{
				// An existing flag is left alone, so a 1 written by weapon_selection.buy_weapon
				// survives later launches.
				if (!PlayerPrefs.HasKey ("weapons_unlocked_" + weapon_string)) {
						if (this_weapon_no == 1) {
								PlayerPrefs.SetInt ("weapons_unlocked_" + weapon_string, 1);

						} else {
								PlayerPrefs.SetInt ("weapons_unlocked_" + weapon_string, 0);
						}
				}
		}

		public void activate_lock_unlock ()
		{
				if (PlayerPrefs.GetInt ("weapons_unlocked_" + weapon_string) == 0) {
						locked_obj.SetActive (true);
						unlocked_obj.SetActive (false);

				} else {
						locked_obj.SetActive (false);
						unlocked_obj.SetActive (true);
				}
		}

}
