using UnityEngine;

/// <summary>
/// The camera that rides the golden bullet. Released when the bullet is done, it leaves the view
/// to the player's camera again.
/// </summary>
public class golden_shot_cam : MonoBehaviour
{
	public void start_backing (GameObject golden_bullet)
	{
		Destroy (gameObject);
	}
}
