/*
 * Each time the panel is enabled, reads the saved "levels_unlocked" and shows each level button of
 * the selected mission as unlocked or locked.
 */
using UnityEngine;

public class level_selection_locking : MonoBehaviour {


	private int levels_unlocked = 1;
	
	private int mission_selected;
	
	public GameObject[] unlocked_levels;
	public GameObject[] locked_levels;
	void OnEnable ()
	{
		levels_unlocked = PlayerPrefs.GetInt("levels_unlocked");
		mission_selected = main_menu_1.mission_no;
		int levelsLocked;
	    // With 5 levels per mission and 7 unlocked, 7/5 = 1. Mission 1 gets 7 % 5 = 2 open levels.
	    // Mission 2 gets 0. Mission 0 gets 7, so all 5 are open.
	    if(levels_unlocked/mission_sel_locking.levels_in_mission == mission_selected)
	     {
		   levelsLocked = levels_unlocked % mission_sel_locking.levels_in_mission;
	     }
	    else if(levels_unlocked/mission_sel_locking.levels_in_mission < mission_selected)
	    {
		 levelsLocked = 0;
	    }
	   else
	   {
		 levelsLocked = levels_unlocked;
	    }

        // Indexes run from 1, so both arrays need at least levels_in_mission + 1 entries; element
        // 0 is never touched.
        for (int levelIndex = 1; levelIndex <= mission_sel_locking.levels_in_mission; levelIndex++) 
		{
			if (levelIndex <= levelsLocked) 
			{
				unlocked_levels [levelIndex].SetActive (true);
				if (levelsLocked == levelIndex) 
				{
					// Only the mission's last open button plays its animation.
					unlocked_levels[levelIndex].GetComponent<Animation> ().enabled = true;
				}
				else
				{
					unlocked_levels[levelIndex].GetComponent<Animation> ().enabled = false;
				}

			}
			else
			{
				unlocked_levels [levelIndex].SetActive (false);
				unlocked_levels [levelIndex].GetComponent<Animation> ().enabled = false;
			}
			
			if(levelIndex > levelsLocked)
			{
				locked_levels[levelIndex].SetActive(true);
			}
			else
			{
				locked_levels[levelIndex].SetActive(false);	
			}
		}
		Camera.main.SendMessage("Click");
	}
}
