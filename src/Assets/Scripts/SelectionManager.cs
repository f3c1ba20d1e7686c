/*
 * Handles recoloring in two steps through a scene-wide singleton that is set in Awake. Selecting a
 * gosling stores it as the pending source and clears the previous gosling's "selected" animation.
 * A later piece selection copies that gosling's material color onto the piece, as long as the
 * piece is unmatched, has a grid body and is not exploding.
 */
using UnityEngine;

public class SelectionManager : MonoBehaviour {

	public enum InputState {IDLE, GOSLINGCHANGECOLOR, GOSLINGADDBOMB};
    public InputState inputState;
	static SelectionManager instance;
	
	public PieceFactory pFactory;
	public GridView gridView;
    public GameLoop gameLoop;

    public GoslingPower myGosling;
    public Matchable lastTarget, target;

    public bool selecting;
    public bool waitingForFlying;

	// Use this for initialization
	void Awake ()
	{
		instance = this;
	}
	
	void Start ()
	{
        gameLoop = gridView.gameLoop;
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
	
	public static SelectionManager Instance ()
	{
		return instance;
	}

    /// <summary>
    /// Clears both the pending gosling and the target, so the next piece click recolors nothing
    /// until a gosling is chosen again.
    /// </summary>
    public void disengage()
    {
        myGosling = null;
        target = null;
    }

    public void deselect(GoslingPower piece)
    {
        // Only the pending gosling releases the selection; deselecting any other gosling leaves
        // the state as it is.
        if (piece.Equals(myGosling))
            disengage();
    }


	public void select (GoslingPower piece)
    {
        selecting = true;
        if (myGosling != null)
        {
            myGosling.anim.SetBool("selected", false);
        }
		myGosling = piece;
	}

	public void select (Matchable piece)
	{
        if (!piece.matched && piece.gridBody != null && !piece.gridBody.exploding)
        {
            target = piece;
            // Without a pending gosling, the piece is only stored as the target and no color
            // changes.
            if (myGosling != null)
            {     
                target.select();
                target.color = myGosling.renderer.material.color;
                target.gameObject.renderer.material.color = target.color;
                selecting = false;
                lastTarget = target;
                print("target selected:" + target.name);
                target.anim.SetBool("selected", false);
                myGosling.anim.SetBool("selected", false);
                disengage();
            }
        }
        else
            disengage();
	}
	
}
