/*
 * Runs the shop's three-page scroll view and keeps item counts and owned-item buttons in step with
 * GameManager. Start registers ItemCountChange as GameManager's item-count callback. startFlag
 * stops the OnEnable call that comes before Start from reading counts early. Paging works by
 * tweening the scroll bar, with arrows that follow the centered page.
 */
using UnityEngine;

public class Shop : MonoBehaviour {

	bool btnFlag = false;
	int page = 1;
	string centerName = string.Empty;
	bool startFlag = false;

	[SerializeField]
	UIScrollBar scroll;

	[SerializeField]
	UICenterOnChild grid;

	[SerializeField]
	GameObject preBtn;

	[SerializeField]
	GameObject nextBtn;

	[SerializeField]
	Number item1;

	[SerializeField]
	Number item2;

	[SerializeField]
	BoxCollider[] box;

	[SerializeField]
	UIButton[] btns;

	[SerializeField]
	GameObject rewardBtn;
	


	// Use this for initialization
	void Start () {
		startFlag = true;
		grid.onFinished = OnScrollFinished;

		item1.setCount (SingletonMonoBehaviourFast<GameManager>.Instance.getItem (0));
		item2.setCount (SingletonMonoBehaviourFast<GameManager>.Instance.getItem (1));

		// Items 2 to 5 map to button slots 0 to 3. Each owned item gets its collider disabled and
		// its button's OnEnabled called; nothing in this class turns a slot back.
		for (int i = 2; i<6; ++i) {
			if(SingletonMonoBehaviourFast<GameManager>.Instance.getItem(i) > 0)
			{
				ButtonChange(i-2);
			}
		}

		SingletonMonoBehaviourFast<GameManager>.Instance.onItemCount = ItemCountChange;

		if (Application.platform == RuntimePlatform.Android) {
			rewardBtn.SetActive(true);
		} else {
			rewardBtn.SetActive(false);
		}
	}

	void OnEnable()
	{
		ItemCountChange ();
	}

	public void ItemCountChange()
	{
		if (startFlag) {
			Debug.Log ("Shop : ItemCountChange");
			item1.setCount (SingletonMonoBehaviourFast<GameManager>.Instance.getItem (0));
			item2.setCount (SingletonMonoBehaviourFast<GameManager>.Instance.getItem (1));
			
			for (int i = 2; i<6; ++i) {
				if(SingletonMonoBehaviourFast<GameManager>.Instance.getItem(i) > 0)
				{
					ButtonChange(i-2);
				}
			}
		}
	}

	void ButtonChange(int number)
	{
		box [number].enabled = false;
		btns [number].OnEnabled ();
	}
	
	public void NextPage()
	{
		// Presses are ignored until CompleteHandler clears btnFlag after the 0.5 s tween.
		if (btnFlag) {
			return;
		}
		
		btnFlag = true;
		page++;
		movePage ();
	}
	
	public void PrePage()
	{
		if (btnFlag) {
			return;
		}
		
		btnFlag = true;
		page--;
		movePage ();
	}
	
	void movePage()
	{
		// Maps the page to the bar value, e.g. 1 gives 0, 2 gives 0.5 and 3 gives 1.
		iTween.ValueTo (this.gameObject, iTween.Hash (
			"from", scroll.value,
			"to", 0.5f*(page-1),
			"time", 0.5f,
			"onupdate", "UpdateHandler",
			"oncomplete","CompleteHandler",
			"easetype", iTween.EaseType.linear));
	}
	
	void UpdateHandler(float v)
	{
		scroll.value = v;
	}
	
	void CompleteHandler()
	{
		Debug.Log ("CompleteHandler : Page" + page);
		ChangeButton ("Page" + page);
		btnFlag = false;
	}
	
	void OnScrollFinished()
	{
		string center = grid.centeredObject.name;
		if (centerName.Equals (center)) {
			return;
		}
		
		Debug.Log ("OnScrollFinished : " + center);
		ChangeButton (center);
	}

	void ChangeButton (string center)
	{
		centerName = center;
		// Only page and the arrows' visibility change here; the scroll value is left to the tween
		// or to the centering.
		switch (centerName) {
		case "Page1":
			page = 1;
			preBtn.SetActive (false);
			nextBtn.SetActive (true);
			break;
		case "Page2":
			page = 2;
			preBtn.SetActive (true);
			nextBtn.SetActive (true);
			break;
		case "Page3":
			page = 3;
			preBtn.SetActive (true);
			nextBtn.SetActive (false);
			break;
		}
	}

}
