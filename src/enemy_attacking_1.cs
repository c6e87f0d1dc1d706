/*
 * Moves an enemy soldier to an assigned spot and then fires bursts at the player. SaveNextPosition
 * must store a target before Start, because Start hands it to next_pos_is. That method picks a
 * stance from the distance, places the gun on the matching anchor and sets can_run. Update walks
 * the soldier there, and on arrival triggers the shooting animation and the first burst;
 * afterwards each burst coroutine re-arms can_shoot when it ends and Update starts the next one.
 * Everything halts once the object is tagged dead_soldier or the game is over.
 */
using UnityEngine;
using System.Collections;

public class enemy_attacking_1: MonoBehaviour{

	public Transform stand;
	public Transform crouch;
	public Transform prone;
	public float speed=5;
	public GameObject gun;

	//animator controller
	public Animator anim_controller;

	//bullet var
	public GameObject bullet_prefab;
	public Transform bullet_fire_pos;
	public Transform muzzle;
	public float fire_rate_min = 0.2f;
	public float fire_rate_max = 0.5f;

	//cam
	Transform cam_transform;

	//attack
	Transform transform_to_move_at;


	public void SaveNextPosition (Transform pos){
		transform_to_move_at = pos;
	}

	public void StartMovingToTheDesiredPostition (){
		next_pos_is (transform_to_move_at);
	}


	Transform target_transform;
	Transform player_transform;

	bool can_run;
	bool can_shoot;

	interactive_sound_player sound_player;

	void Start () {
		player_transform = GameObject.FindGameObjectWithTag ("Player").transform;
		cam_transform = Camera.main.transform;
		sound_player = GameObject.FindGameObjectWithTag ("interactive_sound").GetComponent<interactive_sound_player> ();
		StartMovingToTheDesiredPostition ();

	}
	
	// Update is called once per frame
	void Update () {

        // The dead_soldier tag is set by the damage code on death, so a dead soldier stops moving,
        // turning and shooting.
        if (this.gameObject.tag == "dead_soldier")
        {
            return;
        }

        if (GameManager.game_over){
			return;
		}
		
		if (can_run) {
			transform.position = Vector3.MoveTowards (transform.position, target_transform.position, speed * Time.deltaTime);
			// The rotation is skipped when the offset is zero, which happens once the soldier sits
			// exactly on the target, because LookRotation needs a non-zero direction.
			if (target_transform.position - transform.position != Vector3.zero)
			{
				Quaternion rotation = Quaternion.LookRotation(target_transform.position - transform.position);
				transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * speed) ;
			}
			
			// Arrival means within 1 unit; running stops and the first burst starts straight away.
			if (Vector3.Distance (transform.position, target_transform.position) < 1) {
				can_run =false;
				anim_controller.SetTrigger("start_shoot");
				InitialShootAfterSomeTime ();
			}
		} else { //attack mode.
			Quaternion rotation = Quaternion.LookRotation(player_transform.position - transform.position);
			transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * speed) ;
		}

		if(can_shoot){
			can_shoot = false;
			StartCoroutine (shoot());
		}
	}


	IEnumerator shoot(){
		// A burst is three bullets 0.1 s apart, each aimed at a point up to 1 unit off the player
		// on every axis. If the soldier dies or the game ends mid-burst, the remaining shots are
		// skipped, but the pause and re-arm still happen.
		for (int i=0; i<3; i++) {
			if(this.gameObject.tag != "dead_soldier" && !GameManager.game_over){
				GameObject temp_bullet_obj = Instantiate (bullet_prefab, bullet_fire_pos.position, bullet_fire_pos.rotation);
				temp_bullet_obj.GetComponent<enemy_bullet_mover>().target = new Vector3(player_transform.position.x + Random.Range(-1f, 1f), player_transform.position.y + Random.Range(-1f, 1f), player_transform.position.z + Random.Range(-1f, 1f));
				sound_player.play_fire_sound();
				if (muzzle) {
					StartCoroutine (turnmuzzleoff ());
				}

				yield return new WaitForSeconds (0.1f);
			}
		}
		// The pause between bursts is random within fire_rate_min and fire_rate_max; setting
		// can_shoot lets Update start the next burst, so only one burst coroutine runs at a time.
		float fire_rate = Random.Range (fire_rate_min, fire_rate_max);
		yield return new WaitForSeconds (fire_rate);
		can_shoot = true;

	}

	IEnumerator turnmuzzleoff(){
		muzzle.gameObject.SetActive (true);
		yield return new WaitForSeconds(0.05f);
		muzzle.gameObject.SetActive (false);
	}

	void InitialShootAfterSomeTime(){
		if (this.gameObject.tag == "dead_soldier") {
			return;
		}
		// can_shoot stays false while this first burst runs, so Update does not start a second one
		// alongside it.
		can_shoot = false;
		StartCoroutine(shoot());
	}


	public void next_pos_is(Transform target_transform_is){
		this.target_transform = target_transform_is;
		float distance = Vector3.Distance (transform.position, target_transform.position);

		// Beyond 10 units the soldier runs at its set speed. Closer, speed becomes the distance
		// itself, so a target 6 units away gets speed 6 and is reached in about a second. At 1
		// unit or less, the arrival check in Update passes at once. speed also scales the turn
		// rate in Update.
		if (distance>10) {
			// The gun copies position, rotation and scale from the stance anchor so it matches the
			// chosen pose.
			gun.transform.position = stand.transform.position;
			gun.transform.rotation = stand.transform.rotation;
			gun.transform.localScale = stand.transform.localScale;

			anim_controller.SetBool("run", true);
            this.can_run = true;
		} else if (distance>1) {
			gun.transform.position = crouch.transform.position;
			gun.transform.rotation = crouch.transform.rotation;
			gun.transform.localScale = crouch.transform.localScale;
			anim_controller.SetBool("dive", true);
			speed = distance;
			this.can_run = true;
		} else {
			gun.transform.position = prone.transform.position;
			gun.transform.rotation = prone.transform.rotation;
			gun.transform.localScale = prone.transform.localScale;
			anim_controller.SetBool("prone", true);
			speed = distance;
			this.can_run = true;
		}

	}




}
