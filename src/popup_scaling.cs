/*
 * Grows an object from initial_scale_factor toward final_scale_factor along an animation curve,
 * driven by incrementStep running from 0 to 1. Start prepares the first showing, and OnEnable does
 * the same on every later enable; first_time makes OnEnable skip the call that comes before Start.
 * In normal mode the step advances by speed per second. In sound mode the step is paced by the
 * length of hit_sound, and sound_end_effect is spawned once the step passes 0.3.
 */
using UnityEngine;

public class popup_scaling : MonoBehaviour {

    /// <summary>
    /// Maps incrementStep to the Lerp factor used each frame.
    /// </summary>
    public AnimationCurve curve;
    [Range(0.0f,1f)]
    public float speed = 1f;
    public bool QuickSlideOnEnable = true;
    public Vector3 quickSlideDistance = new Vector3(-200, 0, 0);
    private Vector3 targetToReach;

    private Vector3 currentPosition;
    /// <summary>
    /// Progress of the scale animation; reaching 1 ends growth for this enable.
    /// </summary>
    [HideInInspector]
    public float incrementStep;
    private Transform thisTransform;

    /// <summary>
    /// Objects kept hidden while the popup grows and switched on when incrementStep reaches 1.
    /// </summary>
    public GameObject[] next_obj;

    private bool once;
    /// <summary>
    /// Set when sound_end_effect has been spawned for this showing; kept apart from once so the
    /// next_obj activation still runs.
    /// </summary>
    private bool effect_spawned;

    private Vector3 start_scale;
    private Vector3 final_scale;

    private bool first_time = true;

    public float initial_scale_factor;
    public float final_scale_factor;

    public bool is_sound_depended;
    public AudioClip hit_sound;
    private AudioSource sound_player;
    private float sound_time;
    public float instantiate_z_pos = -22f;
    public GameObject sound_end_effect;

    void OnEnable ()
    {
        if(first_time)
            return;

        once = false;
        effect_spawned = false;
        if(next_obj.Length > 0)
        {
            foreach(GameObject obj in next_obj)
            {
                obj.SetActive(false);
            }
        }
        thisTransform = GetComponent<Transform>();
        targetToReach = thisTransform.position;
        
        if(QuickSlideOnEnable)
        {
           // Snaps back to the starting scale and restarts progress so each re-enable replays the
           // animation.
           transform.localScale = new Vector3(initial_scale_factor,initial_scale_factor,initial_scale_factor);
           incrementStep = 0;

           // Stored so Update can finish the growth in the clip's length, muted or not; a 2 s
           // clip gives about 2 s of growth.
           if(is_sound_depended)
           {
                sound_time = hit_sound.length;
           }
           if(is_sound_depended && !GameManager1.isSoundMute)
           {
                sound_player = GetComponent<AudioSource>();
                sound_player.PlayOneShot(hit_sound,1f);
                once = false;
           }
        }
    }
    void Start ()
    {
        first_time = false;
        once = false;
        if(next_obj.Length > 0)
        {
            foreach(GameObject obj in next_obj)
            {
                obj.SetActive(false);
            }
        }
        if(QuickSlideOnEnable)
        {
           transform.localScale = new Vector3(initial_scale_factor,initial_scale_factor,initial_scale_factor);
           incrementStep = 0;

           if(is_sound_depended)
           {
                sound_time = hit_sound.length;
           }
           if(is_sound_depended && !GameManager1.isSoundMute)
           {
                sound_player = GetComponent<AudioSource>();
                sound_player.PlayOneShot(hit_sound,1f);
           }
        }
    }
    void Update ()
    {

        if(incrementStep >= 1)
        {
            if(!once)
            {
                // Setting once stops the activation loop from repeating on later frames until
                // OnEnable clears it.
                once = true;
                if(next_obj.Length > 0)
                {
                     foreach(GameObject obj in next_obj)
                     {
                         obj.SetActive(true);
                     }
                }
            }
           return; 
        }
        // With timeScale near zero, deltaTime is near zero too, so this fixed 0.03 per frame keeps
        // the popup growing on a paused screen. That is about 34 frames to reach 1.
        if(Time.timeScale <= 0.1f)
        {
            incrementStep += 0.03f;
            transform.localScale = Vector3.Lerp(transform.localScale,new Vector3(final_scale_factor,final_scale_factor,final_scale_factor), curve.Evaluate(incrementStep));
        }
        if(!is_sound_depended)
        {
            // Lerps from the current scale rather than from the start, so each frame closes a
            // curve-weighted part of the remaining gap. With speed 1 the step reaches 1 in about
            // one second.
            transform.localScale = Vector3.Lerp(transform.localScale,new Vector3(final_scale_factor,final_scale_factor,final_scale_factor), curve.Evaluate(incrementStep));
            incrementStep += speed * Time.deltaTime;
        }
        else
        {
            transform.localScale = Vector3.Lerp(transform.localScale,new Vector3(final_scale_factor,final_scale_factor,final_scale_factor), curve.Evaluate(incrementStep));
            // Dividing by the clip length makes the step hit 1 when the sound ends. With a 2 s
            // clip the 0.3 mark comes at 0.6 s.
            incrementStep += Time.deltaTime/sound_time;
            if(incrementStep >= 0.3f && !effect_spawned)
            {
                effect_spawned = true;
               Instantiate(sound_end_effect,
                        
                                        new Vector3  (transform.position.x,transform.position.y,instantiate_z_pos),
                        Quaternion.identity);
            }
        }
    }
}
