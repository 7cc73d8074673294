using UnityEngine;
using UnityEngine.UI;

public class FPSText : MonoBehaviour
{
	public float updateInterval = 0.5f;
	private float accum = 0f; // FPS accumulated over the interval
	private int frames = 0; // Frames drawn over the interval
	private float timeleft; // Left time for current interval
	private Text txt;	// UI Text
	// Use this for initialization
	void Start ()
	{
		txt = GetComponent<Text>();
		if (!txt)
		{
			Debug.Log("FPSText needs a Text component!");
			this.enabled = false;
			return;
		}
		timeleft = updateInterval;
		txt.text = "0 FPS";
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Skips frames with no elapsed time, which would divide by zero below.
		if(Time.deltaTime <= 0)
			return;
		
		timeleft -= Time.deltaTime;
		// Sums per-frame rates and averages them per interval. For example, 30 frames of 1/60 s at
		// timeScale 1 each add 60, giving 60 FPS.
		accum += Time.timeScale/Time.deltaTime;
		++frames;
		
		// Interval ended - update GUI text and start new interval
		if( timeleft <= 0.0 )
		{
			float fps = accum/frames;
			txt.text = string.Format("{0:F2} FPS",fps);
			timeleft = updateInterval;
			accum = 0.0f;
			frames = 0;
		}
	}
	
}
