/*
 * Keeps a static list of Score entries, capped at MAX_HIGHSCORES, that add keeps ordered by points
 * from high to low. The list is written to and read from JSON with JsonFx. scores must be loaded
 * or assigned before add or isHighScore is called.
 */
using System;
using System.Collections.Generic;
using JsonFx.Serialization;
using JsonFx.Json;
using JsonFx.Model;
using UnityEngine;

public class HighScores {
	public static int MAX_HIGHSCORES = 10;
	public static List<Score> scores;
	private static JsonReader reader = new JsonReader();
	private static JsonWriter writer = new JsonWriter();
	/// <summary>
	/// The new score goes in front of the first entry with fewer points, and ties go after it. For
	/// example, [500, 300] plus 400 gives [500, 400, 300]. When the list is full, the insert is
	/// followed by removal of the entry pushed past the cap.
	/// </summary>
	public static void add(Score score) {
		int insertIndex = 0;
		Score smallerScore = null;
		bool newHighscore = false;
		
		for(int i = 0; i < scores.Count; i++) {
			Score tempScore = scores[i];
			if(score.points > tempScore.points) {
				insertIndex = i;
				smallerScore = score; 
				newHighscore = true;
				break;
			}
		}

		if(newHighscore) {
			if(scores.Count >= MAX_HIGHSCORES) {
				scores.Insert(insertIndex, score);
				scores.RemoveAt(MAX_HIGHSCORES);
			} else {
				scores.Insert(insertIndex, score);
			}
		} else {
			if(scores.Count < MAX_HIGHSCORES) {
				scores.Add(score);
			}
		}
	}
	
	/// <summary>
	/// A score qualifies if it beats any entry or if the list still has room.
	/// </summary>
	public static bool isHighScore(int score) {
		for(int i = 0; i < scores.Count; i ++) {
			Score tempScore = scores[i];
			if(score > tempScore.points)
				return true;
		}
		
		if(scores.Count < MAX_HIGHSCORES) {
			return true;
		}
		return false;
	}
	
	public static string toJson() {
		string result = writer.Write(scores);
		return result;
	}
	
	public static void loadJson(string json) {
		scores = reader.Read<List<Score>>(json);
	}
}
