/*
 * Time-attack scoring: it loads its own saved high score and the shared lifetime counts, adds each
 * goal's points, saves a new best at once, and draws score and best as three digit images in both
 * the main and time-up displays.
 */
using UnityEngine;

	public class TimeAttackSceneManager : BaseStuffManager {
		private int totalGoal;
		private int totalFlick;
		
		private CommonStuffManager commonStuff;
		
		
		
		private GameStuffContainer container;
		
		public TimeAttackSceneManager(GameStuffContainer newContainer){
			this.container=newContainer;
			commonStuff=new CommonStuffManager(this.container);
			currentScore=0;
			highScore=StatisticsPreference.getTimeAttackHighScore();
			totalFlick=StatisticsPreference.getTotalFlick();
			totalGoal=StatisticsPreference.getTotalGoal();
			scoreSet(container.GUI_SCORE,currentScore);
			scoreSet(container.GUI_HIGH_SCORE,highScore);
			scoreSet(container.GUI_TIME_UP_SCORE,currentScore);
			scoreSet(container.GUI_TIME_UP_HIGH_SCORE,highScore);
		}
		
		public override void update(){
			commonStuff.update(currentScore,highScore);
		    
		}
		
		public override void freshScore(){
			scoreSet(container.GUI_SCORE,currentScore);
			scoreSet(container.GUI_HIGH_SCORE,highScore);
			scoreSet(container.GUI_TIME_UP_SCORE,currentScore);
			scoreSet(container.GUI_TIME_UP_HIGH_SCORE,highScore);
		}
		
		/// <summary>
		/// Goals count toward both lifetime totals, and each total is saved at once.
		/// </summary>
		public override void onGoal(int score){
			totalFlick++;
			totalGoal++;
			StatisticsPreference.setTotalFlick(totalFlick);
			StatisticsPreference.setTotalGoal(totalGoal);
			currentScore+=score;
			if(currentScore>highScore){
				highScore=currentScore;
				StatisticsPreference.setTimeAttackHighScore(highScore);
			}
			scoreSet(container.GUI_SCORE,currentScore);
			scoreSet(container.GUI_HIGH_SCORE,highScore);
			scoreSet(container.GUI_TIME_UP_SCORE,currentScore);
			scoreSet(container.GUI_TIME_UP_HIGH_SCORE,highScore);
			
		}
		
		/// <summary>
		/// A miss only counts a shot; the score is kept, unlike in sudden death.
		/// </summary>
		public override void onMissed(){
			totalFlick++;
			StatisticsPreference.setTotalFlick(totalFlick);
		}
		
		/// <summary>
		/// Same digit layout as the sudden-death manager: digitNum marks the leftmost visible slot,
		/// so 305 shows all three slots and 8 shows only slot 2; null slots are skipped when
		/// hiding.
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
			for(int i=0;i<digitNum;i++){
				if(stuff[i]!=null){
					stuff[i].active=false;
				}
				
			}
		}
		else{
				stuff[2].active=true;
				stuff[2].guiTexture.texture=NumberTextureFinder.getNumberTexture(0);
				stuff[1].active=false;
				stuff[0].active=false;
			}
		}
		public override void reset(){
		}
}
