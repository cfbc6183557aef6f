/*
 * Score plumbing shared by both modes: BaseStuffManager is the contract each mode's manager
 * fulfils, GameStuffContainer finds the scene's score digit objects by name once, and
 * CommonStuffManager shows or hides the score group through that container.
 */
using UnityEngine;

public abstract class BaseStuffManager {
	public int currentScore;
	public int highScore;

	public int getScore(){
		return currentScore;	
	}

	public int getHighScore(){
		return highScore;	
	}
	
	public abstract void freshScore();
	public abstract void update();
	public abstract void onGoal(int score);
	public abstract void onMissed();	
	public abstract void reset();	
}

public class CommonStuffManager{
	private GameStuffContainer container;
	
	public CommonStuffManager(GameStuffContainer newContainer){
		this.container=newContainer;
				
	}
	
	public void setScore(int currentScore,int highScore){
		update(currentScore,highScore);
	}
	
	public void update(int score,int highScore){
	}
	
	/// <summary>
	/// Deactivates the score group and all its children; show reverses this.
	/// </summary>
	public void dismiss(){
		container.GameObject_Text_Stuff.SetActiveRecursively(false);
	}
	
	public void show(){
		container.GameObject_Text_Stuff.SetActiveRecursively(true);
	}
	
	public void reset(){
	}
}

public class GameStuffContainer{
	public GameObject GameObject_Text_Stuff;
	public GameObject GUI_Stuff_time_attack;
	/// <summary>
	/// Each array holds three digit slots, with index 0 for hundreds and index 2 for units, found
	/// by the name suffixes 1 to 3.
	/// </summary>
	public GameObject[] GUI_SCORE;
	public GameObject[] GUI_HIGH_SCORE;
	public GameObject[] GUI_TIME_UP_SCORE;
	public GameObject[] GUI_TIME_UP_HIGH_SCORE;
	
	
	public GameStuffContainer(){
		// The lookups run in the constructor, so these scene objects must already exist and be
		// active at that point.
		GameObject_Text_Stuff=GameObject.Find("GameObject_Text_Stuff");
		GUI_Stuff_time_attack=GameObject.Find("GUI_Stuff_time_attack");
		GUI_SCORE=new GameObject[3];
		GUI_HIGH_SCORE=new GameObject[3];
		GUI_TIME_UP_SCORE=new GameObject[3];
		GUI_TIME_UP_HIGH_SCORE=new GameObject[3];
		for(int i=0;i<3;i++){
			GUI_SCORE[i]=GameObject.Find("GUI_Texture_score_vaue_"+(i+1));
			GUI_HIGH_SCORE[i]=GameObject.Find("GUI_Texture_High_score_vaue_"+(i+1));
			GUI_TIME_UP_SCORE[i]=GameObject.Find("GUI_Texture_Time_up_score_vaue_"+(i+1));
			GUI_TIME_UP_HIGH_SCORE[i]=GameObject.Find("GUI_Texture_Time_up_High_score_vaue_"+(i+1));
		}
		
	}
	
	
}
