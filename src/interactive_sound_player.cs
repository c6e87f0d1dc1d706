using UnityEngine;

/// <summary>
/// Plays the game's sounds by message: on the object tagged "interactive_sound" in game, and on
/// the main camera for the buttons. Nothing plays while sound is muted.
/// </summary>
public class interactive_sound_player : MonoBehaviour
{
	public AudioClip click;
	public AudioClip coin;
	public AudioClip weapon_select;
	public AudioClip fire;
	public AudioClip mission_fail;
	public AudioClip mission_accomplished;
	public AudioClip air_support;
	public AudioClip enemy_die;
	public AudioClip kill_them_all;
	public AudioClip golden_shot;
	AudioSource sound_source;

	void Awake ()
	{
		sound_source = GetComponent<AudioSource> ();
		// The saved setting holds from the first scene on, before the settings panel is touched.
		GameManager1.isSoundMute = PlayerPrefs.GetString ("Sound") == "yes";
	}

	void play (AudioClip clip)
	{
		if (!GameManager1.isSoundMute) {
			sound_source.PlayOneShot (clip);
		}
	}

	public void Click () { play (click); }
	public void Click2 () { play (click); }
	public void play_click_sound () { play (click); }
	public void Coin () { play (coin); }
	public void weapon_select_sound () { play (weapon_select); }
	public void play_fire_sound () { play (fire); }
	public void play_generic_mission_fail () { play (mission_fail); }
	public void play_mission_accomplished () { play (mission_accomplished); }
	public void play_mission_accomplish_sound () { play (mission_accomplished); }
	public void play_request_air_support () { play (air_support); }
	public void play_request_air_strike () { play (air_support); }
	public void play_enemy_die_sound () { play (enemy_die); }
	public void play_kill_them_all () { play (kill_them_all); }
	public void play_golden_shot () { play (golden_shot); }
}
