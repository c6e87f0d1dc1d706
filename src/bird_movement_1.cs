/*
 * Flies a bird between random waypoints and, when told to, dives at the camera and plays a kill
 * sequence on the player. Each frame, Update runs one of two movement modes. In wandering, the
 * bird steers toward a waypoint picked by next_pt; in attack, it heads straight for the camera
 * position captured by start_shooting. start_killing_player then lerps the bird onto that same
 * position and messages the player when the lerp ends. The animations array is indexed by state (1
 * wandering, 2 attacking, 3 killing, 4 after the kill), and animation_number picks the clip Update
 * keeps restarting. Nothing runs while golden_effect_controller.is_golden_bullet is set.
 */
using UnityEngine;
using UnityEngine.Animations;

public class bird_movement_1 : MonoBehaviour
{
    /// <summary>
    /// Filled by get_trans_container from GetComponentsInChildren, which also returns the
    /// container's own Transform first; next_pt skips index 0 for that reason.
    /// </summary>
    Transform[] way_points;
    public string[] animations;
    int animation_number;
    public Animation anim;
    float speed = 4f;
    float chasing_speed = 4;
    GameObject player;
    Vector3 current_target;
    bool is_moving;
    bool attack_mode;
    int current_pt = -1;
    bool is_effect_called;
    int frame_counter;
    float damping = 0.9f;
    Vector3 final_target;

    bool kill_the_player;
    float killing_progress;
    float kill_duration = 0.5f;
    bool player_killed;
    Vector3 start_killing_pos;

    void Start () {
        // The kill lerp lasts the kill clip's length divided by 1.5, so a 1.5 s clip gives 1 s and
        // the bird reaches its target before the clip ends.
        kill_duration = anim[animations[3]].length / 1.5f;
        if (GameObject.FindGameObjectWithTag("Player") != null)
        {
            player = GameObject.FindGameObjectWithTag("Player");
        }
        if (GameObject.FindGameObjectWithTag("env") != null)
        {
            // speed_of_bird is a min/max pair, and each bird draws its wandering speed from inside
            // it once.
            Vector2 speed_range = GameObject.FindGameObjectWithTag("env").GetComponent<array_start_pos>().speed_of_bird;
            speed = Random.Range(speed_range.x, speed_range.y);
            chasing_speed = GameObject.FindGameObjectWithTag("env").GetComponent<array_start_pos>().speed_of_chasing;
        }
        else
        {
            Debug.Log("Bird_Movement_1 ::: Not able to get env");
        }
        get_trans_container();
        next_pt();
    }


    void Update()
    {
        if (golden_effect_controller.is_golden_bullet)
        {
            return;
        }



        if (is_moving)
        {
            // Turning is damped while Translate moves along the bird's own forward axis, so the
            // bird flies curved arcs into each waypoint rather than straight lines.
            Quaternion rotation = Quaternion.LookRotation(current_target - transform.position);
            transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * damping);


            transform.Translate(Vector3.forward * speed * Time.deltaTime);
            frame_counter++;
            // Distance is checked only every fifth frame, and a bird within 3.3 units counts as
            // arrived; between checks only an exact position match counts. While player_killed is
            // set, no new waypoint is chosen.
            if (frame_counter >= 5 && !player_killed)
            {
                frame_counter = 0;
                if (Vector3.Distance(transform.position, current_target) <= 3.3f)
                {
                    is_moving = false;
                    next_pt();
                }
            }
            else if ((transform.position == current_target) && !player_killed)
            {
                is_moving = false;
                next_pt();

            }
        }
        else if (attack_mode)
        {
            transform.LookAt(final_target);
            transform.position = Vector3.MoveTowards(transform.position, final_target, chasing_speed * Time.deltaTime);
            frame_counter++;
            if (frame_counter >= 5)
            {
                frame_counter = 0;
                float distance = Vector3.Distance(transform.position, final_target);
                // Within 2 units the enemy effect starts once per bird lifetime, because
                // is_effect_called is never cleared; within 0.5 units attack mode ends and the
                // effect message is sent again.
                if (distance < 2 && !is_effect_called)
                {
                    is_effect_called = true;
                    GameObject.FindGameObjectWithTag("enemy_effect_controller").SendMessage("start_the_effect", anim);
                }
                if (distance < 0.5f)
                {
                    attack_mode = false;
                    GameObject.FindGameObjectWithTag("enemy_effect_controller").SendMessage("start_the_effect", anim);
                }
            }
        }

        // Restarts the current clip whenever it stops, so state clips loop. When clip 4 finishes,
        // next_pt sets animation_number back to 1 before the crossfade, so the bird resumes
        // wandering with that clip.
        if (!anim.IsPlaying(animations[animation_number]))
        {
            if (animation_number == 4)
            {
                player_killed = false;
                next_pt();
            }
            anim.CrossFade(animations[animation_number], 0.01f);
        }

        if (kill_the_player)
        {
            // killing_progress goes from 0 to 1 over kill_duration seconds; at 1 the bird sits on
            // final_target, time scale returns to normal and the player is told to die.
            killing_progress += Time.deltaTime / kill_duration;
            transform.position = Vector3.Lerp(start_killing_pos, final_target, killing_progress);
            if (killing_progress >= 1)
            {
                player_killed = true;
                kill_the_player = false;
                animation_number = 4;
                anim.Stop();
                anim.CrossFade(animations[animation_number], 0.01f);
                Time.timeScale = 1;
                player.SendMessage("kill_the_player");
            }
        }
    }




    public void next_pt()
    {
        int next_pt;
        do
        {
            // Integer Random.Range excludes its upper bound, so indices run from 1 to Length-1;
            // the loop rejects the current point so the bird never retargets the waypoint it just
            // reached.
            next_pt = Random.Range(1, way_points.Length);
            if (next_pt >= way_points.Length)
            {
                next_pt = 0;
            }
        } while (next_pt == current_pt);
        current_pt = next_pt;
        current_target = way_points[current_pt].position;
        is_moving = true;
        animation_number = 1;
    }

    public void start_shooting()
    {
        if (attack_mode)
        {
            return;
        }
        attack_mode = true;
        is_moving = false;
        animation_number = 2;
        // The camera position is sampled once here, and both the attack path and the kill lerp aim
        // at this fixed point even if the camera moves later.
        final_target = Camera.main.transform.position;

    }
    public void start_killing_player()
    {
        kill_the_player = true;
        start_killing_pos = transform.position;
        // Stopping the animation makes Update's IsPlaying check fail next frame, which starts clip
        // 3. final_target must already have been set by start_shooting.
        anim.Stop();
        animation_number = 3;
    }






    public void get_trans_container()
    {
        if (GameObject.FindGameObjectWithTag("bird_moving_container") != null)
        {
            way_points = GameObject.FindGameObjectWithTag("bird_moving_container").GetComponentsInChildren<Transform>();

        }
        else
        {
            Debug.Log("Birds Flying Container Could not found");
        }
    }
}
