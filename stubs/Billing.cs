// Stand-in for in-app billing (a service, not rebuilt), on the object tagged "ads_obj". It always
// answers unpaid: no purchase completes, so no coins are added and "RemoveAds" stays 0.
using UnityEngine;

public class billing_stand_in : MonoBehaviour
{
	GameObject callback_object;

	public void get_callback_gameobject (GameObject callback) { callback_object = callback; }

	public void get_values_of_coins () { Debug.Log ("billing: no store prices (offline stand-in)"); }

	void unpaid (string product) { Debug.Log ("billing: purchase of " + product + " not completed (unpaid)"); }

	public void buy_cash_pack_1 () { unpaid ("cash_pack_1"); }
	public void buy_cash_pack_2 () { unpaid ("cash_pack_2"); }
	public void buy_cash_pack_3 () { unpaid ("cash_pack_3"); }
	public void buy_cash_pack_4 () { unpaid ("cash_pack_4"); }
	public void buy_cash_pack_5 () { unpaid ("cash_pack_5"); }
	public void buy_cash_pack_6 () { unpaid ("cash_pack_6"); }
	public void buy_remove_ads () { unpaid ("remove_ads"); }
}
