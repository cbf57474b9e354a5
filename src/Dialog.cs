/*
 * Runs one modal dialog at a time. Each public entry point closes the open dialog, sets dName and
 * any text or layout, and then ShowDialog activates the child of frames named like the enum member
 * and plays the open animation. AFlag is true while that animation runs. Every entry point and
 * HideDialog return at once while it is set, so nothing opens or closes mid-animation. HideDialog
 * undoes the layout changes the entry points make and resets dName to Null.
 */
using UnityEngine;
using System.Collections;

public class Dialog : MonoBehaviour {
	private enum DialogName
	{
		Null,
		dState,
		dMessage,
		dBuyMessage,
		dLevelUP,
		dReview,
		dSetting,
		dSelect,
		dDaily,
		dCredit,
		dEERecommend,
		dLERecommend,
		dEnemyItem,
		dLifeItem,
		dUseItem,
		dScreenShot,
	};
	/// <summary>
	/// Null means no dialog is open; the other members must match child names under frames, because
	/// ShowDialog and HideDialog look them up with ToString.
	/// </summary>
	private DialogName	dName = DialogName.Null;

	/// <summary>
	/// Serialized, so its start value comes from the inspector; only DialogAnimation sets it back
	/// to false.
	/// </summary>
	[SerializeField]
	private bool	AFlag = false;

	[SerializeField]
	private UISprite	frameSp;
	[SerializeField]
	private Transform	frames;
	[SerializeField]
	private GameObject	blackBack;
	[SerializeField]
	private GameObject	closeBtn;
	[SerializeField]
	private UISprite	closeBtnSp;
	[SerializeField]
	private UILabel		txtLabel;


	/// <summary>
	/// Selects the item for UseItem; EnemyRecoveryItem sets it to 0 and LifeRecoveryItem sets it to
	/// 1.
	/// </summary>
	[SerializeField]
	private int			itemNum;
	[SerializeField]
	private UISprite	bItem;
	[SerializeField]
	private UISprite	aItem;
	[SerializeField]
	private UILabel		tLabel;
	[SerializeField]
	private UILabel		bLabel;
	[SerializeField]
	private UILabel		aLabel;
	[SerializeField]
	private string[]	titleText;
	[SerializeField]
	private string[]	itemName;

	[SerializeField]
	private UISprite	bonusItem;

	[SerializeField]
	private UITexture	texture;
	[SerializeField]
	private GameObject	levelUPChara;

	public void BuySuccess(){
		if(AFlag) return;
		// Closing first keeps only one named child active; HideDialog cannot return early here
		// because AFlag was just checked to be false.
		if(dName != DialogName.Null) HideDialog();
		dName = DialogName.dBuyMessage;
		ShowSmallDialog(105);
	}

	public void BuyFailed(){
		if(AFlag) return;
		if(dName != DialogName.Null) HideDialog();
		txtLabel.text = "所持硬币不够！";
		// Single-line messages sit at y 5; the multi-line ones in Complete and StoryComplete use
		// 32 and 34.
		txtLabel.transform.localPositionY(5);
		dName = DialogName.dMessage;
		ShowSmallDialog(0);
	}

	public void GetItem(){
		if(AFlag) return;
		if(dName != DialogName.Null) HideDialog();
		txtLabel.text = "恭喜完成任务！ \n取得了道具。";
		txtLabel.transform.localPositionY(5);
		dName = DialogName.dMessage;
		ShowSmallDialog(0);
	}

	public void NoItem(){
		if(AFlag) return;
		if(dName != DialogName.Null) HideDialog();
		txtLabel.text = "没有道具！";
		txtLabel.transform.localPositionY(5);
		dName = DialogName.dMessage;
		ShowSmallDialog(0);
	}
	public void NotClear(){
		if(AFlag) return;
		if(dName != DialogName.Null) HideDialog();
		txtLabel.text = "这个任务\n还没有成功！";
		txtLabel.transform.localPositionY(5);
		dName = DialogName.dMessage;
		ShowSmallDialog(0);
	}

