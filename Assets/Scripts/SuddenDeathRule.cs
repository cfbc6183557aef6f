/*
 * Sudden-death round generator: each round draws distance, offset and wind independently through
 * randomHardRuleData, while round and lastDistance track progress for the other generators.
 */
using UnityEngine;

public class SuddenDeathRule : Rule{
	private int lastDistance;
	public SuddenDeathRule(){
		round=0;
		lastDistance=SHORTEST_DISTANCE;	
	}

	override protected RuleData createRuleData () {
			round++;
		randomHardRuleData();
			
			
			return temp;
	}
	
	public override void reset(){
		round=0;
		lastDistance=SHORTEST_DISTANCE;
	}
	
	private void randomEasyRuleData(){
		// Grows lastDistance by at least 1 per call, with no offset and a wind of 0 or 1.
		int distance=lastDistance+(int)(Random.value*2)+1;
		int wind_speed=(int)(2*Random.value);
		temp.distance=distance;
		temp.offset=0;
		temp.wind_speed=wind_speed;
		lastDistance=distance;
	}
	
	private void randomMediumRuleData(){
		// Example: with lastDistance at 10 the spread is negative, which gives distances from 10
		// to 20.
		float distance=20+(int)((lastDistance-10-10)*Random.value) ;
		float offset=randomMediumOffset(distance);
		float wind_speed=(10*Random.value);
		
		if (wind_speed>MAX_WIND_SPEED) wind_speed-=10;
		
		temp.distance=(int)distance;
		temp.offset=(int)offset;
		temp.wind_speed=(int)wind_speed;
		lastDistance=(int)distance;
		if(lastDistance>LONGEST_DISTANCE){
			lastDistance=LONGEST_DISTANCE;
		}
	}
	
	private void randomHardRuleData(){
		// Uniform from 10 to 40 before truncation to an int.
		float distance=(LONGEST_DISTANCE-SHORTEST_DISTANCE)*Random.value+SHORTEST_DISTANCE;
		float offset=randomHardOffset(distance);
		float wind_speed=(10*Random.value);
		
		// Wraps the 7 to 10 tail to -3 to 0, so wind spans about -3 to 7; the int cast truncates
		// toward zero.
		if (wind_speed>MAX_WIND_SPEED) wind_speed-=10;
		
		temp.distance=(int)distance;
		temp.offset=(int)offset;
		temp.wind_speed=(int)wind_speed;
	}
	
	private static float randomMediumOffset(float distance){
		var currentMaxOffset=Mathf.Tan(33.75f *Mathf.Deg2Rad)*distance;
		if(currentMaxOffset>MAX_OFFSET_LENGTH){
			currentMaxOffset=MAX_OFFSET_LENGTH;
		}
		var offset=Random.value*currentMaxOffset;
		if(Random.value<0.5f){
			offset*=-1;
		}
		return offset;
	}
	
	private static float randomHardOffset(float distance){
		// Tan of 45 degrees is 1, so the limit is the distance capped at 25: distance 18 allows up
		// to 18 and distance 30 up to 25; a coin flip then picks the side.
		var currentMaxOffset=Mathf.Tan(MAX_OFFSET_ANGLE *Mathf.Deg2Rad)*distance;
		if(currentMaxOffset>MAX_OFFSET_LENGTH){
			currentMaxOffset=MAX_OFFSET_LENGTH;
		}
		var offset=Random.value*currentMaxOffset;
		if(Random.value<0.5f){
			offset*=-1;
		}
		return offset;
	}
}
