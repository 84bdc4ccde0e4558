using UnityEngine;
using System;

public class Utility : MonoBehaviour {


	private void Awake () {
		Screen.sleepTimeout=SleepTimeout.NeverSleep;
	}

	/// <summary>
	/// Picks the nearest entry in the table below, comparing long side over short side so
	/// orientation does not matter; ties keep the earlier index. 1280x720 gives 1.78, index 1.
	/// </summary>
	public static int CalculateAspectRatioIndex(){
		double fAspectRatio=0;
		if (IsLandscape()) {
			fAspectRatio=Math.Round((Screen.width*1.0f)/Screen.height,2);

		} else {
			fAspectRatio=Math.Round((Screen.height*1.0f)/Screen.width,2);
		}
		// Callers use the position, so reordering or inserting entries changes what every index
		// means.
		double[] allAspectRatios = {Math.Round((3.0f/2.0f),2), Math.Round((16.0f/9.0f),2), Math.Round((1024.0f/600.0f),2), Math.Round((16.0f/10.0f),2), Math.Round((4.0f/3.0f),2)};
		double value = allAspectRatios[0];
		double difference = Mathf.Abs((float)fAspectRatio-(float)value);
		int index=0;
		for(int i=1; i<allAspectRatios.Length; i++){

			double diff = Mathf.Abs((float)allAspectRatios[i]-(float)fAspectRatio);
			if(diff<difference){
				difference = diff;
				value = allAspectRatios[i];
				index=i;
			}
		}

		return index;
	}	


	/// <summary>
	/// Determines whether this instance has aspect ratio of 1.33 (4:3)
	/// </summary>
	/// <returns><c>true</c> if this instance is same as design aspect ratio ; otherwise, <c>false</c>.</returns>
	public static bool IsSameAsDesignAspectRatio() {

		double fAspectRatio=0;
		// With 0.1 leeway, 1.4 passes but 3:2 (1.5) fails.
		double fAllowableDiff=0.1;

		if (IsLandscape()) {
			fAspectRatio=Math.Round((Screen.width*1.0f)/Screen.height,2);
		} else {
			fAspectRatio=Math.Round((Screen.height*1.0f)/Screen.width,2);
		}
		double fDesignAspectRatio=(4.0f/3.0f);
		//check the aspect Ratio difference
		double fDiff=Math.Abs(fAspectRatio-fDesignAspectRatio);
		if(fDiff>fAllowableDiff){
			return false;
		}
		return true;
	}
	
	/// <summary>
	/// Determines whether this instance is currently in landscape mode.
	/// </summary>
	/// <returns><c>true</c> if this instance is landscape; otherwise, <c>false</c>.</returns>
	public static bool IsLandscape () {
		if(Screen.width>Screen.height){
			return true;
		}else{
			return false;
		}
	}

	public static bool IsLandscapeByOrientation () {
		if (Screen.orientation==ScreenOrientation.LandscapeLeft || Screen.orientation==ScreenOrientation.LandscapeRight) {
			return true;
		}else{
			return false;
		}
	}
}
