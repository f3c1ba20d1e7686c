/*
 * Unless past threshold, asks the piece factory whether the next piece is a bomb and spawns a bomb
 * or an egg at its position.
 */
using UnityEngine;

public class EggSpawner : Spawner {

	public override void spawn()
	{
		if (!isPastThreshold())
		{
			if(pFactory.isBomb())
			{
				pFactory.addBomb(transform.position);
			}
			else
			{
				pFactory.addEgg(transform.position);
			}

		}		
	}
}
