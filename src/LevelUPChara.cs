using UnityEngine;

/// <summary>
/// The character shown in the level-up dialog; Dialog sends ChangCharacter with the new level.
/// </summary>
public class LevelUPChara : MonoBehaviour {

	void ChangCharacter(int level){
		UISprite sp = GetComponent<UISprite>();
		sp.spriteName = string.Format("chara{0:d2}",level);
		sp.MakePixelPerfect();
	}
}
