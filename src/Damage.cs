using UnityEngine;

/// <summary>
/// Holds the damage of a player's bullet. A class cannot hold a member of its own name, so Damage
/// takes it from here.
/// </summary>
public class damage_holder : MonoBehaviour
{
	public int Damage = 50;
}

/// <summary>
/// On a bullet tagged "Bullet": what it takes from an enemy soldier it enters. Above 80 it counts
/// as explosive.
/// </summary>
public class Damage : damage_holder
{
	/// <summary>
	/// Sent by the soldier this bullet killed: the bullet is spent.
	/// </summary>
	public void Active ()
	{
		Destroy (gameObject);
	}
}
