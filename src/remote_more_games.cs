using UnityEngine;
using System.Collections;

/// <summary>
/// On Android, downloads the text of a page from the inspector-chosen account and stores it in
/// links.more_games_link1, which custom_banner opens as its more-games link. Start maps the enum
/// value to a base URL. fetch_new_url then appends a random number and ".html", and MoreApps starts
/// the download coroutine. A failed download sets can_fetch_url, so later scene loads try again.
/// </summary>
public class remote_more_games : MonoBehaviour {
	public enum account_is{
		Best_shooting_games,
		fighting_games,
		thumbs_up,
		_2k18,
		velvivel,
		fbfg,
		sniper_3d_games,
		ffsg,
		sfg,
		fwg,
		_3fg,
		fpg,
		fgz,
		tgs,
		ggs
	}
	public account_is account_name_is;
	/// <summary>
	/// fetch_new_url overwrites this before any request is sent, and no request is sent on other
	/// platforms.
	/// </summary>
	string serverUrl = "http://www.moregames.example/1.html";
	string account_string ="";
	bool once_in_life = true;
	bool can_fetch_url;
	void Start()
	{
		if(account_name_is == account_is.Best_shooting_games){
			account_string="https://www.moregames.example/bsg/bsg_";
		}
		if(account_name_is == account_is.fighting_games){
			account_string="https://www.moregames.example/fg/fg_";
		}
		if(account_name_is == account_is.thumbs_up){
			account_string="https://www.moregames.example/tu/tu_";
		}
		if(account_name_is == account_is._2k18){
			account_string="https://www.moregames.example/2k18/2k18_";
		}
		if(account_name_is == account_is.velvivel){
			account_string="https://www.moregames.example/dhg/dhg_";
		}
		if(account_name_is == account_is.fbfg){
			account_string="https://www.moregames.example/fbfg/fbfg_";
		}
		if(account_name_is == account_is.sniper_3d_games){
			account_string="https://www.moregames.example/s3dg/s3dg_";
		}
		if(account_name_is == account_is.sfg){
			account_string="https://moregames.example/sfg/sfg_";
		}
		if(account_name_is == account_is.ffsg){
			account_string="https://moregames.example/ffsg/ffsg_";
		}
		if(account_name_is == account_is.fwg){
			account_string="https://moregames.example/fwg/fwg_";
		}
		if(account_name_is == account_is._3fg){
			account_string="https://moregames.example/3fg/3fg_";
		}
		if(account_name_is == account_is.fpg){
			account_string="https://moregames.example/fpg/fpg_";
		}
		if(account_name_is == account_is.fgz){
			account_string="https://moregames.example/fgz/fgz_";
		}
		if(account_name_is == account_is.tgs){
			account_string="https://moregames.example/tgs/tgs_";
		}
		if(account_name_is == account_is.ggs){
			account_string="https://moregames.example/ggs/ggs_";
		}

		// fetch_new_url needs account_string from the branches above, so it runs only after they
		// are done.
		fetch_new_url();
	
	}

	void OnLevelWasLoaded(int level){
		// can_fetch_url is only ever set to true, so after one failed download every later scene
		// load fetches again.
		if(can_fetch_url){
			fetch_new_url();
		}
	}
	// Update is called once per frame
	void Update () {
	}
	void MoreApps()
	{
		WWW www = new WWW(serverUrl);
		StartCoroutine(WaitForRequest(www));
	}
	IEnumerator WaitForRequest(WWW www)
	{
		yield return www;
		// A successful download replaces the shared link with the raw response body. A failed one
		// keeps the previous link.
		if (www.error == null)
		{
			links.more_games_link1 = www.text;
		}
		else { 
			can_fetch_url = true;
		}
	}

	void fetch_new_url(){
		if(Application.platform == RuntimePlatform.Android)
		{

			int random_account =	Random.Range(1,4);
			serverUrl = account_string + random_account.ToString()+".html";
			// once_in_life is true only on the first call, so the first fetch skips the stop by
			// name.
			if(once_in_life){
				once_in_life = false;
			}
			else{
				StopCoroutine("WaitForRequest");
			}
			MoreApps();
			
		}
	}
	void OnDestroy(){
		StopCoroutine("WaitForRequest");
	}
}
