/*
 * Static flags shared by every instance: animated records a start since Awake, and animationing
 * tells whether an animation is running.
 */
using UnityEngine;

public class WordAnimation : MonoBehaviour {
		
		public static bool animationing;
		public static bool animated;
	
		void Awake(){
			animated=false;
		}
		
		private void startAnimation(){
			animationing=true;
			animated=true;
		}
		
		
		public void endAnimation(){
			animationing=false;
			
		}
}
