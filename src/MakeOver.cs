/*
 * Drives a room make-over screen: the player picks a decoration category, previews its variants,
 * buys locked ones with coins and applies a choice, and can also preview and apply wallpaper
 * colours. Ownership, coins and the applied selection live in GameManager. This class keeps only
 * the current category (type), the previewed variant (number), the variant offered for purchase
 * (buyNumber) and the previewed wallpaper. Only SelectClose, BuyChange and ChangeWallType commit
 * anything; CloseMakeOver just toggles panels.
 */
using UnityEngine;

public class MakeOver : MonoBehaviour {

	[SerializeField]
	float[] aspects;

	[SerializeField]
	Number myCoin,price;

	[HideInInspector]
	public int type;

	int number,buyNumber;

	[SerializeField]
	Transform selectedMark;

	[SerializeField]
	Transform selectMark;

	[SerializeField]
	Transform grid;

	[SerializeField]
	UISprite view;

	[SerializeField]
	UISprite defThumbnail;

	[SerializeField]
	UISprite[] thumbnail;

	[SerializeField]
	GameObject[] locks;

	[SerializeField]
	GameObject frame;
	
	[SerializeField]
	GameObject wallPaper;

	[SerializeField]
	GameObject background;

	[SerializeField]
	GameObject dText;

	[SerializeField]
	GameObject subtitle;

	[SerializeField]
	GameObject thumbnailView;

	[SerializeField]
	GameObject BuyView;

	[SerializeField]
	UILabel itemDescript;

	[SerializeField]
	UILabel catBalloon;
	 
	[SerializeField]
	GameObject anchorR;

	[SerializeField]
	Number compNum;

	
	//WallPaper

	int tempWallType;

	[SerializeField]
	UISprite bgTop;

	[SerializeField]
	UISprite wDesign;

	[SerializeField]
	UISprite wGradeL;

	[SerializeField]
	UISprite wGradeR;

	[SerializeField]
	UISprite fDesign;

	[SerializeField]
	UISprite wDeco;

	[SerializeField]
	Color[] bgColor;

	[SerializeField]
	Color[] wColor;

	[SerializeField]
	Color[] gColor;

	[SerializeField]
	Color[] fColor;


	[SerializeField]
	Transform wSelectedMark;
	
	[SerializeField]
	Transform wSelectMark;
	
	[SerializeField]
	Transform wGrid;
	 

	/// <summary>
	/// Coin prices indexed by [category][variant]. Variant 0 costs 0, and category 0 holds only
	/// that entry, so buyNumber must lie within its category's row.
	/// </summary>
	[SerializeField]
	int[][] decoPrice = new int[][] {
		new int[] {0},
		new int[] {0,1200,1200,1200},
		new int[] {0,1000,1000,1000},
		new int[] {0,1200,2400,4000},
		new int[] {0,6000,6000,6000},
		new int[] {0,3000,5000,7000},
		new int[] {0,2000,2000,2000},
		new int[] {0,1200,3000,6000},
		new int[] {0,1200,2400,4000},
		new int[] {0,3600,3600,3600},
		new int[] {0,3000,3000,3000},
		new int[] {0,6000,12000,18000}
	};

	/// <summary>
	/// Analytics labels indexed by category, in the same order as decoPrice.
	/// </summary>
	string[] decoName = new string[] {string.Empty,"地毯","棚","摆设（架）","沙发","时钟","桌子","摆设（桌子）","絵","窓","摆设（地）","吊灯" };

	void OnEnable()
	{
		// Every enable starts from the closed layout.
		CloseMakeOver ();
	}

	void Start()
	{
		SetPercent();
	}

