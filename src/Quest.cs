/*
 * Shows quest progress on a three-page scrolling list and pays out rewards. Each quest's level
 * comes from GameManager. Its row shows the target from questCount and the reward from rewardCount
 * at that level, or an Acquired mark once every level is done. getItem pays by reward kind,
 * advances the quest and redraws the row. The page buttons tween the scroll bar, and btnFlag
 * blocks further presses until the tween completes.
 */
using UnityEngine;

public class Quest : MonoBehaviour {

	bool btnFlag = false;
	int page = 1;
	string centerName = string.Empty;

	[SerializeField]
	UIScrollBar scroll;

	[SerializeField]
	UICenterOnChild grid;

	[SerializeField]
	GameObject preBtn;

	[SerializeField]
	GameObject nextBtn;

	[SerializeField]
	int[] rewardType;

	[SerializeField]
	int[] irregular;



	[SerializeField]
	Transform[] clears;

	[SerializeField]
	UILabel[] questLabel;

	[SerializeField]
	UILabel[] feeLabel;

	[SerializeField]
	UISprite rewardIcon1;



	string[] questText = new string[] {
		"连续{0}天玩游戏吧",
		"赶走{0}只\n{0}扑克牌士兵吧",
		"挑战{0}次会议式赛跑",
		"用爱丽丝\n挑战{0}次赛跑",
		"用柴郡猫爱丽丝\n挑战{0}次赛跑",
		"用兔子爱丽丝\n挑战{0}次赛跑",
		"用帽商爱丽丝\n挑战{0}次赛跑",
		"用青虫爱丽丝\n挑战{0}次赛跑",
		"用花爱丽丝\n挑战{0}次赛跑",
		"用扑克牌爱丽丝\n挑战{0}次赛跑",
		"用红爱丽丝\n挑战{0}次赛跑",
		"用女王爱丽丝\n挑战{0}次赛跑",
		"用白爱丽丝\n挑战{0}次赛跑",
		"爱丽丝收集率{0}%",
		"家具收集率{0}%",
		"会议式赛跑\n通过次数 {0}次",
		"在比赛中\n踩踏敌人 {0}只",
		"ＧａｍｅＯｖｅｒ {0}次"
	};


	/// <summary>
	/// Reward amounts indexed by [quest][level], using the same level index as questCount.
	/// </summary>
	int[][] rewardCount = new int[][] {
		new int[] {1,1,500,2,2,1000,3},
		new int[] {300,500,1000,1500,2000},
		new int[] {800,1200,1600},
		new int[] {100,200,300},
		new int[] {120,240,360},
		new int[] {140,280,420},
		new int[] {160,320,480},
		new int[] {180,360,540},
		new int[] {200,400,600},
		new int[] {220,440,660},
		new int[] {240,480,720},
		new int[] {260,520,780},
		new int[] {280,560,840},
		new int[] {1,2,3,4,5},
		new int[] {1,2,3,4,3},
		new int[] {1,3,5},
		new int[] {500,1000,2000},
		new int[] {300,500,1000}
	};

	void Start()
	{
		// Swipe-driven centering also updates the page arrows, through OnScrollFinished.
		grid.onFinished = OnScrollFinished;
	}

	public void QuestClear(int num)
	{
		Debug.Log ("QuestClear : "+num);
		clears [num].gameObject.SetActive (true);
	}

	void OnEnable()
	{
		SingletonMonoBehaviourFast<GameManager>.Instance.HomeAchive ();
		for (int i = 0;i < questLabel.Length; i++) {
			ChangeQuestButton(i);
		}
	}

	void ChangeQuestButton(int number)
	{
		int level = SingletonMonoBehaviourFast<GameManager>.Instance.getQuestAchive (number);
		// A level past the last target means every stage has been claimed, so the row shows its
		// Acquired child instead of new text.
		if (level >= SingletonMonoBehaviourFast<GameManager>.Instance.questCount [number].Length) {
			questLabel[number].transform.parent.FindChild("Acquired").gameObject.SetActive(true);
		} else {
			// Fills {0} with this level's target; the second template uses {0} twice, so the same
			// count fills both places.
			questLabel [number].text = string.Format (questText [number], SingletonMonoBehaviourFast<GameManager>.Instance.questCount [number] [level]);
			feeLabel [number].text = string.Format ("+{0}", rewardCount [number] [level]);

			// For reward type 3, the icon is chosen from irregular by level: 0 shows a coin at
			// 0.75 scale, and 1 or 2 show item sprites at full scale.
			if(rewardType[number] == 3)
			{
				switch(irregular[level])
				{
				case 0:
					rewardIcon1.spriteName = "coin";
					rewardIcon1.transform.setScaleXY(0.75f);
					break;
				case 1:
					rewardIcon1.spriteName = "quest_item_1";
					rewardIcon1.transform.setScaleXY(1.0f);
					break;
				case 2:
					rewardIcon1.spriteName = "quest_item_2";
					rewardIcon1.transform.setScaleXY(1.0f);
					break;
				}
			}
		}
	}

	public void getItem(Transform tr)
	{
		SingletonMonoBehaviourFast<GameManager>.Instance.dialog.GetItem();
		
		int num = int.Parse(tr.name);
		Debug.Log ("Number : " + num);
		int level = SingletonMonoBehaviourFast<GameManager>.Instance.getQuestAchive (num);
		// Quest 0 takes its reward kind per level from irregular; every other quest uses a fixed
		// kind from rewardType. Kind 0 adds coins and kinds 1 and 2 add item 0 or 1; any other
		// kind pays nothing.
		int type = num == 0 ? irregular[level] : rewardType [num];
		int fee = rewardCount [num] [level];
		switch (type) {
		case 0: 
			Debug.Log ("Coin  : " + fee);
			SingletonMonoBehaviourFast<GameManager>.Instance.addMyCoin (fee);
			break;
		case 1:
			Debug.Log("Watch : "+fee);
			SingletonMonoBehaviourFast<GameManager>.Instance.addItem(0,fee);
			break;
		case 2:
			Debug.Log("Pie   : "+fee);
			SingletonMonoBehaviourFast<GameManager>.Instance.addItem(1,fee);
			break;
		}
		// Hides the clear mark and advances the quest, then redraws the row so it shows the next
		// level or Acquired.
		clears [num].gameObject.SetActive (false);
		SingletonMonoBehaviourFast<GameManager>.Instance.nextQuest (num);
		ChangeQuestButton (num);
	}

	public void NextPage()
	{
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
		// Tweens scroll.value linearly over 0.5 s to 0.5*(page-1), so page 1 gives 0, page 2 gives
		// 0.5 and page 3 gives 1; iTween calls both handlers by name.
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
		// Names other than Page1 to Page3 change only centerName; page and the arrows keep their
		// old state.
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
		// Snaps the bar to the page's exact position after a tween or a swipe.
		scroll.value = 0.5f * (page - 1);
	}
}
