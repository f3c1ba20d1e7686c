/*
 * Spawns pieces by instantiating prefabs from Resources at the given position. Each method takes
 * the piece component from the new object and initializes its color, using ColorManager.random
 * when no color is passed in. Each method relies on its prefab carrying the component it fetches.
 * isBomb rolls the chance for spawning a bomb.
 */
using UnityEngine;

public class PieceFactory : MonoBehaviour {
	/// <summary>
	/// A single static generator is shared by all factories.
	/// </summary>
	private static System.Random rand = new System.Random();

	public float bombChance;
	
	public Egg addEgg(Vector3 pos) {
		GameObject egg = Instantiate (Resources.Load("Prefabs/Egg"), pos, Quaternion.identity) as GameObject;
		Egg eggPiece = egg.GetComponent<Egg>();
		eggPiece.initialize(ColorManager.random());
		return eggPiece;
	}
	
	public Egg addEggBlock(Vector3 pos) {
		GameObject block = Instantiate (Resources.Load("Prefabs/EggBlock"), pos, Quaternion.identity) as GameObject;
		Egg eggPiece = block.GetComponent<Egg>();
		eggPiece.initialize(ColorManager.random());
		return eggPiece;
	}
	
	public Bomb addBomb(Vector3 pos) {
		return addBomb(pos, ColorManager.random());
	}
	
	public Bomb addBomb(Vector3 pos, Color color) {
		GameObject bomb = Instantiate(Resources.Load("Prefabs/Bomb"), pos, Quaternion.identity) as GameObject;
		Bomb bombPiece = bomb.GetComponent<Bomb>();
		bombPiece.initialize(color);
		return bombPiece;
	}
	
	public Bomb addBombBlock(Vector3 pos, Color color) {
		GameObject bombBlock = Instantiate(Resources.Load("Prefabs/BombBlock"), pos, Quaternion.identity) as GameObject;
		Bomb bombPiece = bombBlock.GetComponent<Bomb>();
		bombPiece.initialize(color);
		return bombPiece;
	}
	
	/// <summary>
	/// The Vector2 position converts to a Vector3 with z set to 0.
	/// </summary>
	public Bomb addBigBomb(Vector2 pos, Color color) {
		GameObject bomb = Instantiate(Resources.Load("Prefabs/BigBomb"), pos, Quaternion.identity) as GameObject;
		Bomb bombPiece = bomb.GetComponent<Bomb>();
		bombPiece.initialize(color);
		return bombPiece;
	}
	
	public bool isBomb() {
		// Next(100) returns 0 to 99, and <= includes the bound. A bombChance of 10 passes on 11 of
		// 100 values, a bombChance of 0 still passes on 1 of 100, and any value of 99 or more
		// always passes.
		if(rand.Next(100) <= bombChance) {
			return true;
		}
		return false;
	}
	
	public Gosling addGosling(Vector3 pos, Color color) {
		GameObject gosling = Instantiate(Resources.Load("Prefabs/Gosling"), pos, Quaternion.identity) as GameObject;
		Gosling goslingPiece = gosling.GetComponent<Gosling>();
		goslingPiece.initialize(color);
		return goslingPiece;
	}
	
	public BombGosling addBombGosling(Vector3 pos, Color color) {
		GameObject gosling = Instantiate(Resources.Load("Prefabs/BombGosling"), pos, Quaternion.identity) as GameObject;
		BombGosling goslingPiece = gosling.GetComponent<BombGosling>();
		goslingPiece.initialize(color);
		return goslingPiece;
	}	
	
}
