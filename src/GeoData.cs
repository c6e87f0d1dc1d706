/*
 * Looks up the player's country by fetching JSON from a GeoIP web service and saves a country
 * string under the "which_country" PlayerPrefs key, which other scripts read to hide objects. The
 * lookup runs on Awake and again after every scene load while the saved value is "Pakistan".
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Networking;
public class GeoData : MonoBehaviour
{    
	// Use this for initialization
	 void Awake(){
		StartCoroutine(WaitForRequest());
	}
	
	void OnLevelWasLoaded(int level){
		if(PlayerPrefs.GetString("which_country") == "Pakistan"){
			StartCoroutine(WaitForRequest());
		}
	}

	
	IEnumerator WaitForRequest()
	{
		UnityWebRequest www = UnityWebRequest.Get("https://geoip-db.com/json/");
		yield return www.SendWebRequest();
		if (www.isNetworkError || www.isHttpError)
		{
			// A failed request saves "Pakistan", so the lookup is tried again on the next scene
			// load.
			PlayerPrefs.SetString("which_country","Pakistan");
		}
		else
		{
			// Show results as text
			string result = www.downloadHandler.text;                                    
			char[] spearator = {',',':','"' };
			// Splitting on commas, colons and quotes with empty pieces dropped leaves the JSON as
			// a flat run of keys and values; the fifth piece is saved as the country, and fewer
			// than five pieces makes the index throw.
			string[] countries_name = result.Split(spearator,System.StringSplitOptions.RemoveEmptyEntries);
			PlayerPrefs.SetString("which_country",countries_name[4]);
		}
	}
}
