/*
 * A power that needs a charge. Each frame it compares the battery's charge count with the required
 * amount and copies the result into the animator's "charged" flag. A click while charged gives
 * every object tagged Matchable a random color, in both its field and its material, and then
 * spends the required charges.
 */
using UnityEngine;
using System.Linq;

public class RandomizePower : MonoBehaviour
{
    public MatchBattery matchBattery;
    public bool charged;
	public int chargesRequired = 25;
    private Animator anim;

	void Start ()
	{
        anim = GetComponent<Animator>();
	}

	void Update ()
	{
        if (matchBattery.charges >= chargesRequired)
        {
            charged = true;
            anim.SetBool("charged", charged);
        }
        else
        {
            charged = false;
            anim.SetBool("charged", charged);
        }
	}
    void OnMouseDown()
    {
		if (charged)
		{

            Matchable[] matchables = GameObject.FindGameObjectsWithTag("Matchable").Select(b => b.GetComponent<Matchable>()).ToArray();
            foreach (Matchable m in matchables)
            {
                m.color = ColorManager.random();
                m.gameObject.renderer.material.color = m.color;
            }
            // With the default of 25, a battery at 30 charges is left with 5 after a click.
            matchBattery.charges -= chargesRequired;
		}
    }
}
