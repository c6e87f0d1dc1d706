using UnityEngine;

/// <summary>
/// The patrol points soldiers wander between before they are alerted.
/// </summary>
public class position_distributor : MonoBehaviour
{
	public Transform[] positions;

	/// <summary>
	/// Hands the soldier a random patrol point other than the one it had (last_index, -1 for none).
	/// </summary>
	public void get_random_position (enemy_movement1 soldier, int last_index)
	{
		int index = dest_positions.next_index (positions.Length, last_index);
		soldier.set_next_firing_pos (positions [index], index);
	}
}
