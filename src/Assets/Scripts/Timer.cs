using UnityEngine;

public class Timer : MonoBehaviour
{
	public bool timerRunning = false;
	public float currentTime = 0;

	private GUIText text;

	// Use this for initialization
	void Start () {
		text = this.GetComponent<GUIText>();
	}

	public void beginTimer()
	{
		timerRunning = true;
	}

	public void endTimer()
	{
		timerRunning = false;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (timerRunning)
        {
			text.text = "Time:" + currentTime;
			currentTime += Time.deltaTime;
		}
	}
}
