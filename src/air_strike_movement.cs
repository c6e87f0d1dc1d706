/*
 * Flies an air-strike object past the player and makes enemies die. Start places it 50 units
 * behind the player, aims it at the player and asks an "interactive_sound" object to play its
 * request cue. After 1.5 seconds make_runable lets Update move it toward a point 150 units past
 * the player at 120 units per second. On the first frame it moves, Update starts
 * destroy_all_enemies, and only once. The object is destroyed after 8 seconds whether or not a
 * player was found.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class air_strike_movement : MonoBehaviour
{

	private Transform player_trans;
	private Vector3 start_pos;
	private Vector3 final_pos;
	private bool can_move;
	private bool call_destruction;

	// Use this for initialization
	void Start ()
	{
		if (GameObject.FindGameObjectWithTag ("Player")) {
			player_trans = GameObject.FindGameObjectWithTag ("Player").transform;
			// The direction is read before LookAt turns the object, so both points follow the
			// rotation the object was spawned with.
			start_pos = player_trans.position - transform.InverseTransformDirection (Vector3.forward) * 50f;
			final_pos = player_trans.position + transform.InverseTransformDirection (Vector3.forward) * 150f;
			transform.position = start_pos;
			transform.LookAt (player_trans.position);
			if (GameObject.FindGameObjectWithTag ("interactive_sound") != null) {
				GameObject.FindGameObjectWithTag ("interactive_sound").SendMessage ("play_request_air_support");
			}
			Invoke ("make_runable", 1.5f);
			Destroy (gameObject, 8f);
			
		} else {
			Debug.Log ("Player not found");
			Destroy (gameObject, 8f);
		}
	}

	// Update is called once per frame
	void Update ()
	{
		if (!can_move) {
			return;
		}
		if (player_trans != null) {
			transform.position = Vector3.MoveTowards (transform.position, final_pos, 120f * Time.deltaTime);
			// The call_destruction flag keeps later frames from starting the coroutine again.
			if (!call_destruction) {
				call_destruction = true;
				StartCoroutine (destroy_all_enemies ());
			}
		}

	}

	public void make_runable ()
	{
		can_move = true;		
	}

	public IEnumerator destroy_all_enemies ()
	{
		GameObject[] Enemies;
		Enemies = GameObject.FindGameObjectsWithTag ("enemy_soldier");
		if (Enemies.Length != 0) {
			foreach (GameObject e in Enemies) {
				if (e != null) {
					e.SendMessage ("die_with_air_strike", SendMessageOptions.DontRequireReceiver);
				}
				// Each soldier is handled 0.1 seconds after the one before. With ten soldiers, the
				// first gets its message at once and the last about 0.9 seconds later. Soldiers
				// destroyed during these waits fail the null check and are skipped.
				yield return new WaitForSeconds (0.1f);
			}
		}
		GameObject[] otherEnemies;
		otherEnemies = GameObject.FindGameObjectsWithTag ("Enemy");
		if (otherEnemies.Length != 0) {
			foreach (GameObject o in otherEnemies) {
				// Objects tagged "Enemy" all get 1000 damage in the same frame, with no
				// staggering.
				o.SendMessage ("damage", 1000);
			}
		}
	}
}
