/*
 * Sudden-death scoring: it starts at 0 with the saved high score and lifetime counts, and after
 * every shot it bumps and saves the counts. A goal adds to the score and saves a new high score
 * when the old one is beaten; a miss drops the score to 0. Scores are drawn as up to three digit
 * images in four places.
 */
using UnityEngine;

public class SuddenDeathSceneManager : BaseStuffManager {
	private GameStuffContainer container;
	
	private int totalGoal;
	private int totalFlick;
	
	private CommonStuffManager commonStuff;
	
	public SuddenDeathSceneManager(GameStuffContainer tmpContainer) {
		this.container=tmpContainer;
		currentScore=0;
		highScore=StatisticsPreference.getSuddenDeathHighScore();
		totalFlick=StatisticsPreference.getTotalFlick();
		totalGoal=StatisticsPreference.getTotalGoal();
		scoreSet(container.GUI_SCORE,currentScore);
		scoreSet(container.GUI_HIGH_SCORE,highScore);
		scoreSet(container.GUI_TIME_UP_SCORE,currentScore);
		scoreSet(container.GUI_TIME_UP_HIGH_SCORE,highScore);
		commonStuff=new CommonStuffManager(container);
		
	}
	
	public override void update(){
		commonStuff.update(this.currentScore,this.highScore);
	    
	}
	
	/// <summary>
	/// Each goal also counts as a shot.
	/// </summary>
	public override void onGoal(int score){
		totalFlick++;
		totalGoal++;
		StatisticsPreference.setTotalFlick(totalFlick);
		StatisticsPreference.setTotalGoal(totalGoal);
		currentScore+=score;
		if(currentScore>highScore){
			highScore=currentScore;
			StatisticsPreference.setSuddenDeathHighScore(highScore);
		}
		scoreSet(container.GUI_SCORE,currentScore);
		scoreSet(container.GUI_HIGH_SCORE,highScore);
		scoreSet(container.GUI_TIME_UP_SCORE,currentScore);
		scoreSet(container.GUI_TIME_UP_HIGH_SCORE,highScore);
		
	}
	
	public override void freshScore(){
		scoreSet(container.GUI_SCORE,currentScore);
		scoreSet(container.GUI_HIGH_SCORE,highScore);
		scoreSet(container.GUI_TIME_UP_SCORE,currentScore);
		scoreSet(container.GUI_TIME_UP_HIGH_SCORE,highScore);
		
		
	}
	
	/// <summary>
	/// digitNum is the leftmost slot shown: 47 gives 1, so slot 2 shows 7, slot 1 shows 4 and slot
	/// 0 is hidden. Above 999 only the last three digits appear, and a negative score shows a
	/// single 0.
	/// </summary>
	private void scoreSet(GameObject[] stuff,int score){
		if(score>=0){
			int digitNum=0;
			if(score>99){
				digitNum=0;
			}
			else if(score>9){
				digitNum=1;
			}
			else if(score>=0){
				digitNum=2;
			}
			int tmpScore=score;
			for(int i=2;i>=digitNum;i--){
				stuff[i].active=true;
				stuff[i].guiTexture.texture=NumberTextureFinder.getNumberTexture(tmpScore%10);
				tmpScore/=10;
			}
			for(int i=digitNum-1;i>=0;i--){
				stuff[i].active=false;
			}
		}
		else{
				stuff[2].active=true;
				stuff[2].guiTexture.texture=NumberTextureFinder.getNumberTexture(0);
				stuff[1].active=false;
				stuff[0].active=false;
			}
	}
	
	public override void onMissed(){
		totalFlick++;
		StatisticsPreference.setTotalFlick(totalFlick);
		// Only the main score slots are redrawn here; the time-up copies keep the old score until
		// freshScore runs.
		currentScore=0;
		this.container.GUI_SCORE[2].active=true;
		this.container.GUI_SCORE[2].guiTexture.texture=NumberTextureFinder.getNumberTexture(0);
		this.container.GUI_SCORE[1].active=false;
		this.container.GUI_SCORE[0].active=false;
		StatisticsPreference.setSuddenDeathHighScore(highScore);
		
	}
	
	public override void reset(){
	}
}
