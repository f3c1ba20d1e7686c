using UnityEngine;

public class MatchStat : MonoBehaviour {

	public GridView gridView;
	public Timer timer;
	public static int BASESCORE = 100;
	public float score;
	public float speed;
	
	public MatchBattery matchBattery;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		guiText.text = "Score:" + score + "\nSpeed:" + PlayerPrefs.GetFloat("gameSpeed") + "\nCharges:" + matchBattery.charges;
	}
}