	public void ShowDecorations(string spriteName)
	{
		anchorR.SetActive (false);
		frame.SetActive (true);
		background.SetActive (true);
		dText.SetActive (false);
		subtitle.SetActive (true);

		// Picking the sprite that is already previewed only reopens the panels and leaves the
		// selection unchanged.
		if (view.spriteName.Equals (spriteName)) {
			return;
		}

		Debug.Log("spriteName : "+spriteName);
		int length = spriteName.Length;
		// Parses the name's tail. For decoration03_2, length-4 gives "03" as type and the last
		// character gives 2 as number, so this expects a one-digit variant.
		type = int.Parse(spriteName.Substring(length-4,2));
		number = int.Parse(spriteName.Substring(length-1,1));
		ChangeViewSprite(grid.GetChild(number));
		selectedMark.position = selectMark.position;
		view.spriteName = spriteName;
		ChangeThumbnail ();
	}

	void ChangeThumbnail()
	{
		int activeNumber = 1;
		foreach (GameObject go in locks) {
			// Lock icons map to variants from 1 upward; each icon shows when GameManager reports
			// that variant as still locked.
			go.SetActive(!SingletonMonoBehaviourFast<GameManager>.Instance.getMyDecoAnlock(type,activeNumber++));
		}

		activeNumber = 1;
		foreach (UISprite sp in thumbnail) {
			sp.spriteName = string.Format("decoration{0:d2}_{1:d}",type,activeNumber++);

			sp.aspectRatio = aspects[type];
			sp.MakePixelPerfect ();
			if (type != 10) {
				sp.width = 131;
			} else {
				sp.width = 80;
			}
		}

		// Categories 2, 6 and 9 have a real variant-0 sprite; the others show the set_no_txt
		// placeholder instead.
		if (type == 2 || type == 6 || type == 9) {
			defThumbnail.spriteName = string.Format("decoration{0:d2}_{1:d}",type,0);
			defThumbnail.aspectRatio = aspects[type];
			defThumbnail.MakePixelPerfect ();
			defThumbnail.width = 131;
		} else {
			defThumbnail.spriteName = "set_no_txt";
			defThumbnail.aspectRatio = 3.133333f;
			defThumbnail.MakePixelPerfect ();
			defThumbnail.width = 124;
		}
	}



	public void ChangeViewSprite(Transform tr)
	{
		// Grid child names are variant numbers. An unlocked variant becomes the selection, while a
		// locked one opens the purchase view.
		int dNum = int.Parse(tr.name);
		if(SingletonMonoBehaviourFast<GameManager>.Instance.getMyDecoAnlock(type,dNum))
		{
			Debug.Log("ANLOCK : "+dNum);
			number = dNum;
			selectMark.position = tr.position;
			ShowSelectView();

			if ((type == 2 || type == 6 || type == 9) && dNum == 0) {
				catBalloon.text = "这个家具没有特殊效果～";
			} else {
				catBalloon.text = SingletonMonoBehaviourFast<GameManager>.Instance.getDecoParamText(type,dNum);
			}

		}else
		{
			Debug.Log("LOCK : "+dNum);
			buyNumber = dNum;
			ShowBuyView();
		}

		// Runs in both branches, so a locked variant is still previewed.
		view.spriteName = string.Format("decoration{0:d2}_{1:d}",type,dNum);
		view.aspectRatio = aspects[type];
		view.MakePixelPerfect ();
		if (type != 10) {
			view.width = 155;
		} else {
			view.width = 100;
		}
	}

	void ShowSelectView()
	{
		view.spriteName = string.Format("decoration{0:d2}_{1:d}",type,number);
		thumbnailView.SetActive (true);
		BuyView.SetActive (false);

		view.transform.parent.localPositionXY (-170f, 50);
	}

	void ShowBuyView()
	{
		thumbnailView.SetActive (false);
		BuyView.SetActive (true);

		itemDescript.text = SingletonMonoBehaviourFast<GameManager>.Instance.getDecoParamText(type,buyNumber);

		myCoin.setNumber (SingletonMonoBehaviourFast<GameManager>.Instance.getMyCoin ());
		price.setNumber (decoPrice [type] [buyNumber]);
		view.transform.parent.localPositionXY (0f,70);
	}

