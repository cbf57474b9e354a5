using UnityEngine;

/// <summary>
/// Keeps the player's state, which the scene sets as a save would, and joins the screens: room,
/// furniture shop, items, quests, loading, story and dialogs.
/// </summary>
public class GameManager : SingletonMonoBehaviourFast<GameManager> {

	public delegate void OnStartFinish();
	public delegate void OnItemCount();

	public Dialog dialog;

	/// <summary>
	/// Called after every change of an item count; Shop registers here.
	/// </summary>
	public OnItemCount onItemCount;

	OnStartFinish startFinish;

	[SerializeField]
	Loading loading;
	[SerializeField]
	Decorations decorations;
	[SerializeField]
	Quest quest;
	[SerializeField]
	Number enemyCoinNum;
	[SerializeField]
	GameObject tapIgnore;
	[SerializeField]
	AudioSource se;
	[SerializeField]
	AudioClip dialogClip;
	[SerializeField]
	AudioClip levelClip;

	[SerializeField]
	int coin;
	[SerializeField]
	int enemyCoin;
	[SerializeField]
	int level;
	[SerializeField]
	int wallType;

	/// <summary>
	/// 0 watch (enemy recovery), 1 pie (life recovery), 2-5 one-time shop items.
	/// </summary>
	[SerializeField]
	int[] items = new int[6];

	/// <summary>
	/// The variant in use in slots 1-11, slot num at num-1.
	/// </summary>
	[SerializeField]
	int[] useDeco = new int[11];

	/// <summary>
	/// Bit v of [type] is set when variant v of that type is owned; variant 0 always is.
	/// </summary>
	[SerializeField]
	int[] myDeco = new int[12];

	[SerializeField]
	int[] questLevel = new int[18];
	[SerializeField]
	int[] questScore = new int[18];

	/// <summary>
	/// Target per [quest][level]; each row is as long as the same row of Quest.rewardCount.
	/// </summary>
	public int[][] questCount = new int[][] {
		new int[] {1,2,3,4,5,6,7},
		new int[] {10,50,100,300,500},
		new int[] {10,30,50},
		new int[] {3,10,30},
		new int[] {3,10,30},
		new int[] {3,10,30},
		new int[] {3,10,30},
		new int[] {3,10,30},
		new int[] {3,10,30},
		new int[] {3,10,30},
		new int[] {3,10,30},
		new int[] {3,10,30},
		new int[] {3,10,30},
		new int[] {20,40,60,80,100},
		new int[] {20,40,60,80,100},
		new int[] {1,3,5},
		new int[] {50,100,300},
		new int[] {10,30,50}
	};

	/// <summary>
	/// Indexed as [type][variant], laid out like MakeOver.decoPrice.
	/// </summary>
	string[][] decoParamText = new string[][] {
		new string[] {""},
		new string[] {"Nothing placed","Race coins +1%","Race coins +2%","Race coins +3%"},
		new string[] {"No effect","Life +1","Life +1","Life +1"},
		new string[] {"Nothing placed","Jump +1%","Jump +2%","Jump +3%"},
		new string[] {"Nothing placed","Life +1","Life +1","Life +1"},
		new string[] {"Nothing placed","Race time +1s","Race time +2s","Race time +3s"},
		new string[] {"No effect","Coins +1%","Coins +1%","Coins +1%"},
		new string[] {"Nothing placed","Enemy coins +1%","Enemy coins +2%","Enemy coins +3%"},
		new string[] {"Nothing placed","Speed +1%","Speed +2%","Speed +3%"},
		new string[] {"No effect","Jump +2%","Jump +2%","Jump +2%"},
		new string[] {"Nothing placed","Coins +2%","Coins +2%","Coins +2%"},
		new string[] {"Nothing placed","Speed +2%","Speed +4%","Speed +6%"}
	};

	public int getWallType(){
		return wallType;
	}

	public void changeUseWallType(int type){
		wallType = type;
	}

	public int getUseDeco(int num){
		return useDeco[num-1];
	}

	public int[] getUseDecos(){
		return useDeco;
	}

