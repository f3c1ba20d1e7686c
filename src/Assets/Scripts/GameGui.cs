/*
 * Draws the in-game menus with immediate-mode GUI, scaled from a 273x409 layout to the real
 * screen. It reads and changes GridView's game state: it starts the grid, offers reset on loss,
 * takes a name for a new high score, and offers speed, restart and next-level choices when time is
 * up. It also has a pause menu. The chosen game speed lives in PlayerPrefs and survives level
 * reloads.
 */
using UnityEngine;

public class GameGui : MonoBehaviour {

	public GUISkin skin;
	public GridView gridView;
	public float gameSpeed;
	public MatchStat matchStat;
	public bool displayLost;

	float midW;
	float midH;
	float originalWidth;
	float originalHeight;
	Vector3 scale;
	string playerName;

	public static GameGui Instance { get; private set; }

	void Awake(){
		// Reference resolution that every rect below is laid out in before scaling.
		originalWidth = 273;
		originalHeight = 409;
		print(gameSpeed);
		//check for configured speed
		if(!PlayerPrefs.HasKey("gameSpeed"))
		{
			// First run stores a default of 2 so later loads and the Faster/Slower buttons have a
			// value to work from.
			gameSpeed = 2.0f;
			PlayerPrefs.SetFloat("gameSpeed", gameSpeed);
		}
		else
		{
			gameSpeed = PlayerPrefs.GetFloat("gameSpeed");
		}
		playerName = "Your Name Here";
	}

	// Use this for initialization
	void Start () {
	
	}

	void OnGUI(){

		// Screen.width is an int divided by a float, so the division is fractional: a
		// 546-pixel-wide screen gives a scale of 2.
		scale.x = Screen.width/originalWidth; // calculate hor scale
		scale.y = Screen.height/originalHeight; // calculate vert scale
		scale.z = 1;
		
		var svMat = GUI.matrix; // save current matrix
		// substitute matrix - only scale is altered from standard
		GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, scale);

		// Set midpoints
		midW = originalWidth/2;
		midH = originalWidth/2;

		float boxWidth = 200;
		float boxHeight = 180;
		// Centers the box horizontally: 136.5 - 100 = 36.5.
		float xDif = midW - boxWidth/2;
		float yDif = midH - boxHeight/2;

		GUI.skin = skin;

		//Distance from right and top
		float buttonW = originalWidth - originalWidth*.1f - 100;
		float buttonH = originalHeight * .01f;
		// Drawn before the switch, so the Menu button appears in every state.
		if(GUI.Button(new Rect(buttonW, buttonH, 100, 32), "Menu"))
		{
			gridView.state = GameState.MENU;
		}
		// Shows Game State
		switch (gridView.state) {

			case GameState.START:
				if(GUI.Button(new Rect(midW-135,midH,270,128), 
				   "Click To Begin\n"+
				   "The Goose will move forward every second,\n"+
				   "creating goslings.\n"+
				   "Click on a gosling, then on an\n egg to change it's color\n"+
				   "Match 3 to make the eggs disappear.\n"+
				   "See how fast you can be!\n"))
				{
					print("Start clicked");
					// The speed is pushed into the game loop before initialize so the loop starts
					// at the configured pace.
					gridView.gameLoop.gameSpeed = gameSpeed;
					gridView.initialize();
				}
				break;
			case GameState.LOST:
				if(GUI.Button(new Rect(midW-50,midH,100,32),"You Lost!\nClick To Reset"))
				{
					print("Lost clicked");
					reloadLevel();
				}
				break;
			case GameState.NEW_HIGHSCORE:
				// Truncates the score so the same integer is shown and stored.
				int playerScore = (int)matchStat.score;
				string text = "You made a \nnew high score!\n" + playerScore+"\n"+"Enter your name:";
				GUI.Box(new Rect(xDif, yDif, boxWidth, boxHeight), text);

				//username field
				playerName = GUI.TextField(new Rect(xDif+10, yDif+110, 170, 20), playerName, 10);

				if(GUI.Button(new Rect(xDif+10,yDif+130, 170, 40), "Submit")) 
				{
					// Adds the score, then saves the whole high-score table as JSON under one key.
					HighScores.add(new Score(playerName, playerScore));
					PlayerPrefs.SetString("HighScores", HighScores.toJson());
					gridView.state = GameState.TIMEUP;
				}

				break;
			case GameState.TIMEUP:
				string text1 = "Times Up!\nScore:"+matchStat.score;
				GUI.Box(new Rect(xDif, yDif, boxWidth, boxHeight+40), text1);
				if(GUI.Button(new Rect(xDif+10,yDif+80, 170, 40), "Faster")) 
				{
					// Saved before reloading, because the reloaded scene's Awake reads the speed
					// back from PlayerPrefs.
					gameSpeed -= .1f;
					PlayerPrefs.SetFloat("gameSpeed", gameSpeed);
					reloadLevel();
				}
				if(GUI.Button(new Rect(xDif+10,yDif+120, 170, 40), "Restart")) 
				{
					reloadLevel();
				}
				if(GUI.Button(new Rect(xDif+10,yDif+160, 170, 40), "Next Level")) 
				{
					nextLevel();
				}
				if(GUI.Button(new Rect(xDif+10,yDif+200, 170, 40), "Slower")) 
				{
					gameSpeed += .1f;
					PlayerPrefs.SetFloat("gameSpeed", gameSpeed);
					reloadLevel();
				}
				break;
			case GameState.MENU:
				GUI.Box(new Rect(xDif, yDif, boxWidth, boxHeight), "Options");
				
				if(GUI.Button(new Rect(xDif+10,yDif+40, 170, 40), "Main Menu")) 
				{
					Application.LoadLevel("mainMenu");
				}
				if(GUI.Button(new Rect(xDif+10,yDif+80, 170, 40), "Resume")) 
				{
					gridView.state = GameState.RUNNING;
				}
				if(GUI.Button(new Rect(xDif+10,yDif+120, 170, 40), "Restart")) 
				{
					reloadLevel();
				}
				break;
		}

		// Restores the saved matrix so GUI drawn by other scripts is not scaled.
		GUI.matrix = svMat; // restore matrix
	}

	void reloadLevel()
	{
		Application.LoadLevel(Application.loadedLevel);
	}

	/*goes to the next level
	 for now the game has 4 levels that
	 cycle*/
	void nextLevel()
	{
		// Despite its name this holds the current level index; indices above 3 wrap to 0, so level
		// 3 leads to 0 and level 1 leads to 2.
		int nextLevel = Application.loadedLevel;
		int levelCount = nextLevel + 1;
		if(levelCount > 3)
		{
			Application.LoadLevel(0);
		}
		else
		{
			Application.LoadLevel(levelCount);
		}
	}

	// Update is called once per frame
	void Update () {

	}

	/// <summary>
	/// MonoBehaviour.print is static, so this lets static code log without an instance.
	/// </summary>
	public static void printForMe(string s){
		print(s);
	}
}
