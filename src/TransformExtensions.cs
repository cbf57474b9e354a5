using UnityEngine;

/// <summary>
/// Sets one part of a transform's position or scale and keeps the rest.
/// </summary>
public static class TransformExtensions {

	public static void localPositionX(this Transform t,float x){
		t.localPosition = new Vector3(x,t.localPosition.y,t.localPosition.z);
	}

	public static void localPositionY(this Transform t,float y){
		t.localPosition = new Vector3(t.localPosition.x,y,t.localPosition.z);
	}

	public static void localPositionXY(this Transform t,float x,float y){
		t.localPosition = new Vector3(x,y,t.localPosition.z);
	}

	public static void positionXYZ(this Transform t,float x,float y,float z){
		t.position = new Vector3(x,y,z);
	}

	public static void addPositionX(this Transform t,float x){
		t.localPositionX(t.localPosition.x + x);
	}

	public static void setScaleXY(this Transform t,float s){
		t.localScale = new Vector3(s,s,t.localScale.z);
	}

	/// <summary>
	/// Each call covers a tenth of the way left to y, so a follower eases in.
	/// </summary>
	public static void localLerpMoveY(this Transform t,float y){
		t.localPositionY(Mathf.Lerp(t.localPosition.y,y,0.1f));
	}
}
