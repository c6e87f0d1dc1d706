using UnityEngine;

/// <summary>
/// Shows at most one of its banner objects at a time: screen_change hides all and turns on one at
/// random, and close_btn_banner hides all.
/// </summary>
public class custom_banner : MonoBehaviour {
	public GameObject[] banners;
	GameObject ads_Object;
	void OnEnable(){
		gameObject.tag ="custom_banner";
		screen_change();
		ads_Object = GameObject.FindGameObjectWithTag("ads_obj");
		// Because this runs after screen_change, the object starts with no banner showing until
		// on_btn_banner is called.
		close_btn_banner();
	}
	
	public void close_btn_banner(){
		foreach(GameObject banner in banners){
			banner.SetActive(false);}
	}
	
	public void on_btn_banner(){
		screen_change();
	}
	public void screen_change(){
		foreach(GameObject banner in banners){
			banner.SetActive(false);}
		
		// With an empty banners array this throws, since Random.Range(0,0) returns 0.
		int random = Random.Range(0,banners.Length);
		banners[random].SetActive(true);
	}
	
	void OnDisable(){
		StopAllCoroutines();
	}
	void OnApplicationQuit(){
		StopAllCoroutines();
	}
	public void more_game_pressed_1()
	{
		Application.OpenURL(links.more_games_link1);
	}
	public void open_link(string pkg_id){
		Application.OpenURL("https://play.google.com/store/apps/details?id=" + pkg_id);
	}
}
