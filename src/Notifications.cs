/*
 * Shows a short text box for a set time. showText stores the note, raises the flag and starts a
 * coroutine that clears the flag after the given seconds. OnGUI draws the note only while the flag
 * is set, in a 273x409 reference space scaled separately on each axis.
 */
using System.Collections;
using UnityEngine;

public class Notifications : MonoBehaviour {
	
	public GUISkin skin;

	private float originalWidth;
	private float originalHeight;
	private Vector3 scale;
	
	private float midW;
	private float midH;
	
	private bool showNotification;
	public string note;
	
	private void OnGUI() {
		scale.x = Screen.width / originalWidth;
		scale.y = Screen.height / originalHeight;
		scale.z = 1.0f;
		Matrix4x4 svMat = GUI.matrix;
		GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, scale);
		midW = originalWidth / 2.0f - midW/2.0f;
		midH = originalWidth / 2.0f;
		GUI.skin = skin;
		float w = midW;
		float h = midH;
		
		if(showNotification)
			GUI.TextArea(new Rect(w, h, 100, 32), note);
	}
	
	// Use this for initialization
	void Start () {
		originalWidth = 273.000000f;
		originalHeight = 409.000000f;
		showNotification = false;
		note = "Nothing";
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	/// <summary>
	/// Each call starts its own timer, so an earlier call's timer can hide a later note before that
	/// note's time is up.
	/// </summary>
	public void showText(string text, float seconds) {
		showNotification = true;
		note = text;
		StartCoroutine(hideText(seconds));
	}
	
	IEnumerator hideText(float seconds) {

		yield return new WaitForSeconds(seconds);
		showNotification = false;
	}
}
