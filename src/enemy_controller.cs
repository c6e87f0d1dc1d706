/*
 * Runs one enemy soldier's life: facing and shooting at the player, taking damage from several
 * sources, and dying. Ground soldiers stand until start_shooting switches them to the shooting
 * clip. Paratroopers start 50 units up, descend to their spawn point and begin shooting half a
 * second after landing. Update loops the current clip and fires one bullet each time the shooting
 * clip restarts. Every damage path lowers health_value and updates the health display. On reaching
 * zero it picks a death clip and calls died_actions, which marks the soldier dead, retags it,
 * counts the kill and destroys it after four seconds.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class enemy_controller : MonoBehaviour {

	GameObject player;
	Vector3 player_pos;
	public Transform cam_transform;
	dest_positions dest_script;
	UnityEngine.AI.NavMeshAgent agent;
	public string[] animations;
	public Animation anim;
	public GameObject bullet_prefab;
	public Transform bullet_fire_pos;
	public GameObject blood_prefab;
	public Transform blood_ins_pos;
	public GameObject air_strike_explosion;
	bool is_running;
	string current_animation;
	bool is_dead;

	/// <summary>
	/// -1 means no spawn id was given; Start then replaces it with a random index into dest_pos.
	/// </summary>
	[HideInInspector]public int my_pos_id= -1;
	Vector3 target_point;
	int counter;
	bool is_soldier_dead;
	int health_value = 100;

	public GameObject arrow_ptr;
	public GameObject health_dis_contrl;


	public void my_spawn_id(int id)
    {
		this.my_pos_id = id;
    }

	[Header("For Paratrooper Only")]
	[Header("*************")]
	public bool is_paratrooper;
    public GameObject parachute_obj;
	Rigidbody gameobject_rigid;

	int bullet_count;

	InGameGUI gui_script;

	void Awake(){
		if (is_paratrooper) {
			// The landing point is 0.3 units below the placed position, and the body is lifted 50
			// units so it drops in from above.
			target_point = new Vector3 (this.transform.position.x, this.transform.position.y - 0.3f, this.transform.position.z);
			this.transform.position = new Vector3(this.transform.position.x, this.transform.position.y + 50f, this.transform.position.z);
		}
		
	}

	void Start () {
		player = GameObject.FindGameObjectWithTag ("Player");
		player_pos = player.transform.position;

		cam_transform = Camera.main.transform;
		dest_script = GameObject.FindGameObjectWithTag ("dest_pos").GetComponent<dest_positions> ();

		if (my_pos_id == -1 || my_pos_id > dest_script.dest_pos.Length) {            
            my_pos_id = UnityEngine.Random.Range(0, dest_script.dest_pos.Length);
        }

		is_running = true;
		if (!is_paratrooper) {
			target_point = Vector3.zero;
		}
		// Clip 7 is the starting clip; clip 5 is shooting, and clips 4 and 6 are deaths.
		anim.CrossFade (animations [7], 0.01f);
		current_animation = animations [7];
		gui_script = GameObject.FindGameObjectWithTag ("ingamegui").GetComponent<InGameGUI>();

       if (GameManager.level_no <= 9 && arrow_ptr != null)
        {
            arrow_ptr.SetActive(true);
        }

		this.transform.rotation = Quaternion.Euler (new Vector3 (0, UnityEngine.Random.Range (0, 360), 0));
		gameobject_rigid = GetComponent<Rigidbody> ();
	}

	void Update () {
        // Also freezes the soldier whenever the GUI is not in Playing mode. A dead paratrooper
        // hides its parachute and switches to physics so it falls, and the useGravity check makes
        // that switch happen once.
        if(is_dead || gui_script.Mode != InGameGUI.GameMode.Playing)
        {
			if (is_paratrooper && is_dead) {
				if (parachute_obj != null && parachute_obj.activeSelf) {
					parachute_obj.SetActive (false);
				}

                if (!gameobject_rigid.useGravity)
                {
                    gameobject_rigid.isKinematic = false;
                    gameobject_rigid.useGravity = true;
                }
			}
            return;
        }

		if (is_running) {
			counter++;
			// Movement runs only every fifth frame, so the 45 units per second descent averages
			// about 9 units per second and the 50.3 unit drop takes roughly 5.6 s. For ground
			// soldiers this block only counts frames.
			if (counter >= 5) {
				counter = 0;
				if (is_paratrooper) {
					this.transform.position = Vector3.MoveTowards (this.transform.position, target_point, 45 * Time.deltaTime);
					float dist = Vector3.Distance (target_point, this.transform.position);
					// player_pos is the player position captured in Start and is not tracked
					// afterwards.
					this.transform.LookAt (player_pos);
					// Landing within 0.2 units starts the delayed switch to shooting and hides the
					// parachute.
					if (dist <= 0.2f) {
						StartCoroutine ("start_shooting_paraTrooper");
                        if (parachute_obj != null)
                        {
                            parachute_obj.SetActive(false);

                        }
					}
				}
			}
		} else {
			this.transform.LookAt (player_pos);
		}

		// Each time the current clip ends it is restarted; when that clip is the shooting one, one
		// bullet is spawned per loop unless a golden bullet effect is running.
		if (!anim.IsPlaying (current_animation)) {
			anim.CrossFade (current_animation, 0.01f);
			if (current_animation == animations [5]) {	//if shooting				
				if (!golden_effect_controller.is_golden_bullet) {
					enemy_bullet_mover new_bullet = Instantiate (bullet_prefab, bullet_fire_pos.position, Quaternion.identity).GetComponent<enemy_bullet_mover> ();
					// Bullets aim near the camera: the integer Range gives an x offset from -2 to
					// 1, y lands from 1.5 below to 0.5 above, and z is exact. Every fifth bullet
					// (5th, 10th, ...) goes straight at player_pos instead.
					new_bullet.target = new Vector3 (cam_transform.position.x + UnityEngine.Random.Range (-2, 2), cam_transform.position.y + UnityEngine.Random.Range (-1.5f, 0.5f), cam_transform.position.z);
					this.bullet_count++;
					if ((this.bullet_count % 5) == 0) {
						new_bullet.target = player_pos;
					}
				}

			}
			
		}
	}

	IEnumerator start_shooting_paraTrooper(){
		yield return new WaitForSeconds (0.5f);
		is_running = false;
		current_animation = animations [5];
	}

    public void start_shooting()
    {
        // Paratroopers ignore this and begin shooting only after landing.
        if (is_paratrooper)
        {
            return;
        }
        is_running = false;
        current_animation = animations[5];
    }

    void OnTriggerEnter(Collider other){
		if (other.CompareTag ("Bullet")) {
			Damage damage_script = other.gameObject.GetComponent<Damage> ();
			if (damage_script != null) {
				// The Damage value is subtracted. Above 80 it counts as explosive, and every other
				// object still tagged enemy_soldier receives explode with this position, which
				// hurts only those within 15 units.
				health_value = health_value-damage_script.Damage;
				health_dis_contrl.SendMessage("change_health", health_value);
				if(damage_script.Damage > 80){ //if the bullet is of explosive type, then we need to call explode on other enemics which are within 15 units.
					GameObject[] all_enemies = GameObject.FindGameObjectsWithTag("enemy_soldier");
					if(all_enemies.Length != 0){
						foreach(GameObject enemy in all_enemies){
							if (enemy != null && enemy != this.gameObject){
							enemy.SendMessage("explode", this.transform.position);
							}
						}
					}
				}
			} else {
				// Bullets without a Damage component take off a fixed 50, so two such hits kill
				// from full health.
				health_value = health_value-50;
				health_dis_contrl.SendMessage("change_health", health_value);
				//this is for focus shot.
			}
			Instantiate (blood_prefab, blood_ins_pos.position, Quaternion.identity);

			// Hits after death still lower health and spawn blood, but is_soldier_dead lets this
			// death branch run only once.
			if (health_value <= 0 && !is_soldier_dead) {
				is_dead = true;
				anim.Stop();
				anim.CrossFade (animations [4], 0.1f);
				current_animation = animations [4];
				died_actions ();

	
				other.gameObject.SendMessage("Active");
			}
		}
	}

	public void damage(){
		if (!is_soldier_dead) {
			// 200 is twice the starting health, so one call kills a soldier at 100 or below.
			health_value = health_value-200;
			health_dis_contrl.SendMessage("change_health", health_value);			
			Instantiate (blood_prefab, blood_ins_pos.position, Quaternion.identity);
			if (health_value <= 0) {

				is_dead = true;
				anim.CrossFade (animations [4], 0.01f);
				current_animation = animations [4];
				died_actions ();

			}
		}

	}

	public void damage_is(float damage_done){
		if (!is_soldier_dead) {
			health_value = health_value-(int)damage_done;
			health_dis_contrl.SendMessage("change_health", health_value);
			Instantiate (blood_prefab, blood_ins_pos.position, Quaternion.identity);
			if (health_value <= 0) {
				
				is_dead = true;
				anim.CrossFade (animations [4], 0.01f);
				current_animation = animations [4];
				died_actions ();

			}
		}

	}


    public void explode(Vector3 point){
		if (!is_soldier_dead) {
            if(Vector3.Distance(this.transform.position, point) <= 15f)
            {
				
				// Soldiers within 15 units of the blast become physics bodies and lose 100, a full
				// health bar; their death plays clip 6 at 0.8 speed.
				GetComponent<Rigidbody> ().isKinematic = false;
				GetComponent<Rigidbody> ().useGravity = true;
				health_value = health_value -100;
				health_dis_contrl.SendMessage("change_health", health_value);
				Instantiate (blood_prefab, blood_ins_pos.position, Quaternion.identity);
				if (health_value <= 0) {
					is_dead = true;
					anim.GetComponent<Animation>()[animations [6]].speed = 0.8f;
					anim.CrossFade (animations [6], 0.01f);
					current_animation = animations [6];

					died_actions ();
				}
			}
		}

	}

	public void die_with_air_strike(){
		if (!is_soldier_dead) {
			// 1000 guarantees the kill, and the air strike explosion effect spawns where the
			// soldier stood.
			health_value = health_value-1000;
			health_dis_contrl.SendMessage("change_health", health_value);
			Instantiate (blood_prefab, blood_ins_pos.position, Quaternion.identity);
			if (health_value <= 0) {

				is_dead = true;
				anim.CrossFade (animations [4], 0.01f);
				current_animation = animations [4];

				if (air_strike_explosion != null) {
					Instantiate (air_strike_explosion, this.transform.position, Quaternion.identity);
				}

				died_actions ();

			}
		}
	}




	public void died_actions(){
		// is_soldier_dead blocks the later damage calls, and the new tag drops the soldier from
		// enemy_soldier searches such as the explode broadcast.
		is_soldier_dead = true;
		this.gameObject.tag = "dead_soldier";
		GameManager.soldier_killed++;
		GameObject.FindGameObjectWithTag ("ingamegui").GetComponent<InGameGUI> ().update_soldier_killed ();
		Destroy (this.gameObject, 4.0f);
	}

}
