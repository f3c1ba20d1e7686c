/*
 * On click, registers itself with the selection manager, sets its animator's selected flag, and
 * puts a selection box prefab under itself. Later clicks are ignored until unselect destroys that
 * box.
 */
using UnityEngine;

public class GoslingPower : MonoBehaviour {

	public SelectionManager selectionMgr;
	public Animator anim;
	GameObject selectBox;


	// Use this for initialization
	void Start () {
		selectionMgr = SelectionManager.Instance ();
		anim = GetComponent<Animator>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnMouseDown(){
		// The box doubles as the selected marker: while it exists, clicks are ignored.
		if (selectBox == null) 
		{
			selectionMgr.select (this);
			anim.SetBool("selected", true);
			selectBox = Instantiate (Resources.Load ("Prefabs/selectBox"), this.transform.position, Quaternion.identity)
				as GameObject;
			// Parenting keeps the box over this object if it moves.
			selectBox.transform.parent = this.transform;
		}
	}

	void unselect()
	{
		Destroy (selectBox);
	}
}
