using UnityEngine;

public class FrameRate : MonoBehaviour {

	private float accum = 0; // FPS accumulated over the interval
	private float frames = 0; // Frames drawn over the interval
	private float timeleft; // Left time for current interval
	private float updateInterval = 1.0f;
	/// <summary>
	/// Shown until the first interval completes.
	/// </summary>
	private float fps = 15;
	private double lastSample ;
	private int gotIntervals =0;

	// Use this for initialization
	void Start () {
		InitFramerate ();
	}

	void InitFramerate()
	{
		timeleft = updateInterval;
		// Real time ignores Time.timeScale, so counting continues while paused.
		lastSample = Time.realtimeSinceStartup;
	}
	
	// Update is called once per frame
	void Update () {
		UpdateFramerate ();
	}

	void UpdateFramerate()
	{
		++frames;
		double newSample = Time.realtimeSinceStartup;
		double deltaTime = newSample - lastSample;
		lastSample = newSample; // remember this sample
		timeleft -= (float)deltaTime;
		// Averages per-frame rates, not frames over time: frames of 0.01s and 0.03s give
		// (100+33.3)/2 = 66.7, not 50.
		accum += 1f / (float)deltaTime; // accumulate FPS for averaging
		// test for completion of a time interval
		if(timeleft <= 0.0) {
			// ready to report the averaged FPS for the interval...
			fps = accum/frames;
			timeleft = updateInterval;
			accum = 0.0f; // start over
			frames = 0.0f; // also start over
			// also count completed time intervals
			gotIntervals++;
		} // end if

	}

	void OnGUI()
	{
		GUI.depth = 0;
		GUI.Label (new Rect (10, 2, 50, 25), fps.ToString ("f2"));
	}
}
