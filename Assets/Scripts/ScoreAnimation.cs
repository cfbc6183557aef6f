/*
 * Holds score GUI fields; endAnimation only reactivates the scene object named score_particle,
 * which it looks up by name when it wakes, while that object is still active.
 */
using UnityEngine;

public class ScoreAnimation : MonoBehaviour {
	private GameObject GUI_Text_score_title;
	private GameObject[] GUI_Texture_score_vaue;
	private GameObject score_particle;
	
	void Awake(){
		score_particle=GameObject.Find("score_particle");
	}
	
	private void startAnimation(){
	}
	
	
	public void endAnimation(){
		score_particle.active=true;
	}
}
