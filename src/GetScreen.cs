/*
 * Converts between screen and world coordinates, preferring a camera named "GUI Camera" over the
 * main camera, and derives the visible world edges and size from the screen's corners.
 */
using UnityEngine;



public static class GetScreen {
	
	static string cameraName = "GUI Camera";
	
	public static Vector3 ScreenToWorldPoint(Vector3 point){
		
		Camera cam = Camera.main;
		
		// The last camera with that name wins; with none, Camera.main is used.
		for (int i = 0; i < Camera.allCamerasCount; i++) {
			if(Camera.allCameras[i].name == cameraName){
				cam = Camera.allCameras[i];
			}
		}		
		
		return cam.ScreenToWorldPoint(point);
	}
	
	public static Vector2 WorldToScreenPoint(Vector3 point){
		Camera cam = Camera.main;
		
		for (int i = 0; i < Camera.allCamerasCount; i++) {
			if(Camera.allCameras[i].name == cameraName){
				cam = Camera.allCameras[i];
			}
		}		
		
		return cam.WorldToScreenPoint(point);
	}
	
	
	public static float left{
		get{
			return ScreenToWorldPoint(new Vector3(0,0,0)).x;
		}
	}
	
	public static float right{
		get{
			return ScreenToWorldPoint(new Vector3(Screen.width, Screen.height,0)).x;
		}
	}
	
	public static float bottom{
		get{
			return ScreenToWorldPoint(new Vector3(0,0,0)).y;
		}
	}
	
	public static float top{
		get{
			return ScreenToWorldPoint(new Vector3(Screen.width, Screen.height,0)).y;
		}
	}
	
	/// <summary>
	/// For an orthographic camera of size 5 on a 16:9 screen, height is 10 and width about 17.78.
	/// </summary>
	public static float width{
		get{
			return right - left;
		}
	}
	
	public static float height{
		get{
			return top - bottom;
		}
	}
}
