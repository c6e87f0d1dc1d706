/*
 * Tracks health for an Animator-driven soldier and turns it into a ragdoll on death. Start makes
 * every Rigidbody in the hierarchy kinematic so animation controls the bones. When damage_is drops
 * health to zero, died_actions retags the soldier, counts the kill, frees its gun as a physics
 * object and removes the Animator. The bones are then released to physics, and the object is
 * destroyed five seconds later.
 */
using UnityEngine;

public class enemy_damage : MonoBehaviour {

	int health_value = 100;
	bool state_is;
	[HideInInspector]public bool is_dead;
	int spwn_id_is;

	public GameObject blood_prefab;
	public GameObject explosion_prefeb;
	public Animator animator; //we need this here 'cause we want to turn this off when dying.
	[HideInInspector]public int text_no;

	// Use this for initialization
	void Start () {
		animator = this.GetComponentInChildren<Animator>();
		SetBoneKinematic(true);
	}

	public void damage_is(float damage_done){
		// is_dead makes the death sequence run once, and any later hit is ignored.
		if(!this.is_dead){
			this.health_value -= (int)damage_done;
			Instantiate(this.blood_prefab, this.transform.position, Quaternion.identity);

			if(this.health_value <= 0){
				is_dead = true;
				this.died_actions ();

				if (GameObject.FindGameObjectWithTag ("interactive_sound") != null) {
					GameObject.FindGameObjectWithTag ("interactive_sound").SendMessage ("play_enemy_die_sound", SendMessageOptions.DontRequireReceiver);
				}

				SetBoneKinematic(false);
			}
		}
	}

	public void turn_hudd_off(){
	}

	public void died_actions(){
		this.gameObject.tag = "dead_soldier";

		GameManager.soldier_killed++;		
		// Requires an enemy_attacking_1 on the same object. The gun gets a Rigidbody and a convex
		// MeshCollider so it drops to the ground; Unity only lets non-kinematic rigidbodies use
		// convex mesh colliders.
		var enemy_gun = this.GetComponent<enemy_attacking_1>().gun;
		enemy_gun.AddComponent<Rigidbody> ();
		enemy_gun.AddComponent<MeshCollider> ();
		enemy_gun.GetComponent<MeshCollider>().convex = true;
		GameObject.FindGameObjectWithTag ("ingamegui").GetComponent<InGameGUI> ().update_soldier_killed ();
		// Removing the Animator stops it from posing the bones once they become physics-driven.
		Destroy (animator);

		Invoke ("destroy_me", 5.0f);

	}

	public void destroy_me(){
		Destroy (this.gameObject);
	}

	public void die_with_barrel_explosion(){
		this.damage_is (1000);
	}

	public void die_with_air_strike(){
		// The explosion effect spawns on every call, even when the soldier was already dead.
		this.damage_is (1000);
		Instantiate (explosion_prefeb, this.transform.position, Quaternion.identity);
	}

	public void SetBoneKinematic(bool active)
	{
		foreach (Rigidbody rb in this.transform.GetComponentsInChildren<Rigidbody>())
		{
			rb.isKinematic = active;
		}
	}


	public void start_shooting(){		
		if (this.GetComponent<enemy_movement1> () != null) {
			this.GetComponent<enemy_movement1> ().start_firing();
			this.animator.SetBool ("scared_run", true);
		}

		if (this.GetComponent<enemy_movement2> () != null && this.GetComponent<enemy_movement2> ().isActiveAndEnabled) {
			this.GetComponent<enemy_movement2> ().start_action ();
		}

	}

	public void my_spawn_id(){
	}

	public void golden_shot_stop_navmesh_agent (){
	}


}
