/*
 * Follows the player vertically once it climbs above its starting height, but stays still from
 * OnDisable until MoveOk is called.
 */
using UnityEngine;

public class CameraControll : MonoBehaviour {

	[SerializeField]
	Transform Player;

	[SerializeField]
	Transform myTrans;

	[SerializeField]
	float fixY;

	[SerializeField]
	float playerY;

	[SerializeField]
	bool flag;

	// Use this for initialization
	void Start () {
		fixY = Player.localPosition.y;
	}

	void OnDisable()
	{
		flag = true;
		myTrans.localPositionY (2.0f);
	}

	public void MoveOk()
	{
		flag = false;
	}

	void LateUpdate()
	{
		playerY = Player.localPosition.y - fixY;
		if (playerY <= 0 || flag) {
			return;
		}
		// Aims at half the climb, so a player 4 units above its start gives a target of 2.
		myTrans.localLerpMoveY (playerY/2);
	}
}
