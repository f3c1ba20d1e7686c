/*
 * A colored piece that can fly toward a fixed point or follow another piece. Each flight is a
 * coroutine that steps the position once per frame while the flying flag is set. It clears the
 * flag on arrival or when its target has vanished. The static all() gathers every gosling by tag.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class Gosling : Piece {

	public SelectionManager selectionMgr;
	public Color color;
	public float speed = 1f;
	public bool flying;
	public Rigidbody2D body;
	private float tickTime;

	protected override void Awake()
	{
		base.Awake ();
		type = PieceType.Gosling;
		// Takes the selection manager from its singleton instead of an inspector link.
		selectionMgr = SelectionManager.Instance ();
		body = GetComponent<Rigidbody2D>();
	}

	public static Gosling[] all()
	{
		// Relies on the "Gosling" tag, so an untagged gosling is missed and a tagged object
		// without the component yields null.
		Gosling[] goslings = GameObject.FindGameObjectsWithTag("Gosling").Select(b => b.GetComponent<Gosling>()).ToArray();
		return goslings;
	}

	public void initialize(string name, Color color)
	{
		this.color = color;
		renderer.material.color = color;
		this.name = name;
	}

	public void initialize(Color color)
	{
		this.color = color;
		renderer.material.color = color;
		this.name = "Gosling" + id;
	}

	protected override void Update()
	{
	}

	IEnumerator doFlying(Vector3 destination)
	{
		// MoveTowards never overshoots and returns the target exactly once within one step, so the
		// exact Equals test below ends the flight; at speed 1 and 60 fps each step is about 0.017
		// units.
		while(flying) 
		{
			try
			{
				float step = speed * Time.deltaTime;
				transform.position = Vector3.MoveTowards(transform.position, destination, step);
				
				Vector3 curr = transform.position;
				if(curr.Equals(destination))
				{
					flying = false;
				}
			}
			catch(MissingReferenceException e)
			{
				print(e.StackTrace);
				print (destination);
				// A destroyed object reference during flight stops the flight instead of letting
				// the coroutine fail each frame.
				flying = false;
			}
			yield return 0;
		}

	}

	/* flies towards the given piece, following it
	 * as it moves */
	IEnumerator doFlying(Piece piece)
	{
		while(flying) 
		{
			try
			{
				if(piece == null)
				{
					flying = false;
				}
				// Re-reads the target's position every frame, so the gosling follows a piece that
				// is still falling.
				Vector3 destination = piece.transform.position;
				float step = speed * Time.deltaTime;
				transform.position = Vector3.MoveTowards(transform.position, destination, step);
				
				Vector3 curr = transform.position;
				if(curr.Equals(destination))
				{
					flying = false;
				}
			}
			catch(MissingReferenceException e)
			{
				print(e.StackTrace);
				if(piece != null)
				{
					print (piece);
				}
				flying = false;
			}
			yield return 0;
		}
		
	}
	
	public void flyTo(Vector3 destination)
	{
		// The flag must be set before starting the coroutine, or its loop would exit without
		// moving.
		flying = true;
		StartCoroutine (doFlying (destination));
	}

	public void flyTo(Piece piece)
	{
		flying = true;
		StartCoroutine (doFlying (piece));
	}

	void OnMouseDown(){
	}

	public override void destroy()
	{
	}
}
