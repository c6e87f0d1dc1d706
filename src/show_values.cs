using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A label that shows the saved coin total.
/// </summary>
public class show_values : MonoBehaviour
{
	public void show ()
	{
		GetComponent<Text> ().text = PlayerPrefs.GetInt ("total_coins").ToString ();
	}
}
