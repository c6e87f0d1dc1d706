using UnityEngine;

public class preloadingscene : MonoBehaviour
{
	/// <summary>
	/// Nothing sets this, so the country check stays in force.
	/// </summary>
	public static bool ignore_country;

	/// <summary>
	/// Called by fake_loading once its bar is full.
	/// </summary>
	public void now_start ()
	{
		UnityEngine.SceneManagement.SceneManager.LoadSceneAsync ("main_menu");
	}
}
