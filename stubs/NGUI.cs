// Stand-in for NGUI, the UI widget kit: the widgets hold the values the scripts give them and
// nothing is drawn.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = new Color(1, 1, 1);
	public int width, height;
	public float aspectRatio;

	public float alpha
	{
		get { return color.a; }
		set { color.a = value; }
	}

	// The art is missing, so there is no native size to take.
	public void MakePixelPerfect() { }
}

public class UISprite : UIWidget
{
	public string spriteName = "";
}

public class UI2DSprite : UIWidget
{
	public Sprite sprite2D;
}

public class UILabel : UIWidget
{
	public string text = "";
}

public class UITexture : UIWidget
{
	public Texture mainTexture;
}

public class UIButton : MonoBehaviour
{
	public string normalSprite = "";
	public bool isEnabled = true;

	// Shows the button enabled or disabled as its collider is.
	public void OnEnabled() { isEnabled = GetComponent<Collider>().enabled; }
}

public class UIScrollBar : MonoBehaviour
{
	public float value;
}

public class UICenterOnChild : MonoBehaviour
{
	public delegate void OnFinished();

	public OnFinished onFinished;
	public GameObject centeredObject;

	// Where a drag ends: the child it settles on is centred, then reported.
	public void CenterOn(Transform target)
	{
		centeredObject = target.gameObject;
		if (onFinished != null) onFinished();
	}
}
