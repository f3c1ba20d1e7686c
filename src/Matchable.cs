/*
 * A colored grid piece that can be clicked. It caches its GridBody and Animator in Awake and
 * fetches the SelectionManager in Start. Clicks are passed to that manager, and select and
 * unselect show or remove a red box child. drawMatch attaches a match-marker prefab as a child.
 */
using UnityEngine;

public class Matchable : Piece {
	public SelectionManager selectionMgr;

	public GridBody gridBody;
	public Color color;
	
	public bool matched;
	public Vector3 velocity;
	
	public GameObject matchStar = null;
	GameObject selectBox = null;
	
	public Animator anim;
	public bool started;
	protected override void Awake() {
		base.Awake ();
		gridBody = GetComponent<GridBody>();
		anim = GetComponent<Animator>();
	}
	
	protected override void Start() {
		started = true;
		selectionMgr = SelectionManager.Instance();
	}
	
	protected override void Update() {
	}

	public void drawMatch() {
		matchStar = Instantiate(Resources.Load("Prefabs/match"), this.transform.position, Quaternion.identity) as GameObject;
		matchStar.transform.parent = this.transform;
	}

	void OnMouseDown() {
		if(this != null && selectionMgr != null) {
			selectionMgr.select(this);	
		}
	}

	public void select() {
		// Only one box exists at a time. Once unselect's Destroy completes, the field compares
		// equal to null and a new box can be made.
		if(selectBox == null) {
			anim.SetBool("selected", true);
			selectBox = Instantiate(Resources.Load("Prefabs/selectBox"), this.transform.position, Quaternion.identity) as GameObject;
			selectBox.transform.parent = this.transform;
			selectBox.renderer.material.color = Color.red;
		}
	}

	public void unselect() {
		Destroy (selectBox);
	}
	
	public override void destroy () {
		// The GridBody and this component are removed before the base class destroys the
		// GameObject.
		Destroy(gridBody);
		Destroy (this);
		
		base.destroy();
	}
	public override string ToString () {
		return name;
	}
	
}
