using UnityEngine;
using System.Collections;
using UnityEngine.UI;

/// <summary>
/// Shows a random game on an ad card every two seconds while the card is enabled. One index is
/// drawn into the parallel image, name and link arrays, so all three must be non-empty and equally
/// long. open_link opens the Play Store page of the game currently shown.
/// </summary>
public class custom_ad_static : MonoBehaviour {

	public GameObject icon;
	public Text game_name;
	public Sprite []game_images;
	public string []game_names;
	public string []games_links;
	string pkg_id ="";
	
	void OnEnable(){
		
		StartCoroutine(assign_random_game());
	}
	
	public void open_sponsored_link(){
		UnityEngine.Application.OpenURL("https://vungle.com/privacy/");
	}
	
	IEnumerator assign_random_game(){
		int random_image = Random.Range(0,game_images.Length);
		icon.GetComponent<Image>().sprite = game_images[random_image];
		game_name.text = game_names[random_image];
		pkg_id = games_links[random_image];
		// Each run starts a fresh coroutine and then ends; OnDisable stops the chain, and OnEnable
		// starts a new one.
		yield return new WaitForSeconds(2f);
		StartCoroutine(assign_random_game());
	}
	
	public void open_link(){
		UnityEngine.Application.OpenURL("https://play.google.com/store/apps/details?id=" + pkg_id);
	}
	void OnDisable(){
		StopAllCoroutines();
	}
	void OnDestroy(){
		StopAllCoroutines();
	}
}