	public void Complete(){
		if(AFlag) return;
		if(dName != DialogName.Null) HideDialog();
		txtLabel.text = "秘密爱丽丝\n▼开启条件▼\n★看过结局\n★完成全任务\n★集齐家具";
		txtLabel.transform.localPositionY(32);
		dName = DialogName.dMessage;
		ShowSmallDialog(0);
	}

	public void StoryComplete(){
		if(AFlag) return;
		if(dName != DialogName.Null) HideDialog();
		txtLabel.text = "恭喜通关！ \n努力开启秘密爱丽丝吧♪\n▼开启条件▼\n★看过结局（已完成！ ）\n★完成全任务\n★集齐家具";
		txtLabel.transform.localPositionY(34);
		dName = DialogName.dMessage;
		ShowSmallDialog(0);
	}

	public void UseItem(){
		if(AFlag) return;
		if(dName != DialogName.Null) HideDialog();
		closeBtn.SetActive(false);
		bItem.spriteName = itemName[itemNum];
		aItem.spriteName = itemName[itemNum];
		tLabel.text = titleText[itemNum];
		// The count is read before useItem, so the two labels show it before and after use.
		bLabel.text = SingletonMonoBehaviourFast<GameManager>.Instance.getItem(itemNum) + "コ";
		aLabel.text = SingletonMonoBehaviourFast<GameManager>.Instance.useItem(itemNum) + "コ";
		dName = DialogName.dUseItem;
		ShowSmallDialog(0);
	}

	public void EnemyRecoveryItem(){
		if(AFlag) return;
		if(dName != DialogName.Null) HideDialog();

		// With none of item 0, the no-item message opens instead of the item dialog.
		if(SingletonMonoBehaviourFast<GameManager>.Instance.getItem(0) == 0){
			NoItem();
			return;
		}

		itemNum = 0;
		dName = DialogName.dEnemyItem;
		closeBtn.transform.localPositionX(105);
		ShowDialog();
	}

	public void LifeRecoveryItem(){
		if(AFlag) return;
		if(dName != DialogName.Null) HideDialog();
		
		if(SingletonMonoBehaviourFast<GameManager>.Instance.getItem(1) == 0){
			NoItem();
			return;
		}

		itemNum = 1;
		dName = DialogName.dLifeItem;
		closeBtn.transform.localPositionX(105);
		ShowDialog();
	}

	public void EnemyEmptyRecommend(){
		if(AFlag) return;
		if(dName != DialogName.Null) HideDialog();
		dName = DialogName.dEERecommend;
		SingletonMonoBehaviourFast<GameManager>.Instance.AdfurikunInterCall(60, 0.75f);
		ShowDialog();
	}
	
	public void LifeEmptyRecommend(){
		if(AFlag) return;
		if(dName != DialogName.Null) HideDialog();
		dName = DialogName.dLERecommend;
		ShowDialog();
	}

	public void DailyBonus(int num){
		if(AFlag) return;
		if(dName != DialogName.Null) HideDialog();
		dName = DialogName.dDaily;
		// num 3 gives "item_03".
		bonusItem.spriteName = "item_0" + num;
		bonusItem.MakePixelPerfect();
		ShowDialog();
	}

	public void ShowState(){
		if(AFlag) return;
		if(dName != DialogName.Null) HideDialog();
		closeBtn.SetActive(false);
		dName = DialogName.dState;
		ShowDialog();
	}

	public void ShowSettingDialog(){
		if(AFlag) return;
		if(dName != DialogName.Null) HideDialog();
		dName = DialogName.dSetting;
		ShowDialog();
	}

	public void ShowCreditDialog(){
		if(AFlag) return;
		if(dName != DialogName.Null) HideDialog();
		dName = DialogName.dCredit;
		ShowDialog();
	}

