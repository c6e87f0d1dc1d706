using UnityEngine;

/// <summary>
/// Keeps the first instance alive across scene loads and destroys any later copy in its Awake.
/// </summary>
public class infinite_object : MonoBehaviour {
	private static bool objCreated;
	// Use this for initialization
	void Awake () {
		if(!objCreated){
			DontDestroyOnLoad(this.gameObject);
			objCreated = true;
		}
		else if(objCreated)
		{
			Destroy(this.gameObject);}
		}
	}
