using UnityEngine;

public class DeviceInfo : MonoBehaviour {


	public int screenWidth;
	public int screenHeight;

	// Use this for initialization
	void Start () {
		screenWidth = Screen.width;
		screenHeight = Screen.height;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
