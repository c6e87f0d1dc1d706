using UnityEngine;

/// <summary>
/// An enemy bullet. It flies straight to its target and hurts the player when it ends within
/// hit_radius of the player.
/// </summary>
public class enemy_bullet_mover : MonoBehaviour
{
	[HideInInspector]
	public Vector3 target;
	public float speed = 60f;
	public int damage = 5;
	public float hit_radius = 1f;

	void Update ()
	{
		transform.position = Vector3.MoveTowards (transform.position, target, speed * Time.deltaTime);
		if (transform.position == target) {
			GameObject player = GameObject.FindGameObjectWithTag ("Player");
			if (player != null && Vector3.Distance (target, player.transform.position) <= hit_radius) {
				player.GetComponent<FPSController> ().bullet_hit (damage);
			}
			Destroy (gameObject);
		}
	}
}
