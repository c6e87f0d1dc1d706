/*
 * Keeps bullet damage and sound settings behind a static Instance, and reports whether exactly one
 * object with the current enemy tag remains.
 */
using UnityEngine;

public class bullet_manager : Singleton<bullet_manager>
{

        [HideInInspector]
		public float bullet_damage_capacity = 100f;
		[HideInInspector]
		public bool is_sound_on = true;
  public 	static bullet_manager Instance {
            get{ return mInstance;}
	set{ mInstance = value ;}
      }

	private string enemy_tag = "enemy_soldier";
		
   
	void Start ()
	{
               
	}

 
		 
 /// <summary>
 /// Returns true only when exactly one object carries the enemy tag; no matches or several matches
 /// give false.
 /// </summary>
 public bool should_golden_bullet()
	{
        if(GameObject.FindGameObjectWithTag(enemy_tag) != null)
		{
			if(GameObject.FindGameObjectsWithTag(enemy_tag).Length == 1)
			{
                              return true;
			}
			else
				return false;
		}
		else
		return false;

	}
	public void set_enemy_tag(string tag_string)
	{
		// An empty tag is ignored, so the previous tag stays.
		if( tag_string == "")
			return;
		
		enemy_tag = tag_string;
	}

	public void set_bullet_damage_capacity(float new_capacity)
	{
		bullet_damage_capacity = new_capacity;
	}
}
