using UnityEngine;

/// <summary>
/// Settings of a level's environment (tagged "env") for its birds: a range of flying speeds and
/// the speed of their dive.
/// </summary>
public class array_start_pos : MonoBehaviour
{
	public Vector2 speed_of_bird = new Vector2 (3f, 5f);
	public float speed_of_chasing = 4f;
}
