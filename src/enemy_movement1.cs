/*
 * Drives one enemy soldier through patrol, alert and cover-firing phases using its NavMeshAgent
 * and Animator. While patrolling, a position_distributor is asked for points, and
 * set_next_firing_pos accepts a point and its index. On arrival the soldier plays one of two look
 * animations in turn, then asks for the next point when that animation ends. start_firing switches
 * it for good into firing mode, after which set_next_firing_pos_for_firing accepts cover points
 * from dest_positions. At a blocker it crouches and fires in repeated cycles, at a pillar it runs
 * to a second spot and fires there, and death stops the agent and freezes all of this.
 */
using UnityEngine;
using UnityEngine.AI;

public class enemy_movement1 : MonoBehaviour
{
    public Animator anim;

    private Transform player_look_pos;

    private position_distributor pos_dest;
    private dest_positions dest_positions_script;
    private enemy_damage en_dam;
    private Vector3 target_point_wand;
    private Vector3 target_point_firing;
    private NavMeshAgent navmesh;
    private bool stop_next_pos;
    private int counter;
    /// <summary>
    /// -1 goes out with the first requests, before any point index has been received back.
    /// </summary>
    private int recieve_pos_wand = -1;
    private int recieve_pos_firing = -1;
    private int counter_firing_mode;
    private int counter_pillar;
    private bool seeing_around;   // when reached his point 
    private bool is_soldier_dead;
    private bool crouching;
    /// <summary>
    /// Counts completed firing cycles at a blocker; at 15 the soldier leaves for new cover.
    /// </summary>
    private int fifteen_times;
    private bool firing_mode_activated;
    /// <summary>
    /// Either 0 or 1: picks which look animation plays at the next patrol point and flips after
    /// each one, so the two alternate.
    /// </summary>
    private int altering_look_here_there;
    /// <summary>
    /// True until the first start_firing call, so the first cover request is made only once even if
    /// start_firing is called again.
    /// </summary>
    private bool is_firing_mode_already_on = true;
    private bool firsttime_look_towards_player_bool = true;

    private Transform target_transform;
    private Transform target_transform_for_firing;
    private bool pillar_bool;
    private target_properties target_pro_script;
    private int fifteen_times_pillar;
    /// <summary>
    /// Set once the run to a pillar's second spot is set up; cleared when the soldier leaves the
    /// pillar, so the next pillar gets its own run.
    /// </summary>
    private bool one_time;
    private bool pillar_check;
    private Transform rec_pos_pillar;

    void Start()
    {
        anim = GetComponentInChildren<Animator>();   // soldiers have animations
        navmesh = GetComponent<NavMeshAgent>();
        en_dam = gameObject.GetComponent<enemy_damage>();
        pos_dest = GameObject.FindGameObjectWithTag("dest_wand").GetComponent<position_distributor>();
        player_look_pos = GameObject.FindGameObjectWithTag("Player").GetComponent<Transform>();
        get_destination_position_script();
        // Requests the first patrol point, passing this component and the last index, which is -1
        // at start.
        pos_dest.get_random_position( this,recieve_pos_wand);
    }

