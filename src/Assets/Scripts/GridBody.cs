using UnityEngine;

public class GridBody : MonoBehaviour {

	public float gravityScale;
	public bool dropping;
	public bool exploding;
	public bool selected;
	public float collisionRadius = .8f;
	Piece bottomNeighbor;
	Piece myPiece;

	Rigidbody2D body;
	BoxCollider2D boxCollider;


	void Awake()
	{
	}

	// Use this for initialization
	void Start () {
		body = GetComponent<Rigidbody2D>();
		boxCollider = GetComponent<BoxCollider2D>();
		myPiece = GetComponent<Piece>();
	}
	
	
	// Update is called once per frame
	void Update () {
		if(exploding)
		{
			if(!renderer.isVisible)
			{
				myPiece.destroyed = true;
			}
		}
	}

	/*Explode the egg outward
	 * a vector pointing towards the eggs position from
	 * the originating bomb (origin) is scaled by the strength of
	 * the bomb 
	 * note: disabling the collider is CRITICAL. Otherwise, physics
	 * are all fucked up and crazy*/
	public void explode(Vector3 origin, float strength)
	{
		exploding = true;
		dropping = false;
		Vector3 dir = strength*(transform.position - origin);
		body.collider2D.enabled = false;
		body.gravityScale = 1;
		body.velocity = dir;	
	}
}
