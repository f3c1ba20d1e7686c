using UnityEngine;

/* runs the linked action when the control pointer is clicked */
public class ControlPointer : MonoBehaviour {

	public ActionDelegate myAction;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnMouseDown()
	{
		myAction ();
	}
}
