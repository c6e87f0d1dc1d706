using UnityEngine;

/// <summary>
/// The player's rifle. A shot flies along the camera's view once InGameGUI permits firing. The
/// last enemy soldier is finished by the golden bullet; anything else that is hit takes the
/// weapon's damage, which grows with its damage upgrade. Every shot alerts the enemy soldiers, and
/// what was hit turns on the player.
/// </summary>
public class GunHanddle : MonoBehaviour
{
	public GameObject golden_bullet_prefab;
	public GameObject zoom_panel;
	public float base_damage = 50f;
	public float range = 1000f;
	InGameGUI gui_script;

	void Start ()
	{
		gui_script = GameObject.FindGameObjectWithTag ("ingamegui").GetComponent<InGameGUI> ();
	}

	public void Shoot ()
	{
		// While a golden bullet flies, the rifle waits.
		if (!gui_script.can_fire || gui_script.Mode != InGameGUI.GameMode.Playing || golden_effect_controller.is_golden_bullet) {
			return;
		}
		Transform cam = Camera.main.transform;
		RaycastHit hit;
		if (Physics.Raycast (cam.position, cam.forward, out hit, range)) {
			GameObject target = hit.collider.gameObject;
			if (target.tag == "enemy_soldier" && bullet_manager.Instance.should_golden_bullet ()) {
				GameObject golden_bullet = Instantiate (golden_bullet_prefab, cam.position, cam.rotation);
				golden_effect_controller golden_script = golden_bullet.GetComponent<golden_effect_controller> ();
				golden_script.set_final_target (hit.point);
				golden_script.set_final_gb (target);
				golden_script.start_moving ();
				return;
			}
			target.SendMessage ("damage_is", base_damage + game_data.Instance.ist_damage * 25f, SendMessageOptions.DontRequireReceiver);
			// The soldiers still standing are alerted below, once each.
			if (target.tag != "enemy_soldier") {
				target.SendMessage ("start_shooting", SendMessageOptions.DontRequireReceiver);
			}
		}
		foreach (GameObject enemy in GameObject.FindGameObjectsWithTag ("enemy_soldier")) {
			enemy.SendMessage ("start_shooting", SendMessageOptions.DontRequireReceiver);
		}
	}

	public void Zoom ()
	{
		zoom_panel.SetActive (!zoom_panel.activeSelf);
	}
}
