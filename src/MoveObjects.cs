using UnityEngine;

/// <summary>
/// Scrolls the race course toward the end line; the floor pieces take turns at the front.
/// </summary>
public class MoveObjects : MonoBehaviour {

	[SerializeField]
	float speed;

	[SerializeField]
	Transform[] floors;

	[SerializeField]
	float floorWidth;

	int front;

	void Update(){
		transform.addPositionX(speed*Time.deltaTime);
	}

	/// <summary>
	/// The front piece has reached the end line: it goes back behind the last one.
	/// </summary>
	public void Respawn(){
		Transform last = floors[(front + floors.Length - 1) % floors.Length];
		floors[front].localPositionX(last.localPosition.x + floorWidth);
		front = (front + 1) % floors.Length;
	}
}
