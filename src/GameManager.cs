/*
 * Tracks mission progress in static counters and decides, once, whether the mission ended in
 * success or failure. Success is polled in Update and failure comes from player_dead; both go
 * through call_game_end, which plays a sound and 0.4 s later reports the result to this object's
 * components.
 */
using UnityEngine;

public class GameManager : MonoBehaviour
{
    public static int level_no;
    public static int humvee_destroyed;
    public static int heli_destroyed;
    public static int soldier_killed;
    public static int headshots;
    public static bool waves_completed;
    public static bool game_over;
    public static int weapon_upgrade_no;
    int counter;
    [HideInInspector]
    public bool is_game_status;
    private bool is_game_end;
    private int max_humvee;
    private int max_heli;
    private bool game_end_called;

    void Awake()
    {
        // This level's targets come from enemy_spawner's per-level arrays, indexed by the static
        // level number.
        enemy_spawner es = GameObject.FindGameObjectWithTag("enemy_spawner").GetComponent<enemy_spawner>();
        max_humvee = es.number_of_humvees[level_no];
        max_heli = es.number_of_helis[level_no];
    }

    void Start()
    {
        // Statics outlive scene reloads, so the counters are cleared here each time the scene
        // starts.
        humvee_destroyed = 0;
        heli_destroyed = 0;
        soldier_killed = 0;
        headshots = 0;
        waves_completed = false;
        game_over = false;
        is_game_end = false;
    }

    void Update()
    {
        if (is_game_end)
        {
            return;
        }
        if (waves_completed)
        {
            if (!is_game_end)
            {
                counter++;
                // Win check every sixth frame: after the waves are done, no enemy soldiers may
                // remain, and at least the level's count of humvees and helis must be destroyed.
                if (counter >= 6)
                {
                    counter = 0;
                    if (GameObject.FindGameObjectsWithTag("enemy_soldier").Length == 0)
                    {
                        if (humvee_destroyed >= max_humvee && heli_destroyed >= max_heli)   // there can be more humvees also 
                        {
                            is_game_end = true;
                            is_game_status = true;
                            call_game_end();
                        }
                    }
                }
            }
        }

    }

    public void call_game_end()
    {
        // game_end_called makes this run once, so a later player_dead cannot turn a win into a
        // loss.
        if (!game_end_called)
        {
            game_over = true;
            game_end_called = true;
            Invoke("send_msg_for_game_end", 0.4f);

            if (is_game_status)
            {
                if (GameObject.FindGameObjectWithTag("interactive_sound") != null)
                {
                    GameObject.FindGameObjectWithTag("interactive_sound").SendMessage("play_mission_accomplished");
                }
            }

            else
            {
                if (GameObject.FindGameObjectWithTag("interactive_sound") != null)
                {
                    GameObject.FindGameObjectWithTag("interactive_sound").SendMessage("play_generic_mission_fail");
                }
            }
        }
    }

    public void send_msg_for_game_end()
    {
        // SendMessage reaches every component on this GameObject that has a game_is_ended method,
        // passing true for success.
        gameObject.SendMessage("game_is_ended", is_game_status);
    }

    public void player_dead()
    {
        game_over = true;
        // Status is set false before call_game_end so the fail sound is chosen; a mission already
        // ended keeps its result.
        if (!game_end_called)
        {
            is_game_status = false;
        }
        call_game_end();
    }

    public bool is_game_ended()
    {
        return game_end_called;
    }
}
