/*
 * Maps word ids to banner textures under game/, loading each one on first request and caching it
 * in a static array.
 */
using UnityEngine;

public class WordTexture {
	public const int TEXTURE_WORD_GOOD=1;
	public const int TEXTURE_WORD_GREAT=2;
	public const int TEXTURE_WORD_PERFECT=3;
	public const int TEXTURE_WORD_MISSED=4;
	public const int TEXTURE_WORD_GO=5;
	public const int TEXTURE_WORD_MULTI_2=6;
	public const int TEXTURE_WORD_MULTI_3=7;
	public const int TEXTURE_WORD_MULTI_4=8;
	public const int TEXTURE_WORD_TIME_UP=9;
	
	/// <summary>
	/// Indexed directly by id, so slot 0 stays unused and ids of 10 or more throw.
	/// </summary>
	private static Texture2D[] textures=new Texture2D[10];	
	
	public  static Texture2D getWordTexture(int word){
		if(textures[word]!=null){
			return textures[word];
		}
		// An id with no case, such as 0, leaves its slot null and returns null; a failed load also
		// returns null and is tried again on the next call.
		switch(word){
		case TEXTURE_WORD_GOOD:
			textures[word]=Resources.Load("game/good") as Texture2D;
			break;
		case TEXTURE_WORD_GREAT:
			textures[word]=Resources.Load("game/great") as Texture2D;
			break;
		case TEXTURE_WORD_MISSED:
			textures[word]=Resources.Load("game/missed") as Texture2D;
			break;
		case TEXTURE_WORD_PERFECT:
			textures[word]=Resources.Load("game/perfect") as Texture2D;
			break;
		case TEXTURE_WORD_GO:
			textures[word]=Resources.Load("game/go") as Texture2D;
			break;
		case TEXTURE_WORD_TIME_UP:
			textures[word]=Resources.Load("game/time_up") as Texture2D;
			break;
		case TEXTURE_WORD_MULTI_2:
			textures[word]=Resources.Load("game/x2") as Texture2D;
			break;
		case TEXTURE_WORD_MULTI_3:
			textures[word]=Resources.Load("game/x3") as Texture2D;
			break;
		case TEXTURE_WORD_MULTI_4:
			textures[word]=Resources.Load("game/x4") as Texture2D;
			break;	
		default:
			break;
		}
		return textures[word];
	}
}
