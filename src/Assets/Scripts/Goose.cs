using UnityEngine;
using System.Collections.Generic;

public class Goose : Piece {

	public float collisionRadius = 0.8f;
	public float frontDetectLength = 1.3f;
	public bool moved;
	public bool dead;
	private List<Matchable> neighbors;
	public float angleToFront;
	public GameObject front;
	public GameObject rightBoundry;
	public Vector3 spawn;
	public GameObject goslingSpawn;
	public PieceFactory pFactory;
	private int combinedMask;

	protected override void Awake()
	{
		base.Awake ();
		type = PieceType.Goose;
		moved = false;
		int boardLayer = 1 << LayerMask.NameToLayer("BoardLayer");
		int boundryLayer = 1 << LayerMask.NameToLayer("Boundry");
		combinedMask = boardLayer | boundryLayer;
	}

	protected override void Start()
	{
		base.Start ();
		neighbors = new List<Matchable>();
		spawn = transform.position;
	}

	protected override void Update()
	{

	}

	/* finds all objects around me within collisionRadius
	 * if they are of type matchable add them to local neighbors list
	 * Relies on collider set up properly on goose as a trigger
	 * @return void*/
	void getNeighbors()
	{
		neighbors.Clear ();
		Vector2 center = new Vector2(transform.position.x, transform.position.y);
		Collider2D[] colliders = Physics2D.OverlapCircleAll(center, collisionRadius);
		foreach (Collider2D collider in colliders) 
		{
			GameObject go = collider.gameObject;
			Matchable piece = go.GetComponent<Matchable>();
			if(piece != null)
			{
				// only want stuff infront of us, not above./below
				Vector3 localPosition = transform.InverseTransformPoint(piece.transform.position);
				// Keeps pieces ahead along the goose's local x axis whose local y is under 0.3.
				if(localPosition.x > 0 && localPosition.y < .3)
				{
					neighbors.Add(piece);
				}
			}
		}
	}

	/* finds the closest neighbor matchable object to my position
	 * @return Matchable */
	Matchable getInFront()
	{
		getNeighbors ();
		// Starts above any reachable distance. With no neighbors, null is returned.
		float min = 1000;
		Matchable closest = null;
		foreach(Matchable obj in neighbors)
		{
			float candidate = Vector3.Distance(transform.position, obj.transform.position);
			if(candidate < min)
			{
				min = candidate;
				closest = obj;
			}
		}
		return closest;
	}


	private GameObject getAtSpawn()
	{
		Vector2 pos = new Vector2(spawn.x, spawn.y);
		Vector2 direction = new Vector2 (transform.right.x, transform.right.y);
		// A ray of length 1 from spawn along the current facing, limited to the board and boundary
		// layers.
		RaycastHit2D hitInfo = Physics2D.Raycast (pos, direction, 1f, combinedMask);
		
		
		if(hitInfo.collider != null)
		{
			return hitInfo.collider.gameObject;
		}
		else
		{
			return null;
		}
	}

	/* moves goose forward. If a matchable object lies in front,
	 * the goose moves towards it and collects it as a gosling;
	 * collected eggs and bombs are destroyed.
	 *
	 * Once past the right boundry the goose collects whatever lies
	 * at its spawn and returns there*/
	public void forward(float deltaTime)
	{
		if(dead)
		{
			return;
		}

		// One world unit per second. For example, a deltaTime of 0.02 gives 0.02 units.
		float step = 1f * deltaTime;
		Matchable nextObject = getInFront ();
		Vector3 destination;
		if(nextObject != null)
		{
			Piece piece = nextObject.GetComponent<Piece>();
			// Keeps the goose's own y, so it moves only horizontally toward the piece.
			destination = new Vector3(piece.transform.position.x, transform.position.y, 0);
			transform.position =  Vector3.MoveTowards(transform.position, destination, step);
			// The piece is collected in the same call the move starts, before the goose reaches
			// it.
			collectNeighbor (piece);
		}
		else
		{
			destination = transform.TransformPoint(1, 0, 0);
			transform.position = Vector3.MoveTowards (transform.position, destination, step);
			// Searches again after the step, so a piece that came into range this frame is
			// collected now.
			nextObject = getInFront();
			if(nextObject != null)
			{
				Piece piece = nextObject.GetComponent<Piece>();
				collectNeighbor(piece);
			}
		}

		// check if object reaches right boundry of the screen
		if(transform.position.x > rightBoundry.transform.position.x)
		{
			print ("Returning to spawn!");
			// Probes at spawn before teleporting, so whatever sits there is collected rather than
			// overlapped.
			GameObject obj = getAtSpawn();
			if(obj != null)
			{
				Piece collect = obj.GetComponent<Piece>();
				collectNeighbor(collect);
			}
			transform.position = spawn;
		}
		moved = true;
	}

	private void collectNeighbor(Piece neighbor){
		if(neighbor != null)
		{
			switch(neighbor.type)
			{
			case PieceType.Egg:
				// The gosling is built before destroy, while the piece's color is still readable.
				addGosling((Egg)neighbor);
				print ("Goose Collect Egg Destroy" );
				neighbor.destroy ();
				break;

			case PieceType.Bomb:
				addGosling((Bomb)neighbor);
				neighbor.destroy ();
				break;

			default:
				break;
			}

		}
	}

	/* uses pieceFactory to create a gosling
	 * at the gosling spawn location */
	void addGosling (Matchable obj)
	{
		Vector3 spawn = goslingSpawn.transform.position;

		Gosling gosling = createGoslingGameObject (obj, spawn);
	}

	Gosling createGoslingGameObject(Matchable obj, Vector3 pos)
	{
		//check the type of matchable
		switch(obj.type)
		{
			case PieceType.Bomb:
				Gosling bombBlock = pFactory.addBombGosling(pos, obj.color);
				return bombBlock;
			default:
				Gosling egg = pFactory.addGosling(pos, obj.color);
				return egg;
		}
	}

	public override void destroy()
	{
		// Set before base.destroy so later forward calls return at once.
		dead = true;
		base.destroy();
	}
}
