/*
 * Base class for timed spawning. While the grid is running, every spawnTimer seconds it checks
 * whether the board's stack reaches above the container marker and, if it does, sets the game to
 * lost. It then calls spawn, which subclasses override.
 */
using UnityEngine;

public class Spawner : MonoBehaviour {
	public GameObject containerHeight;
	public GridView gridView;
	public PieceFactory pFactory;
    public float spawnTimer = 1.0f;

	private float tickTime = 0;
	private int boardMask; // LayerMask
	
	// Use this for initialization
	void Start ()
    {
		// Bit mask that limits the raycast to colliders on BoardLayer.
		boardMask = 1 << LayerMask.NameToLayer("BoardLayer");
	}
	
	// Update is called once per frame
	void Update ()
	{
		tickTime += Time.deltaTime;
		
		if (tickTime > spawnTimer && gridView.state == GameState.RUNNING)
        {
			// Resetting to zero drops any time left over beyond spawnTimer.
			tickTime = 0;
			if (isPastThreshold())
				gridView.state = GameState.LOST;
			spawn();
		}
	}

	public bool isPastThreshold()
    {
        // Casting straight down from the spawner finds the first board object below it. If that
        // object's y is above the container's y, the stack has overflowed.
        RaycastHit2D hit = Physics2D.Raycast(transform.position, new Vector2(0.0f, -1.0f), Mathf.Infinity, boardMask);
        if (hit.collider != null)
        {
            GameObject thing = hit.collider.gameObject;
            // use y (height) to determine if past threshold (game over)
            if (thing.transform.position.y > containerHeight.transform.position.y)
            {
                return true;
            }
        }

        return false;
    }
    public virtual void spawn() { }
}
