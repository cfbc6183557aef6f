/*
 * Holds score GUI fields; endAnimation only reactivates the scene object named score_particle,
 * which it looks up by name.
 */
using UnityEngine;

public class ScoreAnimation : MonoBehaviour {
	private GameObject GUI_Text_score_title;
	private GameObject[] GUI_Texture_score_vaue;
	
	void Awake(){
	}
	
	private void startAnimation(){
	}
	
	
	public void endAnimation(){
		GameObject.Find("score_particle").active=true;
	}
}
