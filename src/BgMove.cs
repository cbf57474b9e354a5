/*
 * Scrolls a background along X while started: OnEnable puts it back at -568, and MoveStart and
 * MoveStop run or end the Move loop by name.
 */
using UnityEngine;
using System.Collections;

public class BgMove : MonoBehaviour {

	[SerializeField]
	float moveSpeed;
	
	[SerializeField]
	Transform myTransform;


	void OnEnable()
	{
		myTransform.localPositionX (-568f);
	}

	public void MoveStart()
	{
		StartCoroutine("Move");
	}
	
	public void MoveStop()
	{
		StopCoroutine("Move");
	}
	
	IEnumerator Move()
	{
		while(true)
		{
			myTransform.addPositionX(moveSpeed*Time.deltaTime);
			yield return 0;
		}
	}
}
