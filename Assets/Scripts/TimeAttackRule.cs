/*
 * Time-attack round generator: each round draws a uniform distance, an offset up to that distance
 * capped at 25, and a wind that never changes sign.
 */
using UnityEngine;

public class TimeAttackRule : Rule{	
	public TimeAttackRule(){
		round=0;
	}

	override protected RuleData createRuleData () {
			round++;
				randomHardRuleData();
			
			
			return temp;
	}
	
	public override void reset(){
		round=0;
	}
	
	private void randomEasyRuleData(){
		// Distance grows with round: 10 plus up to round.
		int distance=10+(int)(Random.value*round);
		temp.distance=distance;
		temp.offset=0;
		temp.wind_speed=0;
	}
	
	private void randomMediumRuleData(){
		float distance=(LONGEST_DISTANCE-SHORTEST_DISTANCE)*Random.value+SHORTEST_DISTANCE;
		float offset=randomMediumOffset(distance);
		// Wind spans -3 to 4 here.
		float wind_speed=7*Random.value-3;
		temp.distance=(int)distance;
		temp.offset=(int)offset;
		temp.wind_speed=(int)wind_speed;
	}
	
	private void randomHardRuleData(){
		float distance=(LONGEST_DISTANCE-SHORTEST_DISTANCE)*Random.value+SHORTEST_DISTANCE;
		float offset=randomHardOffset(distance);
		// Wind here is only non-negative, from 0 to 7, unlike in sudden death.
		float wind_speed=MAX_WIND_SPEED*Random.value;
		
		temp.distance=(int)distance;
		temp.offset=(int)offset;
		temp.wind_speed=(int)wind_speed;
	}
	
	private static float randomMediumOffset(float distance){
		// The tangent of 33.75 degrees narrows the spread: a distance of 20 allows an offset of
		// about 13.
		float currentMaxOffset=Mathf.Tan(33.75f *Mathf.Deg2Rad)*distance;
		if(currentMaxOffset>MAX_OFFSET_LENGTH){
			currentMaxOffset=MAX_OFFSET_LENGTH;
		}
		float offset=(Random.value*currentMaxOffset);
		if(Random.value<0.5f){
			offset*=-1;
		}
		return offset;
	}
	
	private static float randomHardOffset(float distance){
		float currentMaxOffset=Mathf.Tan(MAX_OFFSET_ANGLE *Mathf.Deg2Rad)*distance;
		if(currentMaxOffset>MAX_OFFSET_LENGTH){
			currentMaxOffset=MAX_OFFSET_LENGTH;
		}
		float offset=(Random.value*currentMaxOffset);
		if(Random.value<0.5f){
			offset*=-1;
		}
		return offset;
	}
}
