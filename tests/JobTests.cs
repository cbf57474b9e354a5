// One test a job of the game, then the branches they rest on. Each loads the scenes of
// example/ and drives them as the host does: taps call the wired method, triggers send their
// message, frames pass through Engine.Step. The engine stand-in is one per process, so the tests
// run one at a time.
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class JobTests
{
	/// <summary>
	/// Re-reads the shared GameManager instance on every access, so after a scene is built it
	/// returns whichever instance that build left registered.
	/// </summary>
	static GameManager GM { get { return SingletonMonoBehaviourFast<GameManager>.Instance; } }

	static T Get<T>(object o, string field)
	{
		// Reads a field by name whether public or private; a misspelt name makes GetField return
		// null and GetValue throw, and a wrong T makes the cast throw.
		return (T)o.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(o);
	}

	static T Find<T>(GameObject[] scene) where T : Component
	{
		// Returns the first component of type T in the scene's array order; First throws if no
		// object in the scene carries one.
		return scene.Select(go => go.GetComponent<T>()).First(c => c != null);
	}

	/// <summary>
	/// The field is read only as a Component, so it may hold any component that sits on the label's
	/// GameObject.
	/// </summary>
	static string Text(object o, string field) { return Get<Component>(o, field).GetComponent<UILabel>().text; }
	/// <summary>
	/// Uses activeInHierarchy, so a frame counts as shown only when it and every parent up through
	/// "frames" are active; an unknown frame name gives a null and throws.
	/// </summary>
	static bool Shown(Dialog d, string frame) { return Get<Transform>(d, "frames").FindChild(frame).gameObject.activeInHierarchy; }
	/// <summary>
	/// The tap-ignore object on the GameManager is what blocks input, so its own active flag is
	/// read, not its parents'.
	/// </summary>
	static bool Blocked() { return Get<GameObject>(GM, "tapIgnore").activeSelf; }

	[Fact]
	public void RoomWallpaperTakesTheWallTypesColours()
	{
		BackGrounds room = Find<BackGrounds>(Scenes.Home());
		Engine.Step(0.1f);
		// Element 1 of each colour table is expected because the starting home scene is asserted
		// to use wall type 1 here.
		Assert.Equal(room.bgColor[1], Get<UISprite>(room, "bgTop").color);
		Assert.Equal(room.gColor[1], Get<UISprite>(room, "wGradeR").color);
		Assert.Equal("a_05", Get<UISprite>(room, "wDeco").spriteName);
	}

	[Fact]
	public void RoomShowsDecorationsInUseAndKeepsSlots2_6_9()
	{
		Decorations deco = Find<Decorations>(Scenes.Home());
		Engine.Step(0.1f);
		Assert.Equal("decoration01_1", deco.transform.GetChild(0).GetComponent<UIButton>().normalSprite);
		Assert.Equal("decoration03_0", deco.transform.GetChild(2).GetComponent<UIButton>().normalSprite);
		Assert.True(Get<GameObject>(deco, "hands2").activeInHierarchy);
		bool[] shown = deco.transform.Cast<Transform>().Select(t => t.gameObject.activeSelf).ToArray();
		// Eleven slot children; only indices 0, 1, 4, 5 and 8 are expected active before the
		// toggle.
		Assert.Equal(new[] { true, true, false, false, true, true, false, false, true, false, false }, shown);

		// After the toggle every child is active, whatever its state before.
		deco.ChangeDecoActive();
		Assert.All(deco.transform.Cast<Transform>(), t => Assert.True(t.gameObject.activeSelf));
		// Slot 5, style 0 lands on child index 4, since sprite names are "decoration", the
		// two-digit slot, "_" and the style.
		GM.changeUseDeco(5, 0);
		Assert.Equal("decoration05_0", deco.transform.GetChild(4).GetComponent<UIButton>().normalSprite);
		Assert.False(Get<GameObject>(deco, "hands1").activeInHierarchy);
	}

	[Fact]
	public void FurnitureIsBoughtThenPlacedInTheRoom()
	{
		GameObject[] home = Scenes.Home();
		MakeOver mo = Find<MakeOver>(home);
		Engine.Step(0.1f);
		mo.ShowDecorations("decoration01_1");
		// Only the first style of slot 1 is unlocked at the start; styles at indices 1 and 2 still
		// show a lock.
		Assert.Equal(new[] { false, true, true }, Get<GameObject[]>(mo, "locks").Select(l => l.activeSelf));
		Assert.Equal("decoration01_3", Get<UISprite[]>(mo, "thumbnail")[2].spriteName);
		Assert.Equal("Race coins +1%", Text(mo, "catBalloon"));

		// Picking grid child 2 opens the buy view with a price of 1200 against the 3000 coins
		// held.
		mo.ChangeViewSprite(Get<Transform>(mo, "grid").GetChild(2));
		Assert.True(Get<GameObject>(mo, "BuyView").activeSelf);
		Assert.Equal("1200", Text(mo, "price"));
		Assert.Equal("3000", Text(mo, "myCoin"));

		mo.Buy();
		// 3000 − 1200 = 1800 coins are left after the purchase.
		Assert.Equal(1800, GM.getMyCoin());
		Assert.True(GM.getMyDecoAnlock(1, 2));
		Assert.Equal("9", Text(mo, "compNum"));
		Assert.True(Shown(GM.dialog, "dBuyMessage"));
		Assert.Equal("地毯2", GoogleAnalytics.instance.events.Last().action);

		Engine.Step(0.1f);
		// A frame passes first so the buy message has finished opening; then the bought style 2 is
		// put in use and the room's first slot switches to it.
		mo.BuyChange();
		Assert.Equal(2, GM.getUseDeco(1));
		Assert.Equal("decoration01_2", Find<Decorations>(home).transform.GetChild(0).GetComponent<UIButton>().normalSprite);
		Assert.False(Get<GameObject>(mo, "frame").activeSelf);
	}

	[Fact]
	public void BuyingWithTooFewCoinsChangesNothing()
	{
		MakeOver mo = Find<MakeOver>(Scenes.Home());
		Engine.Step(0.1f);
		mo.ShowDecorations("decoration11_0");
		mo.ChangeViewSprite(Get<Transform>(mo, "grid").GetChild(3));
		mo.Buy();
		// The slot 11 item at grid child 3 costs more than 3000, so the coins stay at 3000, style
		// 3 stays locked and only the message frame opens.
		Assert.Equal(3000, GM.getMyCoin());
		Assert.False(GM.getMyDecoAnlock(11, 3));
		Assert.True(Shown(GM.dialog, "dMessage"));
		Assert.Equal("所持硬币不够！", Get<UILabel>(GM.dialog, "txtLabel").text);
	}

	[Fact]
	public void WallpaperIsPreviewedThenKept()
	{
		GameObject[] home = Scenes.Home();
		MakeOver mo = Find<MakeOver>(home);
		BackGrounds room = Find<BackGrounds>(home);
		Engine.Step(0.1f);
		mo.ShowWallPaper();
		// Selecting wall type 2 already repaints the room as a preview; the type itself is stored
		// only by ChangeWallType.
		mo.ChangeSelectView(Get<Transform>(mo, "wGrid").GetChild(2));
		Assert.Equal(room.fColor[2], Get<UISprite>(room, "fDesign").color);
		Assert.Equal("a_06", Get<UISprite>(room, "wDeco").spriteName);
		mo.ChangeWallType();
		Assert.Equal(2, GM.getWallType());
		Assert.False(Get<GameObject>(mo, "wallPaper").activeSelf);
	}

	[Fact]
	public void MessageDialogOpensIgnoresCallsWhileOpeningAndCloses()
	{
		Scenes.Home();
		Dialog d = GM.dialog;
		// NoItem and the first HideDialog come while the dialog is still opening and are expected
		// to be ignored, so the text stays NotClear's and taps stay blocked.
		d.NotClear();
		d.NoItem();
		d.HideDialog();
		Assert.Equal("这个任务\n还没有成功！", Get<UILabel>(d, "txtLabel").text);
		Assert.True(Shown(d, "dMessage"));
		Assert.Equal(650, Get<UISprite>(d, "frameSp").width);
		Assert.True(Blocked());

		// One frame later the dialog has opened, so HideDialog now closes every frame, moves the
		// close button back and releases the tap block.
		Engine.Step(0.1f);
		d.HideDialog();
		Assert.False(Get<Transform>(d, "frames").gameObject.activeSelf);
		Assert.False(Get<Transform>(d, "frames").FindChild("dMessage").gameObject.activeSelf);
		Assert.Equal(new Vector3(0, -135, 0), Get<GameObject>(d, "closeBtn").transform.localPosition);
		Assert.False(Blocked());
	}

	[Fact]
	public void ItemIsUsedAndTheShopFollows()
	{
		GameObject[] home = Scenes.Home();
		Engine.Step(0.1f);
		// Item 0 starts at 2, so the enemy-item frame opens rather than the no-item message.
		GM.dialog.EnemyRecoveryItem();
		Assert.True(Shown(GM.dialog, "dEnemyItem"));
		Engine.Step(0.1f);
		// Using one item shows the count before ("2コ") and after ("1コ"); item 0 maps to the shop's
		// "item1" label, which follows.
		GM.dialog.UseItem();
		Assert.Equal("2コ", Get<UILabel>(GM.dialog, "bLabel").text);
		Assert.Equal("1コ", Get<UILabel>(GM.dialog, "aLabel").text);
		Assert.Equal(1, GM.getItem(0));
		Assert.Equal("1コ", Text(Find<Shop>(home), "item1"));
	}

	[Fact]
	public void ItemDialogWithNoneLeftSaysNoItem()
	{
		Scenes.Home();
		// With no life item left, the message frame opens in place of dLifeItem.
		GM.dialog.LifeRecoveryItem();
		Assert.False(Shown(GM.dialog, "dLifeItem"));
		Assert.True(Shown(GM.dialog, "dMessage"));
		Assert.Equal("没有道具！", Get<UILabel>(GM.dialog, "txtLabel").text);
	}

	[Fact]
	public void LevelUpAdAndScreenShotDialogs()
	{
		Scenes.Home();
		Dialog d = GM.dialog;
		d.ShowLevelUPDialog();
		Assert.Equal("levelup", Get<AudioSource>(GM, "se").clip.name);
		Assert.Equal("chara02", Get<GameObject>(d, "levelUPChara").GetComponent<UISprite>().spriteName);
		Engine.Step(0.1f);
		d.HideDialog();
		// Closing the level-up dialog and letting 1 s of frames pass sends chapter 2's start to
		// the scenario player.
		Engine.Run(1f, 0.1f);
		Assert.Equal("SelectChapterStart 2", ScenarioPlayer.messages.Last());

		d.EnemyEmptyRecommend();
		Assert.True(Shown(d, "dEERecommend"));
		// The float is joined to the string the same way the code under test does it, so the
		// expected text matches under any number format.
		Assert.Equal("60 " + 0.75f, AdInterstitial.asked.Last());
		Engine.Step(0.1f);
		d.ShowScreenShotDialog();
		Assert.IsType<Texture2D>(Get<UITexture>(d, "texture").mainTexture);
		Assert.True(Shown(d, "dScreenShot"));
	}

	[Fact]
	public void QuestsShowTargetsPayRewardsAndPage()
	{
		Quest quest = Find<Quest>(Scenes.Home());
		Engine.Step(0.1f);
		Transform[] clears = Get<Transform[]>(quest, "clears");
		UILabel[] labels = Get<UILabel[]>(quest, "questLabel");
		Assert.True(clears[2].gameObject.activeSelf);
		Assert.False(clears[1].gameObject.activeSelf);
		Assert.Equal("挑战10次会议式赛跑", labels[2].text);
		// Claiming quest 2 pays 800: 3000 + 800 = 3800, and its target moves on from 10 to 30
		// runs.
		Assert.Equal("+800", Get<UILabel[]>(quest, "feeLabel")[2].text);
		Assert.True(labels[17].transform.parent.FindChild("Acquired").gameObject.activeSelf);

		quest.getItem(clears[2]);
		Assert.Equal(3800, GM.getMyCoin());
		Assert.Equal("挑战30次会议式赛跑", labels[2].text);
		Assert.False(clears[2].gameObject.activeSelf);
		quest.getItem(clears[0]);
		// The reward at index 0 is an item, raising item 0 from 2 to 3.
		Assert.Equal(3, GM.getItem(0));

		quest.NextPage();
		// With three pages the scroll bar maps pages 1, 2 and 3 to 0, 0.5 and 1, so one page
		// forward after 0.5 s of frames reads 0.5.
		Engine.Run(0.5f, 0.125f);
		Assert.Equal(0.5f, Get<UIScrollBar>(quest, "scroll").value);
		Assert.True(Get<GameObject>(quest, "preBtn").activeSelf);
		UICenterOnChild grid = Get<UICenterOnChild>(quest, "grid");
		grid.CenterOn(grid.transform.FindChild("Page3"));
		Assert.False(Get<GameObject>(quest, "nextBtn").activeSelf);
		Assert.Equal(1f, Get<UIScrollBar>(quest, "scroll").value);
	}

	[Fact]
	public void ShopShowsCountsAndOwnedItems()
	{
		Shop shop = Find<Shop>(Scenes.Home());
		Engine.Step(0.1f);
		Assert.Equal("2コ", Text(shop, "item1"));
		// Only the second slot's box and button start disabled; the reward button is hidden.
		Assert.False(Get<BoxCollider[]>(shop, "box")[1].enabled);
		Assert.False(Get<UIButton[]>(shop, "btns")[1].isEnabled);
		Assert.True(Get<UIButton[]>(shop, "btns")[0].isEnabled);
		Assert.False(Get<GameObject>(shop, "rewardBtn").activeSelf);

		GM.addItem(1, 3);
		GM.addItem(2, 1);
		Assert.Equal("3コ", Text(shop, "item2"));
		// After the two additions, button 0 is expected disabled too, with item 2 showing "3コ".
		Assert.False(Get<UIButton[]>(shop, "btns")[0].isEnabled);

		shop.NextPage();
		Engine.Run(0.5f, 0.125f);
		Assert.True(Get<GameObject>(shop, "preBtn").activeSelf);
		shop.PrePage();
		Engine.Run(0.5f, 0.125f);
		Assert.False(Get<GameObject>(shop, "preBtn").activeSelf);
	}

	[Fact]
	public void StoryReplaysUnlockedChaptersOnly()
	{
		Story story = Find<Story>(Scenes.Home());
		UILabel[] labels = Get<UILabel[]>(story, "labels");
		Assert.Equal("Chapter 3", labels[2].text);
		// Chapter 4 is still locked, so its label is empty, while chapter 3 shows its title.
		Assert.Equal("", labels[3].text);

		int sent = ScenarioPlayer.messages.Count;
		story.SelectStory("3");
		Engine.Run(1f, 0.1f);
		// Selecting chapter 3 sends nothing, even after 1 s of frames.
		Assert.Equal(sent, ScenarioPlayer.messages.Count);

		story.SelectStory("1");
		// Chapter 1 blocks taps at once; the start message goes out and the block lifts within 1
		// s.
		Assert.True(Blocked());
		Engine.Run(1f, 0.1f);
		Assert.Equal("SelectChapterStart 1", ScenarioPlayer.messages.Last());
		Assert.False(Blocked());

		// A new player, at level 0, sees the first chapter's title.
		GameObject gm = Scenes.NewGameManager();
		// The private level is set to 0 before the home scene is built with this manager, so Story
		// reads level 0 when it starts.
		typeof(GameManager).GetField("level", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(gm.GetComponent<GameManager>(), 0);
		Assert.Equal("Chapter 1", Get<UILabel[]>(Find<Story>(Scenes.Home(gm)), "labels")[0].text);
	}

	[Fact]
	public void LoadingRunsWhatWaitedOnceTheScreenIsCovered()
	{
		Loading loading = Find<Loading>(Scenes.Home());
		int ran = 0;
		GM.LoadingStartAuto(() => ran++);
		Engine.Step(0.1f);
		// After 0.1 s the screen is not yet covered, so the waiting action has not run; within 1 s
		// it runs exactly once.
		Assert.Equal(0, ran);
		Engine.Run(1f, 0.1f);
		Assert.Equal(1, ran);
		Assert.False(Blocked());

		loading.ShowLoading();
		Engine.Run(0.5f, 0.1f);
		// Showing the loading screen by itself does not run the earlier action again.
		Assert.Equal(1, ran);
		GM.TapIgnore(true);
		loading.HideLoading();
		Engine.Run(0.5f, 0.1f);
		// Hiding the loading screen also clears a tap block set by hand.
		Assert.False(Blocked());
	}

	[Fact]
	public void BackgroundScrollsFromItsStart()
	{
		BgMove bg = Find<BgMove>(Scenes.Race());
		Engine.Step(0.25f);
		bg.MoveStart();
		Engine.Run(1f, 0.25f);
		// From its start at −568 the background moves 125 units over four 0.25 s frames to −443,
		// holds there once stopped, and re-enabling puts it back at −568.
		Assert.Equal(-443f, bg.transform.localPosition.x);
		bg.MoveStop();
		Engine.Step(0.25f);
		Assert.Equal(-443f, bg.transform.localPosition.x);
		bg.gameObject.SetActive(false);
		bg.gameObject.SetActive(true);
		Assert.Equal(-568f, bg.transform.localPosition.x);
	}

	[Fact]
	public void CameraFollowsUpwardOnlyWhileUnlocked()
	{
		GameObject[] race = Scenes.Race();
		Transform cam = Find<CameraControll>(race).transform, player = race.First(go => go.name == "Player").transform;
		Engine.Step(0.1f);
		player.localPosition = new Vector3(0, -3, 0);
		Engine.Step(0.1f);
		// A player below the camera leaves it at y 0, since it follows only upward.
		Assert.Equal(0f, cam.localPosition.y);
		player.localPosition = new Vector3(0, 4, 0);
		Engine.Step(0.1f);
		// In one 0.1 s frame the camera goes only to 0.2 toward a player at y 4; the tolerance of
		// four decimal places absorbs float error.
		Assert.Equal(0.2, cam.localPosition.y, 4);

		cam.gameObject.SetActive(false);
		cam.gameObject.SetActive(true);
		player.localPosition = new Vector3(0, 10, 0);
		Engine.Step(0.1f);
		Assert.Equal(2f, cam.localPosition.y);
		cam.GetComponent<CameraControll>().MoveOk();
		Engine.Step(0.1f);
		// After re-enabling, the camera is expected at 2 with the player at 10, and only after
		// MoveOk does it move on, to 2.3.
		Assert.Equal(2.3, cam.localPosition.y, 4);
	}

	[Fact]
	public void UncollectedCoinFadesAndHidesAfterEightSeconds()
	{
		Coin coin = Find<Coin>(Scenes.Race());
		Assert.Equal(1f, coin.GetComponent<UISprite>().alpha);
		Assert.True(coin.GetComponent<Collider2D>().enabled);
		Engine.Run(7.75f, 0.25f);
		// At 7.75 s the coin is fully opaque; by 8.25 s it is fading, and by 11.25 s it is hidden.
		Assert.Equal(1f, coin.GetComponent<UISprite>().alpha);
		Engine.Run(0.5f, 0.25f);
		Assert.True(coin.GetComponent<UISprite>().alpha < 1f);
		Engine.Run(3f, 0.25f);
		Assert.False(coin.gameObject.activeSelf);
	}

	[Fact]
	public void CoinFliesAlongTheBentPathToItsTarget()
	{
		Coin coin = Find<Coin>(Scenes.Race());
		coin.gameObject.SendMessage("SetTargetPosition", new Vector3(0, 4, 0));
		// SetTargetPosition leaves the coin inactive, so it is placed at (2,0,0) and re-enabled
		// before GetCoin.
		Assert.False(coin.gameObject.activeSelf);
		coin.transform.localPosition = new Vector3(2, 0, 0);
		coin.gameObject.SetActive(true);
		coin.gameObject.SendMessage("GetCoin");
		// GetCoin turns the collider off straight away, so the flying coin cannot be collected
		// twice.
		Assert.False(coin.GetComponent<Collider2D>().enabled);
		Engine.Run(0.25f, 0.125f);
		// Halfway through, at 0.25 s, the coin is expected at the bend (1.5,3,0); by 0.5 s it
		// reaches the target (0,4,0).
		Assert.Equal(new Vector3(1.5f, 3, 0), coin.transform.position);
		Engine.Run(0.25f, 0.125f);
		Assert.Equal(new Vector3(0, 4, 0), coin.transform.position);
	}

	[Fact]
	public void CoinCounterCountsOnlyCoins()
	{
		GameObject[] race = Scenes.Race();
		CoinCount count = Find<CoinCount>(race);
		Coin coin = Find<Coin>(race);
		Engine.Step(0.1f);
		count.gameObject.SendMessage("OnTriggerEnter", new GameObject("rock").AddComponent<BoxCollider>());
		// A collider that does not belong to a coin emits no particles; the coin's child collider
		// emits 5, counts 1 and hides the coin.
		Assert.Equal(0, count.particle.particleCount);
		count.gameObject.SendMessage("OnTriggerEnter", coin.transform.GetChild(0).GetComponent<Collider>());
		Assert.Equal(5, count.particle.particleCount);
		Assert.Equal("1", race.First(go => go.name == "Coins").GetComponent<UILabel>().text);
		Assert.False(coin.gameObject.activeSelf);
	}

	[Fact]
	public void EnemyPoolReusesAndRetypesInactiveEnemies()
	{
		EnemyPool pool = Find<EnemyPool>(Scenes.Race());
		pool.GetInstance(0, 10, 20);
		TapEnemy enemy = pool.transform.GetChild(0).GetComponent<TapEnemy>();
		// The pool places the enemy at the given x and y, with z set to 20.
		Assert.Equal(new Vector3(10, 20, 20), enemy.transform.position);
		Assert.Equal("enemy0", enemy.GetComponent<UI2DSprite>().sprite2D.name);
		Assert.Equal(100, enemy.GetComponent<UI2DSprite>().width);

		enemy.gameObject.SetActive(false);
		pool.GetInstance(2, 0, 0);
		// A second request reuses the one inactive child instead of adding another, retyping it to
		// type 2 with a 40 radius.
		Assert.Equal(1, pool.transform.Cast<Transform>().Count());
		Assert.True(enemy.gameObject.activeSelf);
		Assert.Equal(2, enemy.type);
		Assert.Equal(40f, enemy.GetComponent<CircleCollider2D>().radius);

		enemy.gameObject.SetActive(false);
		pool.GetInstance(1, "Boss", 0, 0);
		// The Boss-tagged request adds a second child rather than taking the inactive one.
		Assert.Equal(2, pool.transform.Cast<Transform>().Count());
		Assert.Equal("Boss", pool.transform.GetChild(1).tag);
	}

	[Fact]
	public void EnemyPoolStopsAtItsCap()
	{
		EnemyPool pool = Find<EnemyPool>(Scenes.Race());
		for (int i = 0; i < 25; i++) pool.GetInstance(1, 0, 0);
		pool.GetInstance(1, "Boss", 0, 0);
		// 25 plain requests plus a Boss request still leave 20 children, all of them active.
		Assert.Equal(20, pool.transform.Cast<Transform>().Count());
		Assert.Equal(20, pool.GetActiveCount());
	}

	[Fact]
	public void EndLineRecyclesFloorsPassesIgnoredAndHidesTheRest()
	{
		GameObject[] race = Scenes.Race();
		EndLine end = Find<EndLine>(race);
		Transform course = Find<MoveObjects>(race).transform;
		end.gameObject.SendMessage("OnTriggerEnter2D", course.GetChild(0).GetComponent<Collider2D>());
		// Floor 0 jumps to x 3408 and floor 1 to 4544, 1136 further on.
		Assert.Equal(3408f, course.GetChild(0).localPosition.x);
		end.gameObject.SendMessage("OnTriggerEnter2D", course.GetChild(1).GetComponent<Collider2D>());
		Assert.Equal(4544f, course.GetChild(1).localPosition.x);

		end.gameObject.SendMessage("OnTriggerEnter2D", course.FindChild("Wall").GetComponent<Collider2D>());
		// The wall passes the end line untouched; a collider from outside the course is
		// deactivated.
		Assert.True(course.FindChild("Wall").gameObject.activeSelf);
		Collider2D other = new GameObject("enemy").AddComponent<Collider2D>();
		end.gameObject.SendMessage("OnTriggerEnter2D", other);
		Assert.False(other.gameObject.activeSelf);
	}
}
