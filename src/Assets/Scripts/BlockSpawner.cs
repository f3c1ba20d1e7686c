/*
 * Spawns an egg block, not an egg or bomb, unless past threshold.
 */
using UnityEngine;

public class BlockSpawner : EggSpawner {

	public override void spawn()
	{
		if (!isPastThreshold())
		{
			pFactory.addEggBlock(transform.position);
		}	
	}
}
