/*
 * Shows one gun model from guns on the upgrade panel, chosen by GameManager.weapon_upgrade_no each
 * time the panel is enabled. back_pressed notifies a custom banner and, while the main-menu
 * tutorial runs, sends it the upgrade back step. It then hides the guns, deactivates the panel and
 * sends Click2 to the main camera.
 */
using UnityEngine;
using UnityEngine.UI;


public class weapons_upgrade : MonoBehaviour
{
	private int current_weapon;
	public static bool is_weapon_selection;
	public GameObject[] guns;
	public GameObject weapons_selection_panel;

	void OnEnable ()
	{
		activate_weapon (GameManager.weapon_upgrade_no);
	}

	public void activate_weapon (int num)
	{
		// Only the entry whose index equals num is shown. With num 2 and four guns, entries 0, 1
		// and 3 are hidden. A num outside 0 to Length minus 1 matches no index, so every entry is
		// hidden.
		for (int i = 0; i < guns.Length; i++) {
			if (i == num) {
				if (num < guns.Length) {
					guns [num].SetActive (true);
				} else {
					num = 1;
					guns [num].SetActive (true);
					Debug.Log ("guns number is wrongly selected");
				}
			} else {
				guns [i].SetActive (false);
			}
		}

		current_weapon = num;

	}

	public void disable_all ()
	{
		// The loop starts at 1, so guns[0] keeps its current state. Null entries are skipped.
		for (int i = 1; i < guns.Length; i++) {
			if (guns [i] != null) {
				guns [i].SetActive (false);
			}
		}
	}

	public void back_pressed ()
	{
		if (GameObject.FindGameObjectWithTag ("custom_banner") != null) {
			GameObject.FindGameObjectWithTag ("custom_banner").SendMessage ("screen_change", SendMessageOptions.DontRequireReceiver);
		}

		if (tut_manager_for_main_menu.is_tut_running) {
			GameObject.FindGameObjectWithTag ("tut_manager_for_main_menu").SendMessage ("upgrade_panel_back_pressed");
		}
		disable_all ();
		gameObject.SetActive (false);
		Camera.main.SendMessage ("Click2");
	}
}
