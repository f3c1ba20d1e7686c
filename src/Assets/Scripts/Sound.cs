using UnityEngine;

public class Sound : MonoBehaviour {

    private AudioSource audioSource;
	// Use this for initialization
	void Start ()
	{
        audioSource = GetComponent<AudioSource>();
        int soundFlag = PlayerPrefs.GetInt("soundEnabled");
        if (soundFlag > 0)
        {
            audioSource.enabled = true;
        }
        else
        {
            audioSource.enabled = false;
        }
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
