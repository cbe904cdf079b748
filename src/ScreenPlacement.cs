/*
 * Static helpers that give the world positions of the screen's center, edge midpoints and corners
 * as seen by the camera tagged GuiCamera. Each getter converts a screen pixel point at the
 * camera's depth into world space. When Android TV mode is saved as on, it then moves the point
 * inward by extraCropValue on each affected axis. Last, GetCorrectPosition snaps the point down to
 * a 0.0625 grid. The camera is looked up again on every access.
 */
using UnityEngine;

public class ScreenPlacement : MonoBehaviour {
	
	public static float extraCropValue = 0.4375f;
	
	/// <summary>
	/// Is to accomodate for the overscan on android TV.
	/// </summary>
	/// <value><c>true</c> if is android tv; otherwise, <c>false</c>.</value>
	public static bool isAndroidTv
	{
		get{
			
			// This is read from saved data on every access and defaults to off.
			return SaveData.GetBool("AndroidTvModeOn", false);
		}
	}
	
	/// <summary>
	/// Gets the gui camera.
	/// </summary>
	/// <value>The gui camera.</value>
	public static Camera guiCamera
	{
		get
		{
			Camera cam = GameObject.FindGameObjectWithTag("GuiCamera").GetComponent<Camera>();
			return cam;
		}
	}

	//in case gui camera in other position
	public static float zDepth
	{
		get{
			// The distance from the camera to the z = 0 plane, so screen points convert onto that
			// plane. For example, a camera at z -10 gives a depth of 10.
			return -guiCamera.transform.position.z;
		}
	}
	
	public static Vector3 center
	{
		get
		{
			// Integer division rounds half sizes down. For example, a width of 1281 gives 640.
			Vector3 guiVector = new Vector3(Screen.width/2,Screen.height/2,zDepth);
			Vector3 worldPos = guiCamera.ScreenToWorldPoint(guiVector);
			Vector3 screenPosInWorld = GetCorrectPosition(worldPos);
			return screenPosInWorld;
		}
	}
	
	public static Vector3 bottomCenter
	{
		get
		{
			Vector3 guiVector = new Vector3(Screen.width/2,0,zDepth);
			Vector3 worldPos = guiCamera.ScreenToWorldPoint(guiVector);
			// The inward shifts follow one pattern: the bottom edge moves up, the top moves down,
			// the left moves right and the right moves left. Corners shift on both axes.
			worldPos += isAndroidTv ? new Vector3(0,extraCropValue, 0) : Vector3.zero ;

			Vector3 screenPosInWorld = GetCorrectPosition(worldPos);
			
			return screenPosInWorld;
		}
	}
	
	public static Vector3 topCenter
	{
		get
		{
			Vector3 guiVector = new Vector3(Screen.width/2,Screen.height,zDepth);
			Vector3 worldPos = guiCamera.ScreenToWorldPoint(guiVector);
			worldPos += isAndroidTv ? new Vector3(0,-extraCropValue, 0) : Vector3.zero ;
			
			Vector3 screenPosInWorld = GetCorrectPosition(worldPos);
			
			return screenPosInWorld;
		}
	}
	
	public static Vector3 leftCenter
	{
		get
		{
			Vector3 guiVector = new Vector3(0,Screen.height/2,zDepth);
			Vector3 worldPos = guiCamera.ScreenToWorldPoint(guiVector);
			worldPos += isAndroidTv ? new Vector3(extraCropValue,0, 0) : Vector3.zero ;
			
			Vector3 screenPosInWorld = GetCorrectPosition(worldPos);
			
			return screenPosInWorld;
		}
	}
	
	public static Vector3 rightCenter
	{
		get
		{
			Vector3 guiVector = new Vector3(Screen.width,Screen.height/2,zDepth);
			Vector3 worldPos = guiCamera.ScreenToWorldPoint(guiVector);
			worldPos += isAndroidTv ? new Vector3(-extraCropValue,0, 0) : Vector3.zero ;
			
			Vector3 screenPosInWorld = GetCorrectPosition(worldPos);
			
			return screenPosInWorld;
		}
	}
	
	public static Vector3 bottomLeft
	{
		get
		{
			Vector3 guiVector = new Vector3(0,0,zDepth);
			Vector3 worldPos = guiCamera.ScreenToWorldPoint(guiVector);
			worldPos += isAndroidTv ? new Vector3(extraCropValue,extraCropValue, 0) : Vector3.zero ;
			
			Vector3 screenPosInWorld = GetCorrectPosition(worldPos);
			
			return screenPosInWorld;
		}
	}
	
	public static Vector3 bottomRight
	{
		get
		{
			Vector3 guiVector = new Vector3(Screen.width,0,zDepth);
			Vector3 worldPos = guiCamera.ScreenToWorldPoint(guiVector);
			worldPos += isAndroidTv ? new Vector3(-extraCropValue,extraCropValue, 0) : Vector3.zero ;
			
			Vector3 screenPosInWorld = GetCorrectPosition(worldPos);
			
			return screenPosInWorld;
		}
	}
	
	public static Vector3 topLeft
	{
		get
		{
			Vector3 guiVector = new Vector3(0,Screen.height,zDepth);
			Vector3 worldPos = guiCamera.ScreenToWorldPoint(guiVector);
			worldPos += isAndroidTv ? new Vector3(extraCropValue,-extraCropValue, 0) : Vector3.zero ;
			
			Vector3 screenPosInWorld = GetCorrectPosition(worldPos);
			
			return screenPosInWorld;
		}
	}
	
	public static Vector3 topRight
	{
		get
		{
			Vector3 guiVector = new Vector3(Screen.width,Screen.height,zDepth);
			Vector3 worldPos = guiCamera.ScreenToWorldPoint(guiVector);
			worldPos += isAndroidTv ? new Vector3(-extraCropValue,-extraCropValue, 0) : Vector3.zero ;
			
			Vector3 screenPosInWorld = GetCorrectPosition(worldPos);
			
			return screenPosInWorld;
		}
	}

	/// <summary>
	/// Floors each axis to a multiple of 0.0625 by splitting off the whole part and flooring the
	/// fraction into sixteenths. For example, 3.1 gives 3 + floor(1.6)*0.0625 = 3.0625, and -2.3
	/// gives -3 + floor(11.2)*0.0625 = -2.3125. Values already on the grid are left as they are.
	/// </summary>
	public static Vector3 GetCorrectPosition(Vector3 currentPos){
		Vector3 screenPosInWorld = currentPos;
		if (Mathf.Abs(screenPosInWorld.y)%0.0625f > 0)
		{
			float camY = Mathf.Floor(screenPosInWorld.y);
			float y1 = screenPosInWorld.y - camY;
			float y2 = Mathf.Floor(y1 / 0.0625f);
			screenPosInWorld.y = camY + y2 * 0.0625f;
		}
		
		if (Mathf.Abs(screenPosInWorld.x)%0.0625f > 0)
		{
			float camY = Mathf.Floor(screenPosInWorld.x);
			float y1 = screenPosInWorld.x - camY;
			float y2 = Mathf.Floor(y1 / 0.0625f);
			screenPosInWorld.x = camY + y2 * 0.0625f;
		}
		return screenPosInWorld;
	}
}
