/*
 * A one-minute countdown kept in milliseconds, drawn as three digit images (a minute digit and two
 * second digits) that it finds by scene object name when constructed. The owner calls elapse each
 * frame, polls isTimeOut to detect the end, and uses begin and setPause to restart and hold it.
 */
using UnityEngine;

public class Timer {

	private int totalTime;
	
	private int beginTime=60*1000;
	private bool hasEnd;
	private bool paused;
	private GameObject GUI_Texture_minute;
	private GameObject GUI_Texture_second_1;
	private GameObject GUI_Texture_second_2;
	private Texture2D[] numbers;
	
	public Timer(){
		this.totalTime=beginTime;
		GUI_Texture_minute=GameObject.Find("GUI_Texture_minute");
		GUI_Texture_second_1=GameObject.Find("GUI_Texture_second_1");
		GUI_Texture_second_2=GameObject.Find("GUI_Texture_second_2");
		initNumbers();
		drawTime();
	}
	
	
	private void initNumbers(){
		numbers=new Texture2D[10];
		for(int i=0;i<numbers.Length;i++){
			numbers[i]=Resources.Load("time/"+i) as Texture2D;
		}
	}
	
	/// <summary>
	/// Truncates each step to whole milliseconds, clamps the time at 0 and sets the end flag there;
	/// it redraws even while paused.
	/// </summary>
	public void elapse(float deltaTime){
		if(!paused){
			totalTime-=(int)(deltaTime*1000);
			if(totalTime<=0){
				hasEnd=true;
				totalTime=0;
			}
		}
		
		
		drawTime();
	}
	
	public bool isTimeOut(){
		return hasEnd;
	}
	
	/// <summary>
	/// Example: 45300 ms is 45 s, drawn as 0, 4, 5; the full 60000 ms is drawn as 1, 0, 0.
	/// </summary>
	public void drawTime(){
		int time=totalTime;
		time/=1000;
		int second=time%60;
		int minute=time/60;
		GUI_Texture_minute.guiTexture.texture=numbers[minute];
		if(second>=10){
			GUI_Texture_second_1.guiTexture.texture=numbers[second/10];
			GUI_Texture_second_2.guiTexture.texture=numbers[second%10];
		}
		else{
			GUI_Texture_second_1.guiTexture.texture=numbers[0];
			GUI_Texture_second_2.guiTexture.texture=numbers[second];
		}
	}
	
	/// <summary>
	/// Leaves the timer paused, so setPause(false) is needed to start it.
	/// </summary>
	public void begin(){
		totalTime=beginTime;
		hasEnd=false;
		paused=true;
	}
	
	public void setPause(bool tmpPaused){
		paused=tmpPaused;
	}
}
