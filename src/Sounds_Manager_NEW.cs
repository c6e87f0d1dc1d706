/*
 * Plays a random background voice-over through this object's AudioSource while
 * game_starter.play_VoiceOvers is set, with at least five seconds between clips. The is_Playing
 * flag gates playback: Update clears it after starting a clip, and the Wait coroutine sets it
 * again. While the spawner's current wave equals its max, Update clears the flag every frame, so
 * no clip starts.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Sounds_Manager_NEW : MonoBehaviour {

	public AudioClip[] BG_VoiceOvers;

	private AudioSource m_audioSource;
	bool is_Enemy_Avail = false;
    public enemy_spawner EVS;
	public float volume = 0.5f;
	bool is_Playing;
	void Start () {
		m_audioSource = GetComponent<AudioSource> ();
        EVS = GameObject.FindGameObjectWithTag("enemy_spawner").GetComponent<enemy_spawner>();
		is_Playing = true;
	}

	void Update () {
        if(EVS.current_wave == EVS.max_waves)
        {
            is_Playing = false;
        }
		if (is_Playing) {
			if (game_starter.play_VoiceOvers) {
                if(EVS.current_wave <= EVS.max_waves) {
				    Play_BG_Voice ();
				    is_Playing = false;
                }
			}
		}
	}
	public void Play_BG_Voice() {
		// The integer Random.Range excludes its upper bound, so three clips give an index of 0, 1
		// or 2.
		int m_rand = Random.Range (0, BG_VoiceOvers.Length);
		m_audioSource.PlayOneShot (BG_VoiceOvers [m_rand], volume);
		StartCoroutine (Wait ());

	}

	IEnumerator Wait()
	{
        yield return new WaitForSeconds (5f);
		is_Playing = true;
	}
}
