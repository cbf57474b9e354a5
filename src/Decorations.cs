/*
 * Shows the decoration chosen for each numbered slot, with one child per slot in order starting at
 * slot 1, by setting each child button's sprite from GameManager. Slot 5 also toggles three hand
 * objects. Start sets the sprites first and then hides empty slots.
 */
using UnityEngine;

public class Decorations : MonoBehaviour {
	[SerializeField]
	private GameObject hands1;
	[SerializeField]
	private GameObject hands2;
	[SerializeField]
	private GameObject hands3;

	void Start(){
		ChangeDecorations();
		ChangeDecoNotActive();
	}

	void ChangeDecorations(){
		int num = 1;
		foreach(Transform t in transform){
			UIButton		btn	    = t.GetComponent<UIButton>();

			int deco = SingletonMonoBehaviourFast<GameManager>.Instance.getUseDeco(num);
			// Slot 3 with decoration 2 gives "decoration03_2".
			btn.normalSprite = string.Format("decoration{0:d2}_{1:d}",num,deco);

			// Slot 5 at decoration 0 hides all three hand objects; any other value shows them.
			if(num == 5){
				if(deco == 0){
					hands1.SetActive(false);
					hands2.SetActive(false);
					hands3.SetActive(false);
				}else{
					hands1.SetActive(true);
					hands2.SetActive(true);
					hands3.SetActive(true);
				}
			}

			t.GetChild(0).GetComponent<UISprite>().MakePixelPerfect();
			num++;
		}
	}

	public void ChangeDecoActive(){
		int num = 1;
		foreach(int deco in SingletonMonoBehaviourFast<GameManager>.Instance.getUseDecos()){
			// The list is indexed from 1, with child num-1 for slot num.
			if(deco == 0) transform.GetChild(num-1).gameObject.SetActive(true);
			num++;
		}
	}
	public void ChangeDecoNotActive(){
		int num = 1;
		foreach(int deco in SingletonMonoBehaviourFast<GameManager>.Instance.getUseDecos()){
			// Slots whose decoration is 0 are hidden, except slots 2, 6 and 9, which stay visible
			// even when empty.
			if(deco == 0 && num != 2 && num != 6 && num != 9) transform.GetChild(num-1).gameObject.SetActive(false);
			num++;
		}
	}

	public void ChangeDecoration(int type){
		// type is a 1-based slot number, so child type-1 is that slot.
		UIButton		btn	    = transform.GetChild(type - 1).GetComponent<UIButton>();
		btn.normalSprite = string.Format("decoration{0:d2}_{1:d}",type,SingletonMonoBehaviourFast<GameManager>.Instance.getUseDeco(type));
		btn.transform.GetChild(0).GetComponent<UISprite>().MakePixelPerfect();

		if(type == 5){
			if(SingletonMonoBehaviourFast<GameManager>.Instance.getUseDeco(type) == 0){
				hands1.SetActive(false);
				hands2.SetActive(false);
				hands3.SetActive(false);
			}else{
				hands1.SetActive(true);
				hands2.SetActive(true);
				hands3.SetActive(true);
			}
		}
	}
}
