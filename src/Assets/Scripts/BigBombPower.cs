/*
 * Each frame, sets the charged flag and its animator bool from the match battery's charge count; a
 * click while charged spawns a big bomb in a random color at the origin and spends the charges.
 */
using UnityEngine;

public class BigBombPower : MonoBehaviour
{

	public MatchBattery matchBattery;
	public PieceFactory pFactory;
	public bool charged;
	public int chargesRequired = 25;

	Animator anim;

	// Use this for initialization
	void Start ()
	{
		anim = GetComponent<Animator> ();
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (matchBattery.charges >= chargesRequired) {
			charged = true;
			anim.SetBool ("charged", charged);
		}
		else
		{
			charged = false;
			anim.SetBool ("charged", charged);
		}
	}

	void OnMouseDown(){
		if(charged)
		{
			pFactory.addBigBomb(new Vector2(0,0), ColorManager.random());
			// Subtracts rather than zeroing, so extra charges carry over: 30 charges with 25
			// required leaves 5.
			matchBattery.charges -= chargesRequired;
		}
	}
}
