using UnityEngine;
/// <summary>
/// Runs the same date gate as read_date but sets its own static dev_release. Both classes share the
/// "dev_rel" key, so once either saves 1, a later Awake of either class sets its flag straight from
/// the key.
/// </summary>
public class read_date_starter : MonoBehaviour {
	public static bool dev_release;
	int date;
	int month;
	int year;
	public GUIStyle text_style;
	public int expected_date=28;
	public int expected_month=5;
	public int expected_year=2016;
	// Use this for initialization
	void Awake () {
		if(!PlayerPrefs.HasKey("dev_rel")){
			PlayerPrefs.SetInt("dev_rel",0);
		}
		if(PlayerPrefs.GetInt("dev_rel") == 0){
			date = int.Parse(System.DateTime.UtcNow.ToString("dd"));
			month = int.Parse(System.DateTime.UtcNow.ToString("MM"));
			year = int.Parse(System.DateTime.UtcNow.ToString("yyyy"));
			compare_to_release();
		}
		else if(PlayerPrefs.GetInt("dev_rel") == 1){
			dev_release =true;
		}	
	}
	
	public void compare_to_release(){
		bool temp_bool = false;
		// With the defaults, 15 December 2015 fails all three tests because every test needs the
		// year to be at least 2016, while 1 June 2016 passes the second test.
		if(year > expected_year){
			temp_bool = true;
		}
		else if(month > expected_month && year >= expected_year){
			temp_bool = true;
		}
		else if(date >= expected_date && month >= expected_month && year >= expected_year){
			temp_bool = true;
		}
		if(temp_bool){
			// If the country test fails, nothing is saved and the flag is left as it was, so the
			// check repeats on the next launch.
			if(PlayerPrefs.GetString("which_country") != "Pakistan" || preloadingscene.ignore_country){
			dev_release =true;
			PlayerPrefs.SetInt("dev_rel",1);
			}
		}
		else{
			dev_release = false;
		}
	}
}
