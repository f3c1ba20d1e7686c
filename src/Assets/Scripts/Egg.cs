using UnityEngine;

public class Egg : Matchable 
{
	protected override void Awake()
	{
		base.Awake ();
		type = PieceType.Egg;
		matchable = true;
		renderer.material.color = color;
	}

	protected override void Update()
	{
		base.Update ();
		name = "Egg " + id;
	}

	public void initialize (Color color)
	{
		name = "Egg " + id;
		this.color = color;
		renderer.material.color = color;
	}

	/*for setting colors in editor color does not update
	 * on the gameObj unless we create a new material
	 * bug with unity*/
	public void initializeInEditor (Color color)
	{
		name = "Egg:" + transform.position.x + "," + transform.position.y;
		this.color = color;
		Material eggMaterial = new Material (renderer.sharedMaterial);
		eggMaterial.color = color;
		renderer.sharedMaterial = eggMaterial;
	}

	public override void destroy()
	{
		if (matchStar != null)
		{
			Destroy(matchStar.gameObject);
		}
		base.destroy ();
	}
}
