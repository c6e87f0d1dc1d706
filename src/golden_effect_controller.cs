/*
 * Runs a golden bullet's slow-motion kill shot. On spawn it stops enemies, halves time and hides
 * the zoom panel. Once start_moving is called, it plays the camera animation and lerps the bullet
 * from its spawn point to the point given to set_final_target. When the lerp ends with a target
 * object set, manipulate_final_effect deals the lethal damage, restores time and the zoom panel,
 * hands the camera back and destroys the bullet. The static is_golden_bullet flag stays true from
 * Awake until that point.
 */
using UnityEngine;

public class golden_effect_controller : MonoBehaviour
{

		float speed_of_bullet = 200f;
		float bullet_damage_value = 10f;

		float time_of_lerper = 0.25f;

		public static bool is_golden_bullet;
		public GameObject cam_object;
		Vector3 final_target;
		GameObject final_gb;

		bool start_movement;
		GameObject zoom_panel;

		//for animationa over cam
		Animation cam_anim;
		float speed_lerper = 0;
		Vector3 start_position;

		void Awake ()
		{
				stop_all_enemies();
				// The enemies are stopped first, then time runs at half speed until start_moving
				// begins the flight.
				Time.timeScale = 0.5f;

				is_golden_bullet = true;
				if (GameObject.FindGameObjectWithTag ("zoom_panel") != null) {
						zoom_panel = GameObject.FindGameObjectWithTag ("zoom_panel");
						zoom_panel.SetActive (false);
				}
		}

		// Use this for initialization
		void Start ()
		{
				speed_of_bullet = 10f;

				if (GameObject.FindGameObjectWithTag ("interactive_sound") != null) {
						GameObject.FindGameObjectWithTag ("interactive_sound").SendMessage ("play_golden_shot");
				}

				cam_anim = cam_object.GetComponent<Animation> ();

				// Flight time in scaled seconds: a 2.9 s clip gives 0.2 s, during which the camera
				// clip plays at 2.5 times speed.
				time_of_lerper = cam_anim ["cam_anim1"].length / 14.5f;
				cam_anim ["cam_anim1"].speed = 2.5f;
				start_position = transform.position;
		}
	
		void Update ()
		{

				// The bullet does not move until start_moving sets start_movement, and it does not
				// move while the game is paused at timeScale 0.
				if (Time.timeScale <= 0 || !start_movement) {
						return;
				}



				// Time.deltaTime is scaled, so easing timeScale toward 0.1 stretches the flight in
				// real time. speed_lerper still reaches 1 after time_of_lerper scaled seconds.
				speed_lerper += Time.deltaTime / time_of_lerper;
				Time.timeScale = Mathf.MoveTowards (Time.timeScale, 0.1f, 0.50f * Time.deltaTime);
				transform.position = Vector3.Lerp (start_position, final_target, speed_lerper);

				if (speed_lerper >= 1 && final_gb != null) {
			manipulate_final_effect ();
				}
		}

		public void set_final_target (Vector3 target_to_set)
		{
				final_target = target_to_set;
				transform.LookAt (final_target);
		}

		public void set_final_gb (GameObject gb_to_set)
		{
				if (gb_to_set != null) {
						final_gb = gb_to_set;
				}
		}

		public void manipulate_final_effect ()
		{
				if (final_gb.tag == "enemy_soldier") {
						bullet_damage_value = bullet_manager.Instance.bullet_damage_capacity;
						final_gb.SendMessage ("damage_is", 10000f);
				}
			Time.timeScale = 1f;
				gameObject.SendMessage ("play_hit_sound");
				// The camera is detached and handed back before Destroy, which takes effect at the
				// end of the frame.
				stop_cam_nullparent ();
				if (zoom_panel != null) {
						zoom_panel.SetActive (true);	
				}
				final_gb.transform.root.gameObject.SendMessage ("damage_is", 10000);
				is_golden_bullet = false;
				Destroy (gameObject);

		}

		public void start_moving ()
		{
				
				start_movement = true;
				// SendMessage reaches every component on this object, so fade_out below handles
				// this call and hides the muzzle flash.
				gameObject.SendMessage ("fade_out");
				Time.timeScale = 0.5f;
				start_cam_animation ();

		}


		public void start_cam_animation ()
		{
				cam_object.GetComponent<Animation> ().CrossFade ("cam_anim1", 0.01f);
		}

		public void stop_cam_nullparent ()
		{
				cam_object.transform.parent = null;
				cam_object.GetComponent<Animation> ().Stop ();
				cam_object.SendMessage ("start_backing", gameObject);
		}

	public AudioClip hit_sound;
	public GameObject flash;

	public void play_hit_sound ()
	{
		GetComponent<AudioSource> ().PlayOneShot (hit_sound);
	}

	/// <summary>
	/// The flash of the shot fades as the bullet leaves.
	/// </summary>
	public void fade_out ()
	{
		flash.SetActive (false);
	}

	public void stop_all_enemies()
	{
		GameObject[] enemy_soldier=GameObject.FindGameObjectsWithTag ("enemy_soldier");
		if(enemy_soldier.Length>0)
		{
			foreach(GameObject obj in enemy_soldier)
			{
				if(obj!=null)
				{
					// DontRequireReceiver lets soldiers without this handler be skipped without an
					// error.
					obj.SendMessage("golden_shot_stop_navmesh_agent",SendMessageOptions.DontRequireReceiver);
				}
			}
		}
	}




}
