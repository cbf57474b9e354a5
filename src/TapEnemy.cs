using UnityEngine;

/// <summary>
/// An enemy of the race; EnemyPool makes it one kind or another.
/// </summary>
public class TapEnemy : MonoBehaviour {

	public int type;

	[SerializeField]
	int rate;

	[SerializeField]
	Sprite sp2;

	/// <summary>
	/// sp1 is the kind's look, shown at size scale; sp2 is its second look.
	/// </summary>
	public void ChangeType(int type,Vector2 center,float radius,Sprite sp1,Sprite sp2,int rate,float scale){
		this.type = type;
		this.rate = rate;
		this.sp2 = sp2;

		UI2DSprite sp = GetComponent<UI2DSprite>();
		sp.sprite2D = sp1;
		sp.width = (int)scale;
		sp.height = (int)scale;

		CircleCollider2D col = GetComponent<CircleCollider2D>();
		col.offset = center;
		col.radius = radius;
	}
}
