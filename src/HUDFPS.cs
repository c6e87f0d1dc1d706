using UnityEngine;


/// <summary>
/// Simple FPS counter attached to the onscreen FPS label
/// </summary>
public class HUDFPS : MonoBehaviour
{
	// Attach this to a UI Text to make a frames/second indicator.
	//
	// It calculates frames/second over each updateInterval,
	// so the display does not keep changing wildly.
	//
	// It is also fairly accurate at very low FPS counts (<10).
	// We do this not by simply counting frames per interval, but
	// by accumulating FPS for each frame. This way we end up with
	// correct overall FPS even if the interval renders something like
	// 5.5 frames.
	public static double frame_rates;
	public static double frame_counter;
	private double updateInterval = 1.0;
	
	private double accum = 0.0;
	private double frames = 0.0;
	private double timeleft;


	// Use this for initialization
	void  Start (){

		// In release builds only the label is hidden; timing still runs, so the static frame_rates
		// and frame_counter totals keep growing.
		if (Debug.isDebugBuild) {
			if (!this.GetComponent<UnityEngine.UI.Text> ()) {
				return;
			}
		} else {
			if (this.GetComponent<UnityEngine.UI.Text> ()) {
				this.GetComponent<UnityEngine.UI.Text> ().enabled=false;
			}
		}

		timeleft = updateInterval;

	}

	// Update is called once per frame
	void  Update (){
	
		// A zero timeScale means paused, so paused frames never enter the average.
		if (Time.timeScale > 0) {

			timeleft -= Time.deltaTime;
			// Summing each frame's rate and dividing by the frame count stays accurate for
			// fractional-frame intervals. Example: frames of 0.1 s and 0.2 s at timeScale 1 give
			// (10 + 5) / 2 = 7.5 FPS.
			accum += Time.timeScale / Time.deltaTime;
			++frames;

			// Interval ended - update GUI text and start new interval
			if (timeleft <= 0.0f) {
				// display two fractional digits (f2 format)
				double fps = accum / frames;
				if (Debug.isDebugBuild) {
					string format = string.Format ("{0:F2} FPS", fps);
					this.GetComponent<UnityEngine.UI.Text> ().text = format;

					if (fps < 10)
						this.GetComponent<UnityEngine.UI.Text> ().color = Color.red; else
				if (fps < 30)
						this.GetComponent<UnityEngine.UI.Text> ().color = Color.yellow; else
						this.GetComponent<UnityEngine.UI.Text> ().color = Color.green;
				}
				// A zero deltaTime gives an infinite rate; such intervals are kept out of the
				// running totals.
				if (fps != Mathf.Infinity) {
					frame_rates += fps;
					frame_counter++;
				}

				timeleft = updateInterval;
				accum = 0.0f;
				frames = 0;
			}
		}
	}


}
