/*
 * Runs one timed game session. While the state is RUNNING, Update moves the goose forward each
 * time the accumulated frame time passes gameLoop.gameSpeed, and it starts the match-loop
 * coroutine whenever the grid is IDLE and not paused. Once the timer passes gameTime, Update stops
 * the timer and checks the score against the stored high scores to pick the end state. initialize
 * must be called to enter RUNNING, and instance is only set in Start.
 */
using UnityEngine;

public class GridView : MonoBehaviour {
	public static GridView instance;
	
	public GameLoop gameLoop;
	public Goose goose;
	public SelectionManager selectionMgr;
	public Timer timer;
	public Notifications notifications;
	public MatchStat matchStat;
	public GameState state;
	public enum GridState {
		PAUSED = 0,
		MATCHING = 1,
		IDLE = 2
	}

	public GridState gridState;
	public float tickTime;
	public float gameTime;
	public bool pauseGameLoop;
	
	public AudioClip chime;
	public AudioClip explosion;
	public AudioClip click;

	void Awake () {
	}

	// Use this for initialization
	void Start () {
		instance = this;
		state = GameState.START;
	}
	
	// Update is called once per frame
	void Update () {
		if(state == GameState.RUNNING) {
			tickTime += Time.deltaTime;
			// The accumulator is reset to 0 rather than reduced by gameSpeed, so leftover time is
			// dropped: with gameSpeed 0.5 and 0.3 s frames, the ticks fall at 0.6, 1.2 and so on.
			if(tickTime > gameLoop.gameSpeed) {
				tickTime = 0;
				goose.forward(1f);
			}
			if(gridState == GridState.IDLE && !pauseGameLoop) {
				StartCoroutine(gameLoop.myGameLoop());
				// Marking the grid MATCHING right after launching the coroutine stops a second
				// loop from starting until gridState returns to IDLE.
				gridState = GridState.MATCHING;
			} else if(pauseGameLoop) {
				
			}
			
			if( isVictory() ) {
				timer.endTimer();
				int score = (int) matchStat.score;
				// Without stored scores the list is empty, so isHighScore returns true for any
				// score.
				if(PlayerPrefs.HasKey ("HighScores")) {
					string scoreString = PlayerPrefs.GetString("HighScores");
					HighScores.loadJson(scoreString);
				}
				else {
					HighScores.scores = new System.Collections.Generic.List<Score>();
				}
				
				if(HighScores.isHighScore(score)) {
					state = GameState.NEW_HIGHSCORE;
				} else {
					state = GameState.TIMEUP;
				}
			}
		}
	}
	
	bool isVictory() {
		if(timer.currentTime > gameTime ) {
			return true;
		}
		return false;
	}
	
	
	public static GridView Instance() {
		return instance;
	}
	
	public void initialize() {
		// Entering RUNNING with an IDLE grid makes the next Update launch the match loop.
		timer.beginTimer();
		state = GameState.RUNNING;
		gridState = GridState.IDLE;
	}
	

}