	/// <summary>
	/// Keeps the variant num for slot type and redraws that slot of the room.
	/// </summary>
	public void changeUseDeco(int type,int num){
		useDeco[type-1] = num;
		decorations.ChangeDecoration(type);
	}

	public bool getMyDecoAnlock(int type,int num){
		return num == 0 || (myDeco[type] & (1 << num)) != 0;
	}

	/// <summary>
	/// Pays price and owns the variant; with too few coins nothing changes.
	/// </summary>
	public bool buyMyDeco(int type,int num,int price){
		if(coin < price) return false;
		coin -= price;
		myDeco[type] |= 1 << num;
		return true;
	}

	/// <summary>
	/// The owned share of the 33 variants for sale (types 1-11, variants 1-3), in whole percent.
	/// </summary>
	public int completePercent(){
		int owned = 0;
		for(int type = 1; type <= 11; type++){
			for(int num = 1; num <= 3; num++){
				if(getMyDecoAnlock(type,num)) owned++;
			}
		}
		return owned * 100 / 33;
	}

	public string getDecoParamText(int type,int num){
		return decoParamText[type][num];
	}

	public int getMyCoin(){
		return coin;
	}

	public void addMyCoin(int num){
		coin += num;
	}

	/// <summary>
	/// Counts the coins picked up in the race and shows them.
	/// </summary>
	public void addMyEnemyCoin(int num){
		enemyCoin += num;
		enemyCoinNum.setNumber(enemyCoin);
	}

	public int getItem(int num){
		return items[num];
	}

	public void addItem(int num,int count){
		items[num] += count;
		ItemCountChanged();
	}

	/// <summary>
	/// Uses one and returns the count left.
	/// </summary>
	public int useItem(int num){
		items[num]--;
		ItemCountChanged();
		return items[num];
	}

	void ItemCountChanged(){
		if(onItemCount != null) onItemCount();
	}

	public int getQuestAchive(int num){
		return questLevel[num];
	}

	public void nextQuest(int num){
		questLevel[num]++;
	}

	/// <summary>
	/// Marks each quest not yet finished whose score reaches its current target; quest 14 counts
	/// the furniture collected.
	/// </summary>
	public void HomeAchive(){
		questScore[14] = completePercent();
		for(int i = 0; i < questCount.Length; i++){
			if(questLevel[i] < questCount[i].Length && questScore[i] >= questCount[i][questLevel[i]]){
				quest.QuestClear(i);
			}
		}
	}

	/// <summary>
	/// Covers the screen with the loading screen and runs callback once it is covered.
	/// </summary>
	public void LoadingStartAuto(OnStartFinish callback){
		startFinish = callback;
		TapIgnore(true);
		loading.AutoLoading();
	}

	public void StartAnimeFinished(){
		OnStartFinish callback = startFinish;
		startFinish = null;
		if(callback != null) callback();
	}

	public void EndAnimeFinished(){
		TapIgnore(false);
	}

	public void ScenarioMessage(string message,int num){
		ScenarioPlayer.Send(message,num);
	}

	/// <summary>
	/// Starts the story of the chapter the level-up opened, as a replay from Story starts.
	/// </summary>
	public void NextChapter(){
		LoadingStartAuto(new OnStartFinish(StartNextChapter));
	}

	void StartNextChapter(){
		ScenarioMessage("SelectChapterStart",level);
	}

	public int getLevel(){
		return level;
	}

	public void DialogSE(){
		se.clip = dialogClip;
		se.Play();
	}

	public void LevelSE(){
		se.clip = levelClip;
		se.Play();
	}

	public void TapIgnore(bool flag){
		tapIgnore.SetActive(flag);
	}

	/// <summary>
	/// Puts a capture of the screen into tex and opens the dialog. The renderer is not rebuilt, so
	/// the capture is blank.
	/// </summary>
	public void ScreenShot(UITexture tex){
		tex.mainTexture = new Texture2D(Screen.width,Screen.height);
		dialog.ShowDialog();
	}

	public void AdfurikunInterCall(int interval,float rate){
		AdInterstitial.Show(interval,rate);
	}
}
