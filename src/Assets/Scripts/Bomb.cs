/*
 * A matchable bomb piece. When detonated it spawns an explosion effect and gathers every matchable
 * within its detonation radius. Eggs among them are thrown outward through their grid bodies. It
 * then plays a shared explosion sound, hides itself and returns the gathered pieces so the caller
 * can score them.
 */
using UnityEngine;
using System.Collections.Generic;


public class Bomb : Matchable 
{
	/* detonated is whether the bomb detonated itself
	 * also whether this bomb was explicitly detonated
	 * by selection manager when clicked during a match */
	public bool detonated;

	public float bombStrength;
	public float detonationRadius;
	public AudioClip explosion;
	public AudioSource sound;
	public GameObject explosionVfx;


	protected override void Awake()
	{
		base.Awake ();
		type = PieceType.Bomb;
		matchable = true;
		// Looks the shared audio source up by object name, so a scene without a "BombSound" object
		// throws here on spawn.
		sound = GameObject.Find("BombSound").GetComponent<AudioSource>();
	}


	void OnDrawGizmosSelected() 
	{
		Gizmos.DrawWireSphere(transform.position, detonationRadius);
	}

	public void initialize (Color color)
	{
		name = "Bomb " + id;
		this.color = color;
		renderer.material.color = color;
	}


	/*expels all neighbors outward
	 */
	public List<Matchable> detonate()
	{
		print( "Detonating:" + name);
		explosionVfx = Instantiate(explosionVfx, transform.position, Quaternion.identity) as GameObject;

		List<Matchable> neighbors = getNeighbors();

		foreach (Matchable neighbor in neighbors) 
		{
			// Entries can be null once a neighbor has been destroyed during a chain of
			// detonations.
			if ((neighbor != null))
			{
				switch (neighbor.type) 
				{
				// Only eggs are pushed; other pieces in range, bombs included, stay put but are
				// still returned for scoring.
				case PieceType.Egg:
					Egg egg = (Egg)neighbor;
					egg.gridBody.explode (transform.position, bombStrength);
					break;

				default:
					break;

				}
			}
		}

		sound.clip = explosion;
		sound.Play ();
		// The bomb only hides itself; GameLoop flags it destroyed and its destroyAll removes it
		// later.
		renderer.enabled = false;

		if (matchStar != null)
		{
			matchStar.renderer.enabled = false;
		}

		return neighbors;
	}

	/*explode all neighbors within a circle around
	 * this bomb
	 */
	List<Matchable> getNeighbors()
	{
		List<Matchable> neighbors = new List<Matchable>();
		Vector2 center = new Vector2(transform.position.x, transform.position.y);
		// Any Collider2D in the radius is returned, so pieces without a Matchable component are
		// filtered out below.
		Collider2D[] colliders = Physics2D.OverlapCircleAll(center, detonationRadius);
		foreach (Collider2D collider in colliders) 
		{
			GameObject go = collider.gameObject;
			Matchable match = go.GetComponent<Matchable>();
			if(match != null)
			{
				neighbors.Add(match);
			}
		}
		return neighbors;
	}

}
