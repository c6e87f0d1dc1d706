using UnityEngine;

/// <summary>
/// Hides its GameObject on Start and on each OnEnable from inspector flags and saved PlayerPrefs.
/// Remove buttons hide only once "RemoveAds" is 1. Other objects also hide while
/// read_date.dev_release is false, unless flagged, and when the saved country is "Pakistan" and
/// preloadingscene.ignore_country is false.
/// </summary>
public class can_enable : MonoBehaviour {
	public bool is_language_changer_button;
	public bool can_show_without_date;
	public bool is_remove_button;
	// Use this for initialization
	void Start () {
		if(is_remove_button){
			if(PlayerPrefs.GetInt("RemoveAds") == 1){
				gameObject.SetActive(false);
			}
		}
		else{
		if(!can_show_without_date){
			if(!read_date.dev_release){
					// Language-changer buttons stay visible before the release flag is set; only
					// the country or RemoveAds checks hide them.
					if(!is_language_changer_button){
				gameObject.SetActive(false);
				}
			}
		}
		if(!preloadingscene.ignore_country){
			if(PlayerPrefs.GetString("which_country") == "Pakistan"){
				gameObject.SetActive(false);
			}
		}
		if(PlayerPrefs.GetInt("RemoveAds") == 1){
			gameObject.SetActive(false);
		}
		}
	}
	void OnEnable(){
		if(is_remove_button){
			if(PlayerPrefs.GetInt("RemoveAds") == 1){
				gameObject.SetActive(false);
			}
		}
		else{
		if(!can_show_without_date){
			if(!read_date.dev_release){
				if(!is_language_changer_button){
					gameObject.SetActive(false);}
			}
		}
		if(!preloadingscene.ignore_country){
			if(PlayerPrefs.GetString("which_country") == "Pakistan"){
				gameObject.SetActive(false);
			}
		}
		if(PlayerPrefs.GetInt("RemoveAds") == 1){
			gameObject.SetActive(false);
		}
		}
	}
	
	/// <summary>
	/// Unlike Start, this checks only RemoveAds, ignores country and date, and always spares
	/// language-changer buttons.
	/// </summary>
	public void disable_obj(){
		if(PlayerPrefs.GetInt("RemoveAds") == 1 && !is_language_changer_button){
			gameObject.SetActive(false);
		}
	}
}
