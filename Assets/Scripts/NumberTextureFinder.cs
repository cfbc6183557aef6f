/*
 * Lazily loads and caches digit textures from time/; values outside 0 to 9 return null.
 */
using UnityEngine;

public class NumberTextureFinder{
	private static Texture2D[] TIME_TEXTURES=new Texture2D[10];

	public static Texture2D getNumberTexture(int n){
		if(n<0||n>=10){
			return null;
		}
		if(TIME_TEXTURES[n]==null){
			TIME_TEXTURES[n]=Resources.Load("time/"+n) as Texture2D;	
		}
		return TIME_TEXTURES[n];
	}
}
