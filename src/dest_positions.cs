using UnityEngine;

/// <summary>
/// The cover points soldiers fire from; each has target_properties telling blocker or pillar.
/// </summary>
public class dest_positions : MonoBehaviour
{
	public Transform[] dest_pos;

	/// <summary>
	/// Hands the soldier a random cover point other than the one it had (last_index, -1 for none).
	/// </summary>
	public void get_random_position_for_firing (enemy_movement1 soldier, int last_index)
	{
		int index = next_index (dest_pos.Length, last_index);
		soldier.set_next_firing_pos_for_firing (dest_pos [index], index);
	}

	/// <summary>
	/// A random index below count, not last_index unless it is the only one.
	/// </summary>
	public static int next_index (int count, int last_index)
	{
		int index = Random.Range (0, count);
		if (index == last_index && count > 1) {
			index = (index + 1 + Random.Range (0, count - 1)) % count;
		}
		return index;
	}
}
