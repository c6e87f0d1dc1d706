using UnityEngine;

/// <summary>
/// Shares the game's store page by mail.
/// </summary>
public class Share : MonoBehaviour
{
	public string subject = "Try this sniper game";

	public void share_game ()
	{
		Application.OpenURL ("mailto:?subject=" + System.Uri.EscapeDataString (subject) + "&body=" + System.Uri.EscapeDataString (links.rate_us_link));
	}
}