    void Update()
    {
        // Runs on the first frame death is seen; later frames take the early return below.
        // stop_nav_mesh disables this script only if the agent still had a path.
        if (en_dam.is_dead && !is_soldier_dead)
        {
            is_soldier_dead = true;
            stop_nav_mesh();
            return;
        }

        if (is_soldier_dead)
        {
            return;
        }

        // The arrival check runs every fifth frame: counter goes 4 to 5, the check runs and the
        // counter restarts at 0.
        counter++;
        if (counter >= 5)
        {
          counter = 0;
            // Arrival means within 1 unit of the patrol point; seeing_around and firing mode block
            // repeats while already looking or once alerted.
            if (Vector3.Distance(transform.position, target_point_wand) <= 1.0f && !seeing_around && !firing_mode_activated)
            {
                  navmesh.ResetPath();
                   navmesh.Stop();
                if(altering_look_here_there == 0)
                {
                    anim.SetBool("look_here_there", true);
                }
                else if (altering_look_here_there == 1)
                {
                    anim.SetBool("idle_look", true); 
                }

                // seeing_around is set only once the Animator has entered the tagged look state,
                // so the end check below cannot trigger before the animation has started.
                if (altering_look_here_there == 0)
                {
                    if (anim.GetCurrentAnimatorStateInfo(0).IsTag("look_here_there_tag"))
                    {
                        seeing_around = true;
                    }
                }
                else if (altering_look_here_there == 1)
                {
                    if (anim.GetCurrentAnimatorStateInfo(0).IsTag("idle_look_tag"))
                    {
                        seeing_around = true;
                    }
                }
            }
        }

        //=============
        if (altering_look_here_there == 0)
        {
            // When the tagged look state ends, the bool is cleared, the other look animation is
            // selected and the next patrol point is requested.
            if (seeing_around)
            {
                if (!anim.GetCurrentAnimatorStateInfo(0).IsTag("look_here_there_tag"))
                {
                    seeing_around = false;
                    anim.SetBool("look_here_there", false);
                    altering_look_here_there++;
                    pos_dest.get_random_position(this,recieve_pos_wand);
                }
            }
        }
        else if(altering_look_here_there == 1)
        {
        if (seeing_around)
        {
            if (!anim.GetCurrentAnimatorStateInfo(0).IsTag("idle_look_tag"))
            {
                seeing_around = false;
                anim.SetBool("idle_look", false);
                altering_look_here_there = 0;
                pos_dest.get_random_position(this,recieve_pos_wand);
            }
        }
    }
//======================
// mode 1 check here
        counter_firing_mode++;
        // Same every-fifth-frame throttle for reaching a cover point within 1 unit; crouching
        // blocks the check while a firing cycle is underway.
        if (counter_firing_mode >= 5)
        {
            counter_firing_mode = 0;

            if (Vector3.Distance(transform.position, target_point_firing) <= 1.0f && !crouching && target_transform_for_firing != null)
            {
                navmesh.ResetPath();
                navmesh.Stop();
                anim.SetBool("after_fire_simple_run", false);
                anim.SetBool("scared_run", false);
                // Blocker cover: crouch and fire in place.
                if (target_transform_for_firing.gameObject.GetComponent<target_properties>().is_blocker)
                {
                    anim.SetBool("crouch", true);
                    anim.SetBool("one_frame", true);   // only one frame needed so that the look towards works
                    anim.SetBool("after_fire_simple_run", false);
                }

                // if pillar

                if (target_transform_for_firing.gameObject.GetComponent<target_properties>().is_pillar)
                {
                    // Pillar cover: stand idle first; pillar_bool is set only once the
                    // idle_for_pillar state is playing, which triggers the run below.
                    target_pro_script = target_transform_for_firing.gameObject.GetComponent<target_properties>();

                    anim.SetBool("crouch", false);     // get call from here
                    anim.SetBool("idle_pillar", true);
                    navmesh.ResetPath();
                    navmesh.Stop();
                    if (anim.GetCurrentAnimatorStateInfo(0).IsTag("idle_for_pillar"))
                    { pillar_bool = true;
                    }
                }
//=================================

                if (anim.GetCurrentAnimatorStateInfo(0).IsTag("firing_stand_tag"))
                {
                    crouching = true;
                }
            }
        }


        if (pillar_bool && !one_time)
        {
            // Takes the pillar's second spot from its target_properties and runs there.
            rec_pos_pillar = target_pro_script.get_pillar_new_destination();
            navmesh.ResetPath();
            navmesh.SetDestination(rec_pos_pillar.position);
            navmesh.Resume();
            anim.SetBool("idle_pillar", false);
            anim.SetBool("after_pillar_run", true);
            one_time = true;

        }


        // check here
        counter_pillar++;
        // Every fifth frame at a pillar: within 2 units of the second spot, the soldier faces the
        // player, stops and starts pillar firing.
        if (counter_pillar >= 5 && pillar_bool)
        {
            counter_pillar = 0;
            if (Vector3.Distance(transform.position, rec_pos_pillar.position) < 2.0f && pillar_bool)
            {
                gameObject.transform.LookAt(player_look_pos);
                navmesh.ResetPath();
                navmesh.Stop();
                anim.SetBool("after_pillar_run", false);
                anim.SetBool("start_fire_for_pillar", true);
                anim.SetBool("one_frame", true);
            }


            if (anim.GetCurrentAnimatorStateInfo(0).IsTag("firing_stand_tag"))
            {
                pillar_check = true;
            }
        }

        // Once the firing stand has played, this counts every frame spent outside it, so new cover
        // is requested 15 such frames later.
        if (pillar_bool && pillar_check)
        {
            if (!anim.GetCurrentAnimatorStateInfo(0).IsTag("firing_stand_tag"))
            {
                // The first turn toward the player happens once per alert; start_firing re-arms
                // the flag.
                if (firsttime_look_towards_player_bool)
                {
                    gameObject.transform.LookAt(player_look_pos);
                    firsttime_look_towards_player_bool = false;
                }
                fifteen_times_pillar++;
                anim.SetBool("crouch", false);
            }
        }


        if (fifteen_times_pillar == 15)
        {
            anim.SetBool("one_frame", false);
            fifteen_times_pillar = 0;
            anim.SetBool("start_fire_for_pillar", false);
            anim.SetBool("after_fire_simple_run", true);    // get out of pillar

            // Runs off at speed 4 and clears pillar_bool so the counting above stops, then asks
            // dest_positions for the next cover point.
            navmesh.speed = 4;
            pillar_bool = false;
            one_time = false;
            pillar_check = false;
            dest_positions_script.get_random_position_for_firing(this, recieve_pos_firing);

        }


//===========================

        if (crouching)
        {
            // Counts one cycle when the stand state ends and clears crouching, so the arrival
            // check can crouch again for the next cycle.
            if (!anim.GetCurrentAnimatorStateInfo(0).IsTag("firing_stand_tag"))
            {
                if (firsttime_look_towards_player_bool)
                {
                    gameObject.transform.LookAt(player_look_pos);
                    firsttime_look_towards_player_bool = false;
                }
                fifteen_times++;
                crouching = false;
                anim.SetBool("crouch", false);
            }
        }


        // Fifteen blocker cycles done: reset the count, run out at speed 4 and request new cover.
        if (fifteen_times == 15)
        {
            anim.SetBool("one_frame", false);
            fifteen_times = 0;
            anim.SetBool("start_fire_for_pillar", false);
            anim.SetBool("after_fire_simple_run", true);

            navmesh.speed = 4;
            crouching = false;     // for pillar
            anim.SetBool("after_fire_simple_run", true);
            dest_positions_script.get_random_position_for_firing(this, recieve_pos_firing);
        }  
    }

//=======================

