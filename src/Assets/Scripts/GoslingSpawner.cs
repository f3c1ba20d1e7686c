/*
 * Unless past threshold, spawns a gosling at its position, in a random color or in the color
 * given.
 */
using UnityEngine;

public class GoslingSpawner : Spawner {

	public override void spawn()
	{
		if (!isPastThreshold())
		{
			pFactory.addGosling(transform.position, ColorManager.random());
		}		
	}

	public void spawn(Color color)
	{
		if (!isPastThreshold()) 
		{
			pFactory.addGosling(transform.position, color);
		}
	}
}
