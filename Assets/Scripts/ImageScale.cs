/*
 * On Awake, stretches this texture's pixel inset by the screen size relative to 480 by 800, and
 * moves its offset to 0,0.
 */
using UnityEngine;

public class ImageScale : MonoBehaviour {
		private float mWidth;
		private float mHeight;
		private float mWidthScale;
		private float mHeightScale;

		
		void Awake(){
		float screenW,screenH,scaleW,scaleH,oldW,oldH,newW,newH;
		screenW=Screen.currentResolution.width;
		screenH=Screen.currentResolution.height;
		// Example: a screen 960 wide doubles the width.
		scaleW=screenW/480.0f;
		scaleH=screenH/800.0f;
		oldW=this.guiTexture.pixelInset.width;
		oldH=this.guiTexture.pixelInset.height;
		newW=oldW*scaleW;
		newH=oldH*scaleH;
		this.guiTexture.pixelInset=new Rect(0,0,newW,newH);
		
		}
	}
