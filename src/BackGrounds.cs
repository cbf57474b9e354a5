/*
 * Recolors the serialized sprites from color arrays indexed by the wall type GameManager reports,
 * and swaps the decoration sprite; this runs on Start and again whenever ChagneWallPaper is
 * called.
 */
using UnityEngine;

public class BackGrounds : MonoBehaviour {
	[SerializeField]
	private UISprite	bgTop;
	[SerializeField]
	private UISprite	wDesign;
	[SerializeField]
	private UISprite	wGradeL;
	[SerializeField]
	private UISprite	wGradeR;
	[SerializeField]
	private UISprite	fDesign;
	[SerializeField]
	private UISprite	wDeco;

	[SerializeField]
	public Color[]		bgColor;
	[SerializeField]
	public Color[]		wColor;
	[SerializeField]
	public Color[]		gColor;
	[SerializeField]
	public Color[]		fColor;

	private void Start(){
		ChagneWallPaper();
	}

	public void ChagneWallPaper(){
		int type = SingletonMonoBehaviourFast<GameManager>.Instance.getWallType();
		
		bgTop.color = bgColor[type];
		wDesign.color = wColor[type];
		wGradeL.color = gColor[type];
		wGradeR.color = gColor[type];
		fDesign.color = fColor[type];
		// The type indexes every color array, so each needs at least type+1 entries; type 0 gives
		// "a_04" and type 2 gives "a_06".
		wDeco.spriteName = "a_0" + (4 + type);	
	}
}
