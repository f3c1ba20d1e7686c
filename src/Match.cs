/*
 * Collects the pieces of one match and records whether any of them is a bomb. From the third piece
 * on, it keeps the midpoint of the first and last pieces' positions and the color of the most
 * recently added piece.
 */
using UnityEngine;
using System.Collections.Generic;

public class Match {
	public List<Matchable> list = new List<Matchable>();
	public Vector3 center;
	public Color color;
	public bool hasBomb;
	public Match(List<Matchable> list) {
		foreach (Matchable obj in list) {
			add(obj);
		}
	}
	
	public Match() {}
	
	public void add(Matchable obj) {
		list.Add(obj);
		
		if(obj.type == PieceType.Bomb) {
			hasBomb = true;
		}
		
		
		// With fewer than three pieces, center and color keep their default values.
		if(list.Count > 2) {
			Matchable start = list[0];
			Matchable end = list[list.Count - 1];
			float cx = (start.transform.position.x + end.transform.position.x)/2.0f;
			float cy = (start.transform.position.y + end.transform.position.y)/2.0f;
			center = new Vector3(cx, cy, 0);
			color = obj.color;	
		}
	}
}
