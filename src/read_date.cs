using UnityEngine;
/// <summary>
/// Sets the static dev_release flag once the UTC date reaches expected_date, expected_month and
/// expected_year, unless the saved country is "Pakistan" and preloadingscene.ignore_country is
/// false. A set flag is saved as "dev_rel" 1, so later launches skip the date check.
/// </summary>
public class read_date : MonoBehaviour {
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
		// With the defaults, 27 May 2016 fails all three tests, 28 May 2016 passes the third, 2
		// June 2016 passes the second, and any day in 2017 passes the first.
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
			// When the date has passed but the country test fails, dev_release keeps its value and
			// nothing is saved, so the check runs again on the next launch.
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
