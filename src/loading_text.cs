/*
 * Loads a scene asynchronously with activation held back, and shows progress on a fill bar and a
 * percent label. When Unity reports 0.9 (loaded, waiting to activate), it shows 99% for 15 more
 * frames, then marks loading done and lets the scene activate.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class loading_text : MonoBehaviour {

	public GameObject[] objs;
	public Text percentage_loaded;
	public Image loading_bar;
	private int changer=0;
	private int looper=0;

	private bool loaded;
	public Text loading_string;
	private bool next_pressed;

	private int counter;
	// Use this for initialization
	void Start () 
	{
		
	}

	void OnEnable()
	{
		
		loaded = false;
		if(objs.Length > 0)
		{
			foreach(GameObject obj in objs)
			{
				if(obj != null)
				{
					obj.SetActive(false);
				}
			}
		}
	}
	// Update is called once per frame
	void Update () 
	{
		looper++;
		// Every 8 frames it calls assign_string, whose body is empty here.
		if(looper >= 8)
		{
			looper = 0;
			changer++;
			assign_string();
		}
	}

	public void start_loading(string scene_name)
	{
		StartCoroutine(AsynchronousLoad(scene_name));
	}

	public void start_loading_loaded()
	{
		string scene_name = UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;
		StartCoroutine(AsynchronousLoad(scene_name));
	}
	
	 IEnumerator AsynchronousLoad ( string scene  )
     {
    yield return null;
    AsyncOperation ao = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(scene);
    ao.allowSceneActivation=false;
     while (! ao.isDone && !loaded)
	 {
		 loading_bar.fillAmount = ao.progress;
         // [0, 0.9] > [0, 1]
         int percent =  (int)(Mathf.Clamp01(ao.progress / 0.9f)*(100f));
         // An exact float compare, matching the value Unity holds while activation is blocked.
         if(ao.progress == 0.9f) 
		 {

		 	// The counter is not reset in OnEnable, so it keeps its count from an earlier load.
		 	if(counter >= 15)
		 	{
		 		loaded = true;
                percentage_loaded.text = "DONE";
                loading_bar.fillAmount = 1f;
                ao.allowSceneActivation=true;
            }
            else
            {
                loading_bar.fillAmount = 0.98f;
            	counter++;
            	percentage_loaded.text = "99%";
            }

		 }
		 else
		 {
		 	percentage_loaded.text = percent.ToString() +"%";
		 }
         yield return null;
     }
 }

 public void onlick_next_pressed()
 {
 	if(loaded)
 		next_pressed = true;
 }

 public void assign_string()
 {
 }
}
