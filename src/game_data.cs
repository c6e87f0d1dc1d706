using UnityEngine;

/// <summary>
/// The weapon taken into the level and its upgrades, kept across scenes.
/// </summary>
public class game_data
{
	public static readonly game_data Instance = new game_data ();

	int ist_weapon_no = PlayerPrefs.GetInt ("current_weapon");
	public int ist_clip_size;
	public int ist_damage;

	public int get_ist_weapon_no ()
	{
		return ist_weapon_no;
	}

	public void set_ist_weapon_no (int weapon_no)
	{
		ist_weapon_no = weapon_no;
	}
}
