using UnityEngine;
using UnityEngine.UI;

public class fake_loading : MonoBehaviour {

			public Image buttonToLoad;
			float timeToLoad = 5f;
			bool canRun = true;
			float originalTime;
			public preloadingscene preloadingscene_script;
	void OnEnable(){
		AssignImage(gameObject);
		originalTime = timeToLoad;
		// The stored fake_loading_time_factor overrides the 5-second default, which stays when it
		// is unset.
		originalTime = PlayerPrefs.GetFloat("fake_loading_time_factor", timeToLoad);
		timeToLoad = 0;
	}
	public void AssignImage(GameObject loadImageFrom)
	{
			buttonToLoad.type = Image.Type.Filled;
			buttonToLoad.fillAmount = 0;
			canRun = true;
	}
	
	
	// Update is called once per frame
	void Update () {
		if(canRun){
		timeToLoad += Time.deltaTime;
		// Example: with a 4-second duration, after 1 second fillAmount is 0.25.
		buttonToLoad.fillAmount = timeToLoad / originalTime;
				
		// canRun is cleared so now_start is called only once per enable.
		if(timeToLoad > originalTime){
			canRun = false;
            preloadingscene_script.now_start();
		}
	
		}
	}
}
