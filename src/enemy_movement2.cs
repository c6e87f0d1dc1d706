using UnityEngine;

/// <summary>
/// A soldier that waits where it stands until alerted, then runs to a firing position of
/// dest_positions and attacks from there.
/// </summary>
public class enemy_movement2 : MonoBehaviour
{
	public void start_action ()
	{
		dest_positions dest_script = GameObject.FindGameObjectWithTag ("dest_pos").GetComponent<dest_positions> ();
		GetComponent<enemy_attacking_1> ().next_pos_is (dest_script.dest_pos [Random.Range (0, dest_script.dest_pos.Length)]);
	}
}
