/*
 * Base for round generators: createRule picks a mode by number, and getRuleData returns the next
 * round's distance, offset and wind.
 */
using UnityEngine;

public abstract class Rule {
		public const int SHORTEST_DISTANCE=10;
		public const int LONGEST_DISTANCE=40;
		public const int MAX_OFFSET_LENGTH=25; //radius of goal arc
		public const int MAX_OFFSET_ANGLE=45;  //half of the angle of goal arc
		public const int MAX_WIND_SPEED=7;
		
		protected int round;
		public abstract void reset();
		protected abstract RuleData createRuleData();
		
		
		/// <summary>
		/// A single instance shared by every rule and overwritten on each call, so callers must
		/// copy its values before asking again.
		/// </summary>
		protected static RuleData temp=new RuleData();
		public static Rule createRule(int model){
			Rule rule=null;
			// Model 1 and any unknown number give sudden death; 2 gives time attack.
			switch(model){
				case GameSceneManager.PLAY_MODEL_SUDDEN_DEATH:
					rule=new SuddenDeathRule();
					break;
				case GameSceneManager.PLAY_MODEL_TIME_ATTACK:
					rule=new TimeAttackRule();
					break;
				default:
					rule=new SuddenDeathRule();
					break;
			}
			return rule;
		}
		
		public Rule(){
			round=0;
		}
		
		public RuleData getRuleData(){
			return createRuleData();
		}
}
