/*
 * Coin store panel: it fills each pack's coin count and price text from parallel arrays, and each
 * buy method registers this object for callbacks on the object tagged ads_obj before requesting
 * its numbered cash pack. The opener passes the panel to return to through set_prev_panel, and
 * ok_pressed closes the store and shows that panel again if it was hidden.
 */
using UnityEngine;
using UnityEngine.UI;

public class nec_selection : MonoBehaviour
{
	public GameObject main_menu_panel;

	/// <summary>
	/// Indexed in step with pack_coins_text_fields, so it must hold at least as many entries.
	/// </summary>
	public int[] coins_count;

	/// <summary>
	/// Indexed in step with pack_price_text_fields, so it must hold at least as many entries.
	/// </summary>
	public string[] buy_prices;

	public Text[] pack_coins_text_fields;

	public Text[] pack_price_text_fields;

	public static int pack_one_coins;

	private GameObject prev_panel;

	private GameObject ads_obj;

	private void Start()
	{
		assign_values();
		ads_obj = GameObject.FindGameObjectWithTag("ads_obj");
	}

	private void Awake()
	{
		assign_values();
	}

	public void ok_pressed()
	{
		// Lets an optional custom banner react to the screen change; the flag means no error if
		// nothing handles it.
		if (GameObject.FindGameObjectWithTag("custom_banner") != null)
		{
			GameObject.FindGameObjectWithTag("custom_banner").SendMessage("screen_change", SendMessageOptions.DontRequireReceiver);
		}
		if (tut_manager_for_main_menu.is_tut_running)
		{
			GameObject.FindGameObjectWithTag("tut_manager_for_main_menu").SendMessage("nec_panel_back_pressed");
		}
		if (Camera.main)
		{
			Camera.main.SendMessage("Click2");
		}
		// prev_panel must be set through set_prev_panel before this runs, or the check throws. A
		// panel hidden when the store opened comes back.
		if (prev_panel.activeInHierarchy)
		{
			gameObject.SetActive(false);
		}
		else
		{
			gameObject.SetActive(false);
			prev_panel.SetActive(true);
		}
	}

	public void set_prev_panel(GameObject setter_obj)
	{
		prev_panel = setter_obj;
	}

	public void buy_coins_pack_one()
	{
		Invoke("off_animation", 1f);
		if (Camera.main)
		{
			Camera.main.SendMessage("Coin");
		}
		Debug.Log("pack one");
		if (ads_obj == null)
		{
			ads_obj = GameObject.FindGameObjectWithTag("ads_obj");
		}
		if (ads_obj != null)
		{
			// SendMessage runs synchronously, so the receiver already has this object as its
			// callback target when the purchase request follows.
			ads_obj.SendMessage("get_callback_gameobject", gameObject);
			ads_obj.SendMessage("buy_cash_pack_1");
		}
	}

	public void buy_coins_pack_two()
	{
		Invoke("off_animation", 1f);
		if (Camera.main)
		{
			Camera.main.SendMessage("Coin");
		}
		Debug.Log("pack two");
		if (ads_obj == null)
		{
			ads_obj = GameObject.FindGameObjectWithTag("ads_obj");
		}
		if (ads_obj != null)
		{
			ads_obj.SendMessage("get_callback_gameobject", gameObject);
			ads_obj.SendMessage("buy_cash_pack_2");
		}
	}

	public void buy_coins_pack_three()
	{
		Invoke("off_animation", 1f);
		if (Camera.main)
		{
			Camera.main.SendMessage("Coin");
		}
		Debug.Log("pack three");
		if (ads_obj == null)
		{
			ads_obj = GameObject.FindGameObjectWithTag("ads_obj");
		}
		if (ads_obj != null)
		{
			ads_obj.SendMessage("get_callback_gameobject", gameObject);
			ads_obj.SendMessage("buy_cash_pack_3");
		}
	}

	public void buy_coins_pack_fourth()
	{
		Invoke("off_animation", 1f);
		if (Camera.main)
		{
			Camera.main.SendMessage("Coin");
		}
		Debug.Log("pack fourth");
		if (ads_obj == null)
		{
			ads_obj = GameObject.FindGameObjectWithTag("ads_obj");
		}
		if (ads_obj != null)
		{
			ads_obj.SendMessage("get_callback_gameobject", gameObject);
			ads_obj.SendMessage("buy_cash_pack_4");
		}
	}

	public void buy_coins_pack_fifth()
	{
		Invoke("off_animation", 1f);
		if (Camera.main)
		{
			Camera.main.SendMessage("Coin");
		}
		Debug.Log("pack fifth");
		if (ads_obj == null)
		{
			ads_obj = GameObject.FindGameObjectWithTag("ads_obj");
		}
		if (ads_obj != null)
		{
			ads_obj.SendMessage("get_callback_gameobject", gameObject);
			ads_obj.SendMessage("buy_cash_pack_5");
		}
	}

	public void buy_coins_pack_sixth()
	{
		Invoke("off_animation", 1f);
		if (Camera.main)
		{
			Camera.main.SendMessage("Coin");
		}
		Debug.Log("pack sixth");
		if (ads_obj == null)
		{
			ads_obj = GameObject.FindGameObjectWithTag("ads_obj");
		}
		if (ads_obj != null)
		{
			ads_obj.SendMessage("get_callback_gameobject", gameObject);
			ads_obj.SendMessage("buy_cash_pack_6");
		}
	}

	public void off_animation()
	{
	}

	/// <summary>
	/// Runs from both Awake and Start; the ads lookup is repeated only while no ads object has been
	/// found, and nothing is asked of it when none exists.
	/// </summary>
	public void assign_values()
	{
		for (int i = 0; i < pack_coins_text_fields.Length; i++)
		{
			pack_coins_text_fields[i].text = coins_count[i].ToString();
		}
		for (int j = 0; j < pack_price_text_fields.Length; j++)
		{
			pack_price_text_fields[j].text = buy_prices[j];
		}
		if (ads_obj == null)
		{
			ads_obj = GameObject.FindGameObjectWithTag("ads_obj");
		}
		if (ads_obj != null)
		{
			ads_obj.SendMessage("get_values_of_coins");
		}
	}
}
