using UnityEngine;

public class Music : MonoBehaviour {
	
	AudioSource audioSource;
	// Use this for initialization
	void Start () {
		audioSource = GetComponent<AudioSource>();
		int musicState = PlayerPrefs.GetInt("musicEnabled");
		if(musicState > 0) {
			audioSource.enabled = true;
		} else {
			audioSource.enabled = false;
		}
	}

	// Update is called once per frame
	void Update () {
	}
}
