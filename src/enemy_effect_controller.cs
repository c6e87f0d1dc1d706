using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The effect of a bird's attack. A bird sends start_the_effect when its dive comes close, and
/// the scratch panel shows; it sends it again at the end of the dive, and then the bird kills the
/// player.
/// </summary>
public class enemy_effect_controller : MonoBehaviour
{
	public GameObject scratch_panel;
	HashSet<Animation> diving = new HashSet<Animation> ();

	public void start_the_effect (Animation bird_anim)
	{
		if (diving.Add (bird_anim)) {
			scratch_panel.SetActive (true);
		} else {
			bird_anim.transform.root.gameObject.SendMessage ("start_killing_player");
		}
	}
}
