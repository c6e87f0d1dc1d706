using UnityEngine;

/// <summary>
/// The player's controller. Enemy bullets that reach the player add up to the damage shown on the
/// health bar; at 100 the mission fails, as it does at once when a bird kills the player.
/// </summary>
public class FPSController : MonoBehaviour
{
	/// <summary>
	/// Static so the medic kit can clear it; cleared again each time the level starts.
	/// </summary>
	public static int overall_damage;

	void Start ()
	{
		overall_damage = 0;
	}

	public void bullet_hit (int damage)
	{
		if (GameManager.game_over) {
			return;
		}
		overall_damage += damage;
		GameObject gui = GameObject.FindGameObjectWithTag ("ingamegui");
		gui.GetComponent<InGameGUI> ().health_changes (overall_damage);
		if (overall_damage >= 100) {
			gui.GetComponent<GameManager> ().player_dead ();
		}
	}

	public void kill_the_player ()
	{
		GameObject.FindGameObjectWithTag ("ingamegui").GetComponent<GameManager> ().player_dead ();
	}
}
