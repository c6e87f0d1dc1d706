using UnityEngine;

/// <summary>
/// What a cover point is: a blocker to crouch behind, or a pillar to step out from to a second
/// spot.
/// </summary>
public class target_properties : MonoBehaviour
{
	public bool is_blocker;
	public bool is_pillar;
	public Transform pillar_new_destination;

	public Transform get_pillar_new_destination ()
	{
		return pillar_new_destination;
	}
}
