/*
 * Static wrapper over PlayerPrefs that stores per-mode high scores and lifetime shot and goal
 * counts under fixed keys; the score managers read these when constructed and write them back
 * after every shot.
 */
using UnityEngine;

public class StatisticsPreference {
		
	/// <summary>
	/// These strings are the stored names, so changing one leaves earlier saved values unreachable.
	/// </summary>
	private static string SUDDEN_HIGH_SCORE="sudden_death_high_score";
	/// <summary>
	/// Stored under the key arcade_high_score, not under a practice-named key.
	/// </summary>
	private static string PRACTICE_HIGH_SCORE="arcade_high_score";
	private static string TIME_ATTACK_HIGH_SCORE="time_attack_high_score";
	private static string THREE_LIVES_HIGH_SCORE="three_lives_high_score";
	private static string TOTAL_FLICK="total_flick_number";
	private static string TOTAL_GOAL="total_goal_number";

	/// <summary>
	/// Getters return 0 when the key was never written.
	/// </summary>
	public static int getTotalGoal(){
		return PlayerPrefs.GetInt(TOTAL_GOAL,0);
	}
	
	/// <summary>
	/// Setters never call PlayerPrefs.Save, so writing to storage is left to Unity.
	/// </summary>
	public static void setTotalGoal(int totalGoal){
		PlayerPrefs.SetInt(TOTAL_GOAL,totalGoal);	
	}
		
	
	public static int getTotalFlick(){
		return PlayerPrefs.GetInt(TOTAL_FLICK,0);
	}
	
	public static void setTotalFlick(int totalFlick){
		PlayerPrefs.SetInt(TOTAL_FLICK,totalFlick);		
	}
	
	public static int getSuddenDeathHighScore() {
		return PlayerPrefs.GetInt(SUDDEN_HIGH_SCORE,0);
	}
	
	public static void setSuddenDeathHighScore(int score) {
		PlayerPrefs.SetInt(SUDDEN_HIGH_SCORE,score);
	}
	
	public static int getPracticeHighScore() {
		return PlayerPrefs.GetInt(PRACTICE_HIGH_SCORE,0);
	}

	public static void setPracticeHighScore(int score) {
		PlayerPrefs.SetInt(PRACTICE_HIGH_SCORE,score);
	}
	
	public static int getTimeAttackHighScore() {
		return PlayerPrefs.GetInt(TIME_ATTACK_HIGH_SCORE,0);
	}

	public static void setTimeAttackHighScore(int score) {
		PlayerPrefs.SetInt(TIME_ATTACK_HIGH_SCORE,score);
	}
	
	public static int getThreeLivesHighScore() {
		return PlayerPrefs.GetInt(THREE_LIVES_HIGH_SCORE,0);
	}

	public static void setThreeLivesHighScore(int score) {
		PlayerPrefs.SetInt(THREE_LIVES_HIGH_SCORE,score);

	}
}
