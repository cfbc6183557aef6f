/*
 * Static flags shared by every instance: animated records a start since Awake, and animating
 * tells whether an animation is running.
 */
using UnityEngine;

public class WordAnimation : MonoBehaviour {
		
		public static bool animating;
		public static bool animated;
	
		void Awake(){
			animated=false;
		}
		
		private void startAnimation(){
			animating=true;
			animated=true;
		}
		
		
		public void endAnimation(){
			animating=false;
			
		}
}
