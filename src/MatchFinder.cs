/*
 * Finds connected groups of same-colored pieces tagged "Matchable". createNeighborGraph links
 * every piece to those inside its collision circle. checkMatching walks those links breadth-first,
 * following only pieces that share the source's color. getAllMatches keeps the groups with at
 * least matchThreshold members and records their pieces in uniqueHash. findDetonatingBombs then
 * starts from the bombs in those groups and chains through bombs within detonation range. The
 * graph has to be rebuilt after pieces spawn or move, and findDetonatingBombs reads the uniqueHash
 * left by the latest getAllMatches.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using System;


public class MatchFinder : MonoBehaviour {
	
	public enum EditorState {
		SHOWSELECTED = 0,
		SHOWALL
	};

	public EditorState editorState;
	
	public Matchable[] all;
	public Dictionary<Matchable, List<Matchable>> neighborGraph;
	public Dictionary<int, Matchable> uniqueHash;

	public GameObject selected;

	public int matchThreshold;
	
	// Use this for initialization
	void Start () {
		all = GameObject.FindGameObjectsWithTag("Matchable").Select(b => b.GetComponent<Matchable>()).ToArray();
		neighborGraph = new Dictionary<Matchable, List<Matchable>>();
		uniqueHash = new Dictionary<int, Matchable>();
	}
	
	void OnDrawGizmos() {
		Gizmos.color = Color.black;
		if(selected != null && editorState == EditorState.SHOWSELECTED) {
			
			Matchable m = selected.GetComponent<Matchable>();
			if(m != null) {
				// The indexer throws if the selected piece was not in the last graph built.
				List<Matchable> neighbors = neighborGraph[m];
				foreach(Matchable mm in neighbors) {
					Gizmos.DrawLine(m.transform.position, mm.transform.position);
				}
			
				List<Matchable> matches = checkMatching(m);
				foreach(Matchable mg in matches) {
					Gizmos.DrawWireSphere(mg.transform.position, m.gridBody.collisionRadius);
				}
			}
		}

		if(editorState == EditorState.SHOWALL) {
			foreach(Matchable mm in neighborGraph.Keys) {
				List<Matchable> matches = checkMatching(mm);
				foreach(Matchable mg in matches) {
					Gizmos.color = mm.color;
					Gizmos.DrawWireSphere(mg.transform.position, mm.gridBody.collisionRadius);
				}
			}
		}
	}
	
	public List<Match> getAllMatches() {
		// The color map in checkMatching is filled from this fresh list, so a graph neighbor
		// missing from it would fail the lookup.
		Matchable[] all = GameObject.FindGameObjectsWithTag("Matchable").Select(b => b.GetComponent<Matchable>()).ToArray();
		List<Match> masterList = new List<Match>();
		uniqueHash.Clear();

		foreach(Matchable mm in neighborGraph.Keys) {
			// A piece already in an earlier group is not used as a new starting point. With a
			// threshold of 3 and a red chain A-B-C, seeding from A finds all three, and B and C
			// are skipped.
			if(!uniqueHash.ContainsKey(mm.id)) {
				List<Matchable> matched = checkMatching(mm, all);
				if(matched.Count >= matchThreshold) {
					masterList.Add(new Match(matched));
					
					foreach(Matchable um in matched) {
						if(!uniqueHash.ContainsKey(um.id)) {
							uniqueHash.Add(um.id, um);
						}
					}
				}
			}
		}
		return masterList;
	}
	
	public void createNeighborGraph() {
		all = GameObject.FindGameObjectsWithTag("Matchable").Select(b => b.GetComponent<Matchable>()).ToArray();
		
		if(all != null) {
			neighborGraph.Clear();
 			try { // add all nodes to the dictionary first, since other nodes might refer to a node that isnt added yet
				foreach (Matchable m in all) {
					neighborGraph.Add(m, new List<Matchable>());
				}
				
				foreach (Matchable m in all) {
					getNeighbors(m);
				}
			} catch (ArgumentNullException ane) { throw; }
		}
	}

	private void getNeighbors(Matchable m) {
		// clear any prevoius list
		List<Matchable> clearedList =  neighborGraph[m];
		clearedList.Clear();
		
		GridBody body = m.gridBody;
		
		Vector2 mPos = new Vector2(m.transform.position.x, m.transform.position.y);
		// The circle can hit the piece's own collider, so m may list itself. The search ignores
		// this because the source is already marked.
		Collider2D[] neighbors = Physics2D.OverlapCircleAll(mPos, body.collisionRadius);
		if(neighbors != null) {
			foreach(Collider2D n in neighbors) {
				GameObject neighborObj = n.gameObject;
				Matchable neighborComponent = neighborObj.GetComponent<Matchable>();
				
				if(neighborComponent != null) {
					clearedList.Add(neighborComponent);
				}
			}
		}
		
		neighborGraph[m] = clearedList;
	}
	
	/// <summary>
	/// WHITE means unvisited, GREY means queued and BLACK means finished. The source is always in
	/// the result, so a lone piece yields a count of 1.
	/// </summary>
	private List<Matchable> checkMatching(Matchable source, Matchable[] set) {
		Dictionary<Matchable, GraphColor> vertexColorMapping = new Dictionary<Matchable, GraphColor>();
		List<Matchable> returnList = new List<Matchable>();
		Queue<Matchable> bfsQueue = new Queue<Matchable>();
		
		foreach(Matchable m in set) { 
			vertexColorMapping.Add(m, GraphColor.WHITE);
		}
		
		vertexColorMapping[source] = GraphColor.GREY;
		returnList.Add(source);
		bfsQueue.Enqueue(source);

		while(bfsQueue.Count > 0) {
			Matchable tip = bfsQueue.Peek();

				foreach(Matchable m in neighborGraph[tip]) {
					if(vertexColorMapping[m] == GraphColor.WHITE && m.color == source.color) {
						returnList.Add(m);
						vertexColorMapping[m] = GraphColor.GREY;
						bfsQueue.Enqueue(m);
					}
				}
				bfsQueue.Dequeue();
				vertexColorMapping[tip] = GraphColor.BLACK;
			}
			return returnList;
		}

	private List<Matchable> checkMatching(Matchable source) {
		Matchable[] all = GameObject.FindGameObjectsWithTag("Matchable").Select(b => b.GetComponent<Matchable>()).ToArray();
		return checkMatching(source, all);
	}

	/// <summary>
	/// Seeds are the bombs in the last round's matches. The detonated flag stops any bomb from
	/// being queued twice. If A is matched, B lies within A's radius and C lies only within B's,
	/// the result is A, B, C.
	/// </summary>
	public List<Bomb> findDetonatingBombs() {
		List<Bomb> returnList = new List<Bomb>();
		foreach(Matchable m in uniqueHash.Values) {
				if(m.type == PieceType.Bomb) {
						Bomb bomb = (Bomb) m;
						bomb.detonated = true;
						returnList.Add(bomb);
				}
		}					
		
		Queue<Bomb> bfsQueue = new Queue<Bomb>();
		foreach(Bomb b in returnList) {
			bfsQueue.Enqueue(b);
		}
		
		while(bfsQueue.Count > 0) {
			Bomb source = bfsQueue.Peek();
			try {
				foreach(Bomb bomb in getBombsInRadius(source)) {

					if(!bomb.detonated) {
						bomb.detonated = true;
						returnList.Add(bomb);
						bfsQueue.Enqueue(bomb);
					}
				}
			} catch(MissingReferenceException e) {
				print ("Missing Reference Exception");
				print (e.StackTrace);
			}			
			bfsQueue.Dequeue();
		}
		return returnList;
	}

	private List<Bomb> getBombsInRadius(Bomb b) {
		List<Bomb> matchedBombs = new List<Bomb>();
		Vector2 bPos = new Vector2(b.transform.position.x, b.transform.position.y);
		// This uses the bomb's detonationRadius, not the collisionRadius used for the neighbor
		// graph.
		Collider2D[] bombs = Physics2D.OverlapCircleAll(bPos, b.detonationRadius);
		foreach(Collider2D bomb in bombs) {
			GameObject bombObj = bomb.gameObject;
			Bomb bombComponent = bombObj.GetComponent<Bomb>();
			if(bombComponent != null ) {
				matchedBombs.Add(bombComponent);
			}
		}
		return matchedBombs;
	}
	
}
