/*
 * Forwards shoot and zoom presses to the GunHanddle on this object; at start it unlocks the
 * cursor, fetches GUI components and computes screen scale factors.
 */
using UnityEngine;

[RequireComponent(typeof(FPSController))]
public class FPSInputController : MonoBehaviour
{
	GunHanddle gunHanddle;
	public TouchScreenVal touchShoot;
	public TouchScreenVal touchZoom;
	public Texture2D ImgButton;
	void Start() {
		Screen.lockCursor = false;
		gui_script = GameObject.FindGameObjectWithTag ("ingamegui").GetComponent<InGameGUI> ();
		store_script = GameObject.FindGameObjectWithTag ("ingamegui").GetComponent<store> ();
		// Ratios against a 1280 by 800 layout: a 1920-wide screen gives rx 1.5.
		rx = Screen.width / native_width;
		ry = Screen.height / native_height;

	}
	void Awake () {
		// The press handlers below depend on this cached component.
		gunHanddle = GetComponent<GunHanddle>();
	}
	void Update () {
	}

	private InGameGUI gui_script;
	private store store_script;
	public float TouchSensMult = 0.05f;
	private float native_width = 1280;
	private float native_height = 800;
	private float rx;
	private float ry;
	
	public GUIStyle zoom_btn;
	public Rect zoom_btnR;
	public GUIStyle shoot_btn;
	public Rect shoot_btnR;
	public void shoot_pressed() {
		gunHanddle.Shoot ();
	}
	public void zoom_pressed() {
		gunHanddle.Zoom ();
	}
}
