/*
 * Sets this texture to 40% opacity at start and keeps its colour.
 */
using UnityEngine;

public class CloudAlpha : MonoBehaviour {
	
	void Start () {
		var color=this.guiTexture.color;
		this.guiTexture.color=new Color(color.r,color.g,color.b,0.4f);
	}
}
