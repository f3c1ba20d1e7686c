/*
 * A gosling that adds itself to a static list on Awake and removes itself in destroy before the
 * base teardown. Its per-frame update and its click handler do nothing.
 */
using UnityEngine;
using System.Collections.Generic;

public class BombGosling : Gosling {

	public static IList<BombGosling> all = new List<BombGosling>();

	protected override void Awake()
	{
		base.Awake ();
		type = PieceType.BombGosling;
		BombGosling.all.Add (this);
	}

	protected override void Update()
	{

	}

	void OnMouseDown()
	{

	}

	public override void destroy()
	{
		BombGosling.all.Remove (this);
		base.destroy ();
	}
}
