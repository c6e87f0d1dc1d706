/*
 * Slows the named clip on this object's Animation component to 0.3 speed at start.
 */
using UnityEngine;


public class animation_acc_time : MonoBehaviour
	{
        Animation anim_com = null;
        public string animation_name = null;
		// Use this for initialization
		void Start ()
	{
		  anim_com = GetComponent<Animation> ();
		  anim_com [animation_name].speed = 0.3f ;
	} 
	void Update ()
	{	
		  
	}
	
	}
