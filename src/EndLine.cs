/*
 * A trigger line: a Floor that reaches it makes MoveObjects respawn, and anything else is
 * deactivated unless it is tagged Ignore.
 */
using UnityEngine;

public class EndLine : MonoBehaviour {

	[SerializeField]
	MoveObjects	mObjects;

	void OnTriggerEnter2D(Collider2D c)
	{
		if (c.tag.Equals ("Floor")) {
			mObjects.Respawn();
		} else if(!c.tag.Equals ("Ignore")) {
			c.gameObject.SetActive (false);
		}
	}
}
