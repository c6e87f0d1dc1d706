/*
 * Picks one of two sprites for this UI Image from the stored Music or Sound flag, with image_2 for
 * "yes" and image_1 otherwise. image_com is set in Start, so the swap methods should only run
 * after Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class sprite_switch : MonoBehaviour
{
	public Sprite image_1;

	public Sprite image_2;

	private Image image_com;

	private SpriteRenderer spriteRenderer;

	private void Start()
	{
		image_com = gameObject.GetComponent<Image>();
		if (PlayerPrefs.GetString("Music") == "yes")
		{
			image_com.sprite = image_2;
		}
		else
		{
			image_com.sprite = image_1;
		}
		if (PlayerPrefs.GetString("Sound") == "yes")
		{
			image_com.sprite = image_2;
		}
		else
		{
			image_com.sprite = image_1;
		}
	}

	public void sprite_swap()
	{
		// Recomputes from the saved value, so it must run after the Music preference has been
		// written.
		if (PlayerPrefs.GetString("Music") == "yes")
		{
			image_com.sprite = image_2;
		}
		else
		{
			image_com.sprite = image_1;
		}
	}

	public void sprite_swap2()
	{
		// Same rule as sprite_swap, driven by the Sound key.
		if (PlayerPrefs.GetString("Sound") == "yes")
		{
			image_com.sprite = image_2;
		}
		else
		{
			image_com.sprite = image_1;
		}
	}
}