	public void ShowSelect(){
		if(AFlag) return;
		if(dName != DialogName.Null) HideDialog();
		// Swaps the close button to a cancel sprite; HideDialog restores close_bt.
		closeBtn.GetComponent<UIButton>().normalSprite = "cancel_bt";
		closeBtnSp.spriteName = "cancel_bt";
		dName = DialogName.dSelect;
		ShowDialog();
	}

	public void ShowLevelUPDialog(){
		if(AFlag) return;
		if(dName != DialogName.Null) HideDialog();
		closeBtn.transform.localPositionX(180);
		dName = DialogName.dLevelUP;
		ShowDialog();
		SingletonMonoBehaviourFast<GameManager>.Instance.LevelSE();
		// Sends the current level by name-based SendMessage, so levelUPChara needs a
		// ChangCharacter method that takes it.
		levelUPChara.SendMessage("ChangCharacter",SingletonMonoBehaviourFast<GameManager>.Instance.getLevel());
	}

	public void ShowReviewDialog(){
		if(AFlag) return;
		if(dName != DialogName.Null) HideDialog();
		dName = DialogName.dReview;
		closeBtn.SetActive(false);
		ShowDialog();
	}

	public void ShowScreenShotDialog(){
		if(AFlag) return;
		if(dName != DialogName.Null) HideDialog();
		closeBtn.transform.localPositionX(180);
		dName = DialogName.dScreenShot;
		// Does not call ShowDialog; it only sets dName and hands texture to
		// GameManager.ScreenShot.
		SingletonMonoBehaviourFast<GameManager>.Instance.ScreenShot(texture);
	}

	/// <summary>
	/// x is the close button's x position; small dialogs use frame width 650, frames shifted by 25,
	/// and the button at y -105.
	/// </summary>
	private void ShowSmallDialog(float x){
		frameSp.width = 650;
		frames.localPositionX(25);
		closeBtn.transform.localPositionXY(x,-105);
		ShowDialog();
	}

	public void ShowDialog(){
		SingletonMonoBehaviourFast<GameManager>.Instance.DialogSE();

		// TapIgnore stays on until HideDialog turns it off.
		SingletonMonoBehaviourFast<GameManager>.Instance.TapIgnore(true);
		blackBack.SetActive(true);
		AFlag = true;
		frames.gameObject.SetActive(true);
		// Throws if no child of frames has the enum member's name.
		frames.FindChild(dName.ToString()).gameObject.SetActive(true);
		StartCoroutine("DialogAnimation");
	}

	private IEnumerator DialogAnimation(){
		GetComponent<Animation>().Play("DialogAnimation");
		// Polls each frame until the open animation stops, then clears AFlag so dialogs can change
		// again.
		while(GetComponent<Animation>().isPlaying){
			yield return null;
		}
		AFlag = false;
	}

	public void HideDialog(){
		if(AFlag) return;
		SingletonMonoBehaviourFast<GameManager>.Instance.TapIgnore(false);
		closeBtn.GetComponent<UIButton>().normalSprite = "close_bt";
		closeBtnSp.spriteName = "close_bt";
		blackBack.SetActive(false);
		frames.gameObject.SetActive(false);
		frameSp.MakePixelPerfect();
		frames.FindChild(dName.ToString()).gameObject.SetActive(false);
		frames.localPositionX(0);
		// Restores the close button that UseItem, ShowState or ShowReviewDialog hide, along with
		// its default position (0, -135).
		closeBtn.SetActive(true);
		closeBtn.transform.localPositionXY(0,-135);
		// Closing the level-up dialog is what moves GameManager to the next chapter.
		if(dName == DialogName.dLevelUP)
			SingletonMonoBehaviourFast<GameManager>.Instance.NextChapter();
		// Clears the texture that was passed to ScreenShot.
		texture.mainTexture = null;
		dName = DialogName.Null;
	}
}
