using UnityEngine;

/// <summary>
/// Sends the level's soldiers in waves. While the game is playing and no enemy soldier is left, the
/// next wave comes out at the spawn points, each soldier handed its place among dest_positions.
/// After the last wave GameManager is told that the waves are completed.
/// </summary>
public class enemy_spawner : MonoBehaviour
{
	public static int max_rockets = 5;
	/// <summary>
	/// Per level, indexed by the level number.
	/// </summary>
	public int[] number_of_humvees;
	public int[] number_of_helis;
	public GameObject[] soldier_prefabs;
	public Transform[] spawn_points;
	public int max_waves = 3;
	[HideInInspector]
	public int current_wave;
	InGameGUI gui_script;
	dest_positions dest_script;

	void Start ()
	{
		gui_script = GameObject.FindGameObjectWithTag ("ingamegui").GetComponent<InGameGUI> ();
		dest_script = GameObject.FindGameObjectWithTag ("dest_pos").GetComponent<dest_positions> ();
	}

	void Update ()
	{
		if (gui_script.Mode != InGameGUI.GameMode.Playing || GameManager.waves_completed) {
			return;
		}
		if (GameObject.FindGameObjectsWithTag ("enemy_soldier").Length != 0) {
			return;
		}
		if (current_wave == max_waves) {
			GameManager.waves_completed = true;
			return;
		}
		current_wave++;
		for (int i = 0; i < spawn_points.Length; i++) {
			int dest_id = i % dest_script.dest_pos.Length;
			GameObject soldier = Instantiate (soldier_prefabs [Random.Range (0, soldier_prefabs.Length)], spawn_points [i].position, spawn_points [i].rotation);
			soldier.SendMessage ("my_spawn_id", dest_id, SendMessageOptions.DontRequireReceiver);
			soldier.SendMessage ("SaveNextPosition", dest_script.dest_pos [dest_id], SendMessageOptions.DontRequireReceiver);
		}
	}
}