    void move_next_target()
    {
        // start_firing sets stop_next_pos, so a late patrol point cannot restart patrolling after
        // the alert.
        if (!stop_next_pos)
        {
            navmesh.SetDestination(target_transform.position);
            navmesh.Resume();
            // Kept for the arrival distance check in Update.
            target_point_wand = target_transform.position;
        }
    }


    void move_firing_positions()
    {
        // scared_run plays only once alerted; clearing crouching lets the next arrival start a
        // fresh cover cycle.
        if (firing_mode_activated)
        {
            anim.SetBool("scared_run", true);
        }
        anim.SetBool("crouch", false);
        navmesh.SetDestination(target_transform_for_firing.position);   
        crouching = false;  	
        navmesh.Resume();
        target_point_firing = target_transform_for_firing.position;
    }

    public void stop_nav_mesh()
    {
        // Acts only if the agent exists and has a path; for a dead soldier it then removes the
        // agent and disables this script so Update stops.
        if (navmesh != null)
        {
            if (navmesh.hasPath)
            {
                navmesh.Stop();
                navmesh.ResetPath();

                if (en_dam.is_dead)
                {
                    navmesh.enabled = false;
                    Destroy(navmesh);
                    enabled = false;
                }
            }
        }
    }
    /// <summary>
    /// Called on alert; it may be called repeatedly, but only the first call requests a cover
    /// point. Each call resets the look animations and blocks further patrol moves.
    /// </summary>
    public void start_firing()
    {
        anim.SetBool("after_fire_simple_run", false);
        anim.SetBool("look_here_there", false);
        anim.SetBool("idle_look", false);
        anim.SetBool("scared_run", true);

        firsttime_look_towards_player_bool = true;
        firing_mode_activated = true;

        stop_next_pos = true;
        if (!anim.GetCurrentAnimatorStateInfo(0).IsTag("hit_tag"))
        {
            anim.SetBool("scared_run", true);
        }
        if (is_firing_mode_already_on)
        {
            get_destination_position_script();
            is_firing_mode_already_on = false;
            firsttime_look_towards_player_bool = true;
            dest_positions_script.get_random_position_for_firing(this, recieve_pos_firing);
        }
    }

    public void set_next_firing_pos(Transform next_position, int next_point_index)
    {
        // Patrol points are ignored after the alert so they cannot override cover movement.
        if (!firing_mode_activated)
        {
            target_transform = next_position;
            recieve_pos_wand = next_point_index;
            move_next_target();
        }
    }


    public void set_next_firing_pos_for_firing(Transform next_position, int next_point_index)
    {
        target_transform_for_firing = next_position;
        recieve_pos_firing = next_point_index;
        // Movement starts 0.1 s later; Invoke finds move_firing_positions by its name, so renaming
        // that method breaks the call.
        Invoke("move_firing_positions", 0.1f);
    }


    public void get_destination_position_script()
    {
        // Looks up the tagged dest_positions once and caches it; Start and start_firing both call
        // this.
        if (dest_positions_script == null)
        {
            dest_positions_script = GameObject.FindGameObjectWithTag("dest_pos").GetComponent<dest_positions>();
        }
    }

    public void golden_shot_stop_navmesh_agent()
    {
        // Halts the agent without disabling it or changing animations.
        navmesh.ResetPath();
        navmesh.Stop();
    }

}
