/*
 * Sets up a button as either "More games" or "Rate us", based on the yes_no_rate_us PlayerPrefs
 * value, and opens the matching link on click. It translates the label and swaps the icon. Setup
 * runs on Start and on each OnEnable, so the button is refreshed every time it reappears.
 */
using UnityEngine;
using UnityEngine.UI;

public class rate_us_check : MonoBehaviour
{
	private Text text;
	public Image icon = null;
	public Sprite rateus;
	public Sprite more_Games;
	void Start ()
	{
		text = transform.GetComponentInChildren<Text> ();
		Do_Rate_Us_Things ();
	}

	void OnEnable ()
	{
		text = transform.GetComponentInChildren<Text> ();
		Do_Rate_Us_Things ();
	}

	public void Do_Rate_Us_Things ()
	{
		// GetInt returns 0 for a missing key, so a player with no stored value gets the "More
		// games" form.
		if (PlayerPrefs.GetInt ("yes_no_rate_us") == 0) {
			text.text = "MORE GAMES";
			text.text = Language_Changer_Manager.Instance.GetText (text.text);
			Button btn = GetComponent<Button> ();
			// Clearing first keeps repeated enables from adding call_listner more than once.
			btn.onClick.RemoveAllListeners ();
			btn.onClick.AddListener (call_listner);
			if (icon) {
				icon.sprite = more_Games;
			}
		} else {
			text.text = "RATE US";
			text.text = Language_Changer_Manager.Instance.GetText (text.text);
			Button btn = GetComponent<Button> ();
			btn.onClick.RemoveAllListeners ();
			btn.onClick.AddListener (call_listner);
			if (icon) {
				icon.sprite = rateus;
			}
		}
	}

	public void call_listner ()
	{
		// The preference is read again at click time, so the link follows its current value.
		if (PlayerPrefs.GetInt ("yes_no_rate_us") == 0) {
			Application.OpenURL (links.more_games_link);
		} else {
			Application.OpenURL (links.rate_us_link);
		}
	}
}