	public void SelectClose()
	{
		selectedMark.position = selectMark.position;
		SingletonMonoBehaviourFast<GameManager>.Instance.changeUseDeco (type, number);
		CloseMakeOver ();
	}

	public void Buy()
	{
		// GameManager decides the purchase at the price passed in. On success the completion
		// percent, the view and the lock icons are refreshed before the dialog and the analytics
		// event.
		if (SingletonMonoBehaviourFast<GameManager>.Instance.buyMyDeco (type, buyNumber, decoPrice [type] [buyNumber])) {
			SetPercent();
			ShowSelectView();
			ChangeThumbnail();

			SingletonMonoBehaviourFast<GameManager>.Instance.dialog.BuySuccess();

			// The label is the category name followed by the variant, e.g. type 5 with variant 3
			// gives decoName[5] then 3.
			GAEvent evt = new GAEvent("Buy",decoName[type]+buyNumber);
			GoogleAnalytics.instance.Add(evt);

			GoogleAnalytics.instance.Dispatch();
		} else {
			ShowSelectView();
			SingletonMonoBehaviourFast<GameManager>.Instance.dialog.BuyFailed();
		}
	}

	public void BuyChange()
	{
		Debug.Log ("BuyChange : "+buyNumber);
		// Makes the variant just bought the selection, then commits it and closes through
		// SelectClose.
		number = buyNumber;
		SelectClose ();
	}

	void SetPercent()
	{
		compNum.setNumber (SingletonMonoBehaviourFast<GameManager>.Instance.completePercent ());
	}

	public void CancelBuy()
	{
		ShowSelectView ();
	}

	public void CloseMakeOver()
	{
		anchorR.SetActive (true);
		frame.SetActive (false);
		wallPaper.SetActive (false);
		background.SetActive (false);
		dText.SetActive (true);
		subtitle.SetActive (false);
	}

	/// <summary>
	/// Rebuilds aspects for categories 1 to 11 from each category's variant-1 sprite, so aspects
	/// needs at least 12 entries; the view is left showing category 11.
	/// </summary>
	void GetAspects()
	{
		for (int i = 1; i <= 11; i++) {
				view.spriteName = string.Format("decoration{0:d2}_{1:d}",i,1);
				view.MakePixelPerfect();
				aspects[i] = view.aspectRatio;
		}
	}

	public void ShowWallPaper()
	{
		int num = SingletonMonoBehaviourFast<GameManager>.Instance.getWallType ();
		// The wallpaper number in use is taken as the index of a child in wGrid.
		Transform tr = wGrid.GetChild(num);
		wallPaper.SetActive (true);
		background.SetActive (true);
		dText.SetActive (false);

		ChangeSelectView (tr);
	}

	public void ChangeSelectView(Transform tr)
	{
		int wNum = int.Parse(tr.name);
		// tempWallType starts at 0, so a first request for wallpaper 0 returns here without
		// recolouring.
		if (tempWallType == wNum) {
			return;
		}

		wSelectMark.position = tr.position;
		SelectWallPaper (wNum);
	}

	void SelectWallPaper(int type)
	{
		tempWallType = type;
		bgTop.color = bgColor [type];
		wDesign.color = wColor [type];
		wGradeL.color = gColor [type];
		wGradeR.color = gColor [type];
		fDesign.color = fColor [type];
		// The name is a_0 followed by type+4, e.g. type 2 gives a_06 and type 6 gives a_010.
		wDeco.spriteName = "a_0"+(type+4);
	}

	public void ChangeWallType()
	{
		// This is the only place the previewed wallpaper is recorded in GameManager.
		wSelectedMark.position = wSelectMark.position;
		SingletonMonoBehaviourFast<GameManager>.Instance.changeUseWallType (tempWallType);
		CloseMakeOver ();
	}

}
