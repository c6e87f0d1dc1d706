using UnityEngine;

/// <summary>
/// Spends the saved air strikes and medic packs in game and keeps the HUD's counts in step with
/// "air_strike_count", "medic_pack_count" and the equipped armour.
/// </summary>
public class store_item_controller : MonoBehaviour
{
	public GameObject air_strike_prefab;
	InGameGUI gui_script;

	void Start ()
	{
		gui_script = GameObject.FindGameObjectWithTag ("ingamegui").GetComponent<InGameGUI> ();
		calculate_variable_values ();
	}

	public void bombard_enemies ()
	{
		int air_strike_count = PlayerPrefs.GetInt ("air_strike_count");
		if (air_strike_count > 0) {
			PlayerPrefs.SetInt ("air_strike_count", air_strike_count - 1);
			Instantiate (air_strike_prefab, transform.position, Quaternion.identity);
		}
		calculate_variable_values ();
	}

	public void use_medic_kit ()
	{
		int medic_pack_count = PlayerPrefs.GetInt ("medic_pack_count");
		if (medic_pack_count > 0) {
			PlayerPrefs.SetInt ("medic_pack_count", medic_pack_count - 1);
			// Full health again: the damage taken so far is forgotten.
			FPSController.overall_damage = 0;
			gui_script.health_changes (0);
		}
		calculate_variable_values ();
	}

	public void calculate_variable_values ()
	{
		gui_script.set_items_gui_values (PlayerPrefs.GetInt ("air_strike_count"), PlayerPrefs.GetInt ("medic_pack_count"), PlayerPrefs.GetInt ("armour_equipped"));
	}
}
