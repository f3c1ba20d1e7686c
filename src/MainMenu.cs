/*
 * Draws an IMGUI menu whose current screen is chosen by state. Buttons switch between the main,
 * options, sound, resolution and high-score screens, change the window size, flip the sound
 * settings in PlayerPrefs, load scene 1 or quit. All layout runs in a 273-wide reference space
 * that OnGUI scales to the screen width.
 */
using UnityEngine;

public class MainMenu : MonoBehaviour {
	public Texture playImg;
	public Texture quitImg;
	public GUISkin skin;
	
	private float midW;
	private float midH;
	private float yOffset;
	public float originalWidth;
	public float originalHeight;
	private Vector3 scale;
	public enum MainMenuState {
		MAIN = 0,
		SOUND = 1,
		OPTIONS = 2,
		HIGH_SCORES = 3,
		SCREEN_RESOLUTION = 4
	}
	
	public MainMenuState state;
	
	// Use this for initialization
	void Awake () {
		// Screens narrower than 540 px get a 320x480 window, and all others get 640x960.
		if(Screen.currentResolution.width < 540) {
			Screen.SetResolution(320, 480, false);
		} else {
			Screen.SetResolution(640, 960, false);
		}
		
		// Defaults are written only when the keys are missing, so a setting the player changed
		// carries over to later runs.
		if(!PlayerPrefs.HasKey("musicEnabled")) {
			PlayerPrefs.SetInt ("musicEnabled", 1);
		}
		if(!PlayerPrefs.HasKey("soundEnabled")) {
			PlayerPrefs.SetInt ("soundEnabled", 1);
		}
	}

	void Start() {
		originalWidth = 273.0f;
		originalHeight = 409.0f;
	}
	
	void OnGUI() {
		// Both axes use the width ratio, so the layout keeps its shape. On a 640-wide screen the
		// factor is about 2.34.
		scale.x = Screen.width / originalWidth;
		scale.y = Screen.width / originalWidth;
		scale.z = 1.0f;
		Matrix4x4 svMat = GUI.matrix;
		GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, scale);
			drawGui ();
		GUI.matrix = svMat;
	}
	
	public void drawGui() {
		// 136 is roughly half the 273 reference width, which makes midH 204. Each button row sits
		// at midH + h*offset + yOffset. With 40-pixel-high images the rows fall at 154, 194, 234
		// and 274.
		midW = 136f;
		midH = midW * 3 / 2;
		yOffset = -50;
		GUI.skin = skin;
		float w = playImg.width;
		float h = playImg.height;
		int offset = 0; // starting offset var

		float px = midW - (w/2.0f);
		float py = midH - (h/2.0f);

		
		switch(state) {
		case MainMenuState.SCREEN_RESOLUTION:
			offset = 0;
			if( GUI.Button(new Rect(px, midH + h*offset + yOffset, w, h), "320x480") ) {
				Screen.SetResolution(320, 480, false);
				state = MainMenuState.MAIN;
			}
			offset += 1;
			if (GUI.Button(new Rect(px, midH + h*offset + yOffset, w, h), "640x960") ) {
				Screen.SetResolution(640, 960, false);
				state = MainMenuState.MAIN;
			}
			break;
		case MainMenuState.HIGH_SCORES:
			float hsoffset = yOffset;
			string names = "";
			string scores = "";
			// The stored list is loaded and written straight back. Names and points are then built
			// as two newline-separated columns that line up row by row.
			if(PlayerPrefs.HasKey ("HighScores")) {
				string scoreString = PlayerPrefs.GetString("HighScores");
				HighScores.loadJson(scoreString);
				PlayerPrefs.SetString("HighScores", HighScores.toJson());
				foreach(Score s in HighScores.scores) {
					names += s.name + "\n";
				}
				foreach(Score s in HighScores.scores) {
					scores += s.points + "\n";
				}
			} else {
				names += "No High Scores Yet!\n";
			}
	
			GUI.Box(new Rect(midW-125, midH + hsoffset-40, 250 , 40), "High Scores");
			GUI.TextArea(new Rect(midW-125, midH + hsoffset, 125, 200), names);
			GUI.TextArea(new Rect(midW, midH + hsoffset, 125, 200), scores);
			// offset is still 0 on this path, so the return button sits 200 units below the top of
			// the text areas.
			if(GUI.Button(new Rect(midW - (w+20)/2, midH + hsoffset + 200+ h*offset, w + 20, h), "Return to Main")) {
				state = MainMenuState.MAIN;
			}
			break;
		case MainMenuState.OPTIONS:
			offset = 0;
			if( GUI.Button(new Rect(px, midH + h*offset + yOffset, w+20, h), "Screen Resolution") ) {
				state = MainMenuState.SCREEN_RESOLUTION;
			}
			offset += 1;
			if (GUI.Button(new Rect(px, midH + h*offset + yOffset, w+20, h), "Sound")) {
				state = MainMenuState.SOUND;
			}
			break;
		case MainMenuState.SOUND:
			offset = 0;
			string musicText = "";
			// Multiplying by -1 flips the value between 1 and -1. The label reads ON only for 1,
			// and Music turns audio on only when the value is above 0.
			int musicState = PlayerPrefs.GetInt("musicEnabled");
			if(musicState == 1) {
				musicText = "ON";
			} else {
				musicText = "OFF";
			}
			if( GUI.Button(new Rect(px, midH + h*offset + yOffset, w+20, h), "Toggle Music:" + musicText)) {
				print("music clicked");
				musicState *= -1;
				PlayerPrefs.SetInt("musicEnabled", musicState);
			}
			string soundText = "";
			int soundState = PlayerPrefs.GetInt("soundEnabled");
			
			if(soundState == 1) {
				soundText = "ON";
			} else {
				soundText = "OFF";
			}
			offset +=1;
			if (GUI.Button(new Rect(px, midH + h*offset + yOffset, w+20, h), "Toggle Sound:" + soundText)){
				print("sound clicked");
				soundState *= -1;
				PlayerPrefs.SetInt("soundEnabled", soundState);
			}
			offset += 1;
			if(GUI.Button(new Rect(px, midH + h*offset + yOffset, w+20, h), "Return to Main")) {
				state = MainMenuState.MAIN;
			}
			break;
		default:
			// The default case also covers MAIN, and the play button loads the scene at build
			// index 1.
			offset = 0;
			if(GUI.Button(new Rect(px, midH + h*offset + yOffset , w, h), playImg)) {
				Application.LoadLevel(1);
			}
			offset += 1;
			// highscores
			if( GUI.Button(new Rect(px, midH + h*offset + yOffset, w, h), "High Scores")) {
				print ("High Scores Clicked");
				state = MainMenuState.HIGH_SCORES;
			}
			
			offset += 1;
			if(GUI.Button(new Rect(px, midH + h*offset + yOffset, w, h), "Options")) {
				print ("Options clicked");
				state = MainMenuState.OPTIONS;
			}
			offset += 1;
			if(GUI.Button(new Rect(px, midH + h*offset + yOffset, w, h), quitImg)) {
				Application.Quit();
			}
			break;
		}
	}
	// Update is called once per frame
	void Update () {
		
	}
	
	public static void printForMe(string s) {
		print(s);
	}
}
