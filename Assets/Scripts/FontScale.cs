/*
 * On Awake, swaps this GUI text's font for a smaller or larger size, chosen by the screen's total
 * pixel count; only the ARLRDBD24 and ARLRDBD18 fonts are replaced, and others stay as they are.
 */
using UnityEngine;

public class FontScale : MonoBehaviour {
		private float mWidth;
		private float mHeight;
		private float mWidthScale;
		private float mHeightScale;
		
		

		public static int HDPI = 1;// High-Density     (240 dpi)
		public static int MDPI = 2;// Medium-Density   (160 dpi)
		public static int LDPI = 3;// Low-Density      (120 dpi)
		public static int XHDPI = 4;

		/// <summary>
		/// Pixel-count thresholds that are compared against width times height.
		/// </summary>
		public static float HDPI_BELOW = ((480-1) * (800-1));//ARLRDBD24
		public static float MDPI_BELOW = ((320-1) * (480-1));//ARLRDBD18
		public static float LDPI_BELOW = ((240-1) * (320-1));//ARLRDBD16
		public static float XHDPI_BELOW = (1000 * 800);
		
		void Awake(){
			int screenType=getScreenType();
			// HDPI keeps the font as set.
			if(XHDPI==screenType){
				handleXHDPIFont();
			}else if(HDPI==screenType){
				handleHDPIFont();
			}else if(MDPI==screenType){
				handleMDPIFont();
			}else {
				handleLDPIFont();
			}
		}
		
		/// <summary>
		/// Moves each font up one size.
		/// </summary>
		private void handleXHDPIFont(){
			if(this.guiText.font.name=="ARLRDBD24"){
				this.guiText.font=Resources.Load("fonts/ARLRDBD32",typeof(Font)) as Font;
			}else if(this.guiText.font.name=="ARLRDBD18"){
				this.guiText.font=Resources.Load("fonts/ARLRDBD24",typeof(Font)) as Font;
			}
		}
		
		private void handleHDPIFont(){
		
		}
		
		/// <summary>
		/// Each font goes down a size; LDPI goes down further.
		/// </summary>
		private void handleMDPIFont(){
			if(this.guiText.font.name=="ARLRDBD24"){
				this.guiText.font=Resources.Load("fonts/ARLRDBD18",typeof(Font)) as Font;
			}else if(this.guiText.font.name=="ARLRDBD18"){
				this.guiText.font=Resources.Load("fonts/ARLRDBD16",typeof(Font)) as Font;
			}
		}
		
		private void handleLDPIFont(){
			if(this.guiText.font.name=="ARLRDBD24"){
				this.guiText.font=Resources.Load("fonts/ARLRDBD16",typeof(Font)) as Font;
			}else if(this.guiText.font.name=="ARLRDBD18"){
				this.guiText.font=Resources.Load("fonts/ARLRDBD9",typeof(Font)) as Font;
			}
		}
		
		/**
		 * get screen type
		 * */
		private int getScreenType(){
			mWidth =Screen.currentResolution.width;
			mHeight=Screen.currentResolution.height;
			// Example: 720 by 1280 is 921600, which reaches XHDPI_BELOW; 480 by 800 is 384000,
			// just above HDPI_BELOW.
			var pix=mWidth*mHeight;
			 if(pix>=XHDPI_BELOW){
				return XHDPI;
			}
			else if(pix>=HDPI_BELOW){
				return HDPI;
			}else if((pix>=MDPI_BELOW)&&(pix<HDPI_BELOW)){
				return MDPI;
			}else if((pix>=LDPI_BELOW)&&(pix<MDPI_BELOW)){
				return LDPI;
			}
				
			return LDPI;
		}
	}
