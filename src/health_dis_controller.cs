using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The health bar over an enemy soldier.
/// </summary>
public class health_dis_controller : MonoBehaviour
{
	public Image health_bar;

	public void change_health (int health_value)
	{
		health_bar.fillAmount = Mathf.Clamp01 (health_value / 100f);
	}
}
