/*
 * Runs one pass of match handling as a coroutine. While the player is not selecting, it finds
 * matches, draws them, flags their pieces destroyed, and adds score and battery charges. Long
 * matches are turned into bombs. After a pause, each detonating bomb explodes in turn, and then
 * every flagged piece is removed. The state field records the current phase. The grid is set back
 * to idle at the end whether or not anything ran.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class GameLoop : MonoBehaviour {

	public enum LoopState
	{
		DROPPING,
		WAITINGTODETONATE,
		WAITINGFORSELECT,
		WAITINGFORFLYING,
		INDICATINGMATCHES,
		REMOVINGMATCHES,
		ADDINGEGGS,
	};
	
	public LoopState state;

	/// <summary>
	/// Assigned in Start, so Instance() returns null to callers that run before it.
	/// </summary>
	static GameLoop instance;
	public GridView gridView;
	public Timer timer;
	public SelectionManager selectionMgr;
	public AudioSource audioSource;
	public MatchStat matchStat;
	public MatchFinder matchFinder;
	public float gameSpeed;
	public PieceFactory pFactory;
	public float chainDelay;
	public float indicateDelay;
	public MatchBattery matchBattery;

	void Start(){
		instance = this;
	}

	public static GameLoop Instance(){
		return instance;
	}
	
	public IEnumerator myGameLoop()
	{
		if(selectionMgr.inputState == SelectionManager.InputState.IDLE) 
		{
				indicateMatches();
				yield return new WaitForSeconds(indicateDelay);
				yield return StartCoroutine(waitForDetonate());
				destroyAll();
		}		
		gridView.gridState = GridView.GridState.IDLE;
	}

	public IEnumerator doMatches()
	{
		Egg[] eggs = GameObject.FindGameObjectsWithTag("Matchable").Where(b => b.GetComponent<Piece>().type == PieceType.Egg).Select(b => b.GetComponent<Egg>()).ToArray();
		yield return new WaitForSeconds(chainDelay);
	}

	public void destroyAll()
	{
		// Pieces tagged Matchable but lacking the component yield null, hence the check below.
		Matchable[] matchables = GameObject.FindGameObjectsWithTag("Matchable").Select(b => b.GetComponent<Matchable>()).ToArray();
		for(int i=0; i < matchables.Length; ++i)
		{
			if(matchables[i] != null && matchables[i].destroyed)
			{
				matchables[i].destroy(); 
			}
		}
	}

	void indicateMatches()
	{
		state = LoopState.INDICATINGMATCHES;
		matchFinder.createNeighborGraph();
		List<Match> matches = matchFinder.getAllMatches();
		//draw
		foreach(Matchable matchable in matchFinder.uniqueHash.Values)
		{
			matchable.drawMatch();
			// Flags every piece in any match; the pieces stay in the scene until destroyAll runs
			// after detonations.
			matchable.destroyed = true;
		}

		//do logic

		int runningPoints = 0;
		foreach(Match match in matches)
		{
			matchBattery.charges++;
			//a match of 3 scores once, smaller counts
			//use a minimum multiplier of 1
			int sizeMultiplier = match.list.Count-2;
			if (sizeMultiplier <= 0)
			{
				sizeMultiplier = 1;
			}
			runningPoints += (MatchStat.BASESCORE * sizeMultiplier);


			// no chime for a match that holds a bomb
			if(!match.hasBomb)
			{
				audioSource.clip = gridView.chime;
				audioSource.Play();

				// Matches of five or more make a bomb, placed at the player's last target if there
				// is one; otherwise at the middle piece, so five pieces use index 2.
				if(match.list.Count > 4)
				{
					if(selectionMgr.lastTarget != null)
					{
						Matchable m = selectionMgr.lastTarget;
						makeBomb(match, m);
					}
					else{ 
						int middleIndex = match.list.Count/2;
						Matchable m = match.list[middleIndex];
						makeBomb(match, m);
					}
				}
			}
		}
		// Total points scale with the number of matches: matches of 3 and 4 give (B + 2B) * 2 =
		// 6B.
		runningPoints *= matches.Count;
		matchStat.score += runningPoints;
	}
	
	/* remove the current middle block of a match
	 * replace it with a bomb of the same color */
	void makeBomb(Match match, Matchable m)
	{
		// The piece is hidden and frozen rather than destroyed; it is already flagged destroyed,
		// so destroyAll removes it.
		Vector2 pos = m.transform.position;
		m.renderer.enabled = false;
		m.collider2D.enabled = false;
		m.rigidbody2D.gravityScale = 0;
		Bomb bomb = pFactory.addBombBlock(pos, match.color);
	}

	void scoreMatch(Match match)
	{
		int sizeMultiplier = match.list.Count-2;
		matchStat.score += (MatchStat.BASESCORE * sizeMultiplier);
	}

	IEnumerator waitForDetonate()
	{
		state = LoopState.WAITINGTODETONATE;
		List<Bomb> bombs = matchFinder.findDetonatingBombs();
		// The timer is stopped only if at least one bomb is flagged detonated, but every bomb
		// found is exploded below.
		int numDetonating = bombs.Count( b => b.detonated);
		// 1 or more bombs will detonate
		if (numDetonating > 0)
		{
			// player no longer in control
			timer.timerRunning = false;
		}

		foreach(Bomb bomb in bombs) 
		{
			try
			{
				// Scores the neighbors gathered by the explosion; a destroyed bomb reference is
				// caught so the loop goes on.
				List<Matchable> neighbors = bomb.detonate();
				scoreExplosion(neighbors);
			}
			catch(MissingReferenceException)
			{
				print("couldn't find reference to detonate bomb");
			}
			// Flagged whether or not detonation succeeded, so destroyAll clears it; the chainDelay
			// pause staggers chained explosions.
			bomb.destroyed = true;
			yield return new WaitForSeconds (chainDelay);
		}
		// player back in control
		timer.timerRunning = true;

	}

	void scoreExplosion(List<Matchable> neighbors)
	{
		foreach(Matchable match in neighbors)
		{
			if (match != null)
				{
				// Bombs caught in a blast score a full BASESCORE and eggs a quarter; other types
				// score nothing.
				switch(match.type){
				case PieceType.Bomb:
					matchStat.score += MatchStat.BASESCORE;
					break;
				case PieceType.Egg:
					matchStat.score += (MatchStat.BASESCORE/4);
					break;
				default:
					break;
				}
			}
		}
	}

	IEnumerator waitForSelect()
	{
		state = LoopState.WAITINGFORSELECT;
		if(selectionMgr.selecting)
		{
			// Waits one second only while a selection is in progress; otherwise it finishes at
			// once.
			yield return new WaitForSeconds(1);
		}
	}

}
