// The main scene's interface: PanelManager with every panel it names as a child, the panels beside
// it, and the buttons, each wired to the method the code offers for it.
using AnimationOrTween;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// Builds an inactive "tutorial" object under the panel, with one inactive label per name. Each
	/// label is called the name plus " hint" and shows the bare name, so "turn" gives a child "turn
	/// hint" reading "turn". Callers look each hint up again with Find by that built name, so a
	/// name passed here must match the one they search for.
	/// </summary>
	static GameObject Hints(GameObject panel, params string[] names)
	{
		GameObject tutorial = Hidden("tutorial", panel);
		foreach (string name in names) Label(tutorial, name + " hint", name).gameObject.SetActive(false);
		return tutorial;
	}

	/// <summary>
	/// The sprite's object name and sprite name are the same string, so the screen dump shows an
	/// icon named lock under c0 as "c0/lock: lock".
	/// </summary>
	static GameObject Icon(GameObject parent, string name)
	{
		UISprite icon = Add<UISprite>(Go(name, parent));
		icon.spriteName = name;
		return icon.gameObject;
	}

	/// <summary>
	/// Looks the name up among the parent's children; it is used only on a Hints holder, whose
	/// hints are its direct children.
	/// </summary>
	static GameObject Find(GameObject parent, string name) { return parent.transform.FindChild(name).gameObject; }

	/// <summary>
	/// The share panel is built under the inactive holder, so it stays unseen until something
	/// activates it. One object serves the challenge fail, resurrect and level end panels as well
	/// as the popup's send button. Its cancel child only hides it, since Opens gets no object to
	/// show.
	/// </summary>
	static GameObject SharePrefab()
	{
		GameObject share = Go("share panel", holder);
		Label(share, "share text", "Share your run");
		Opens(Go("cancel", share), null, share);
		return share;
	}

	/// <summary>
	/// Everything here is built while Engine.Build holds waking back, so this order only decides
	/// creation order. That is the order behaviours later wake and the order click searches among
	/// same-named objects (it takes the last). The share prefab is made first because three panels
	/// below keep it.
	/// </summary>
	static void BuildUI()
	{
		GameObject root = Go("UI Root");
		// The UI camera becomes UICamera.currentCamera before the UICamera component is put on the
		// same object.
		UICamera.currentCamera = Add<Camera>(Go("UICamera", root));
		Add<UICamera>(UICamera.currentCamera.gameObject);
		GameObject share = SharePrefab();

		// The loading and unlock-level panels sit under the UI root beside PanelManager, not among
		// its named panels; the unlock dialog starts hidden inside its panel.
		LoadingPanel loading = Add<LoadingPanel>(Go("LoadingPanel", root));
		loading.loadingDialog = Label(loading.gameObject, "loading dialog", "Loading...").gameObject;
		UnlockLevelPanel unlockLevel = Add<UnlockLevelPanel>(Go("UnlockLevelPanel", root));
		unlockLevel.panel = Hidden("unlock level dialog", unlockLevel.gameObject);
		unlockLevel.buyItemName = "unlock level";
		Label(unlockLevel.panel, "unlock text", "Unlock this level?");
		Button(unlockLevel.panel, "buy", unlockLevel, "Buy");
		Button(unlockLevel.panel, "close", unlockLevel, "Dismiss");

		// Each PanelManager field gets a child of the manager's own object, named after the panel
		// it stands for.
		PanelManager pm = Add<PanelManager>(Go("PanelManager", root));
		GameObject p = pm.gameObject;
		pm.mainPanel = Go("main panel", p);
		pm.choosePanel = Go("choose panel", p);
		pm.challengePanel = Go("challenge panel", p);
		pm.levelEndPanel = Go("level end panel", p);
		pm.tutorialEndPanel = Go("tutorial end panel", p);
		pm.scorePanel = Go("score panel", p);
		pm.settingPanel = Go("setting panel", p);
		pm.runningPanel = Go("running panel", p);
		pm.challengeRunningPanel = Go("challenge running panel", p);
		pm.failPanel = Go("fail panel", p);
		pm.challengeFailPanel = Go("challenge fail panel", p);
		pm.resurrectPanel = Go("resurrect panel", p);
		pm.pausePanel = Go("pause panel", p);
		pm.confirmExitPanel = Go("confirm exit panel", p);
		pm.gameExitPanel = Go("game exit panel", p);
		pm.giftPanel = Go("gift panel", p);
		pm.sharePanel = Go("share popup panel", p);
		pm.enableOnAwake = new[] { pm.mainPanel };
		// The popup share panel gets a scale tween starting at zero, so it grows in when played;
		// its close button calls SharePanelOver on PanelManager.
		Add<TweenScale>(pm.sharePanel).from = Vector3.zero;
		Label(pm.sharePanel, "share result", "Shared!");
		Button(pm.sharePanel, "close", pm, "SharePanelOver");
		// The sharing service's stand-in: send answers success at once and hides the share panel.
		Opens(Button(share, "send", pm, "OnShareSuccess"), null, share);

		// main menu
		BetaPanel beta = Add<BetaPanel>(pm.mainPanel);
		GameObject main = pm.mainPanel;
		Button(main, "start", pm, "ClickStart");
		Button(main, "challenge", pm, "ClickChallenge");
		Button(main, "character", pm, "ShowCharacter");
		Button(main, "score", pm, "ClickScore");
		Button(main, "setting", pm, "ClickSetting");
		Button(main, "gift", pm, "ShowGift");
		// The money warning is a hidden dialog under PanelManager. The store button both sends
		// ClickStore to the BetaPanel and, through its tween, activates this dialog.
		MoneyWarnPanel moneyWarn = Add<MoneyWarnPanel>(Hidden("money warn dialog", p));
		Label(moneyWarn.gameObject, "money warn text", "Not enough crystals");
		Button(moneyWarn.gameObject, "close", moneyWarn, "Close");
		Button(moneyWarn.gameObject, "get", moneyWarn, "GetCrystal");
		Opens(Button(main, "store", beta, "ClickStore"), moneyWarn.gameObject);
		beta.helpPanel = Go("help panel", p);
		// Three help pages, "help page 1" to "help page 3", each a label carrying a HelpPaper.
		for (int i = 1; i <= 3; i++) Add<HelpPaper>(Label(beta.helpPanel, "help page " + i, "How to play, page " + i).gameObject);
		Button(beta.helpPanel, "back", beta, "OnHelpBack");
		Button(main, "help", beta, "OnHelp");
		beta.aboutPanel = Go("about panel", p);
		Label(beta.aboutPanel, "about text", "A runner game");
		Button(beta.aboutPanel, "back", beta, "OnAboutBack");
		// The genuine dialog starts hidden. Its close child only hides it and the about panel's
		// "genuine" child only shows it, both through tweens rather than messages.
		GenuineVerify genuine = Add<GenuineVerify>(Hidden("genuine dialog", p));
		Button(genuine.gameObject, "download", genuine, "DownloadGenuine");
		Opens(Go("close", genuine.gameObject), null, genuine.gameObject);
		Opens(Go("genuine", beta.aboutPanel), genuine.gameObject);
		Button(main, "about", beta, "OnAbout");
		// Unlike the other main-menu buttons, the more-game button is also kept on BetaPanel.
		beta.moreGameButton = Button(main, "moregame", beta, "OnMoreGame");
		GameObject ourGames = Go("our games panel", p);
		Add<IphoneGameButton>(Go("game 1", ourGames)).url = "http://apps.example/game1";
		Add<OurGameButton>(Go("game 2", ourGames));
		Button(ourGames, "back", Add<OurGamePanel>(ourGames), "Back");
		// Besides sending OurGame to BetaPanel, this button shows the games panel and hides the
		// main panel.
		Opens(Button(main, "ourgame", beta, "OurGame"), ourGames, main);

		// characters
		ChoosePanel choose = Add<ChoosePanel>(pm.choosePanel);
		GameObject c = pm.choosePanel;
		choose.moneyLabel = Label(c, "money", "");
		choose.treasureLabel = Label(c, "treasure", "");
		choose.lifeLabel = Label(c, "life", "");
		// These three arrays run in parallel by character index 0 to 2, and preview i shows
		// characterName[i]. Each needs three entries because the loops below count to 3.
		choose.characterName = new[] { "Runner", "Archer", "Knight" };
		choose.unlockNeedLifeCount = new[] { 0, 3, 8 };
		choose.characters = new GameObject[3];
		for (int i = 0; i < 3; i++) choose.characters[i] = Label(c, "preview " + i, choose.characterName[i]).gameObject;
		choose.characterPage = Go("character page", c);
		Button(c, "play", pm, "ClickPlay");
		Button(c, "back", pm, "ChooseBack");
		// The ok and buy buttons are single objects; every character button below holds a
		// reference to the same two.
		GameObject ok = Button(c, "ok", pm, "CharacterToMain");
		GameObject buy = Button(c, "buy", choose, "OnBuy");
		Button(c, "exchange", choose, "ShowExchangePage");
		Button(c, "characters", choose, "ShowCharacterPage");
		GameObject select = Go("select", choose.characterPage);
		for (int i = 0; i < 3; i++)
		{
			// Character buttons c0 to c2 sit at x 0, 100 and 200 in the character page. All share
			// one "select" transform, and each gets its own lock icon.
			CharacterButton button = Add<CharacterButton>(Go("c" + i, choose.characterPage, V(i * 100, 0, 0)));
			button.index = i;
			button.selectTrans = select.transform;
			button.lockIcon = Icon(button.gameObject, "lock");
			button.buyButton = buy;
			button.okButton = ok;
		}
		CharacterUnlockPanel unlock = Add<CharacterUnlockPanel>(Hidden("unlock character dialog", c));
		choose.characterUnlockPanel = unlock;
		unlock.contentLabel = Label(unlock.gameObject, "content");
		// The method names "ok" and "close" are passed lowercase as they stand. They are matched
		// by name, so the case must agree with the methods on CharacterUnlockPanel.
		Button(unlock.gameObject, "ok", unlock, "ok");
		Button(unlock.gameObject, "close", unlock, "close");

		// levels
		ChallengePanel challenge = Add<ChallengePanel>(pm.challengePanel);
		challenge.selectedFollow = Add<SelectedFollow>(Go("selected", pm.challengePanel));
		GameObject grid = Go("grid", pm.challengePanel);
		// One lock icon under the inactive holder is shared by both level items.
		GameObject lockIcon = Icon(holder, "lock");
		for (int i = 0; i < 2; i++)
		{
			// Items are named "0" and "1" and placed at x = (i % 2) * 300, that is 0 and 300; a
			// third item, "2", would land on the x of "0".
			LevelItem item = Add<LevelItem>(Go("" + i, grid, V((i % 2) * 300, 0, 0)));
			item.bgSprite = Add<UISprite>(Go("mission_BG", item.gameObject));
			item.starSprite = Add<UISprite>(Go("stars", item.gameObject));
			item.starSprite.spriteName = "UI_levels";
			item.lockIcon = lockIcon;
		}
		Button(pm.challengePanel, "start", pm, "StartChallenge");
		Button(pm.challengePanel, "back", pm, "ChallengeBack");

		// The play-time and menu panels are filled by the two methods below; the play panels also
		// get the shared share panel.
		BuildPlayPanels(pm, share);
		BuildMenuPanels(pm);

		// ServerUtil is a root object outside the UI root.
		Add<ServerUtil>(Go("ServerUtil"));
		DailyPanel daily = Add<DailyPanel>(Go("DailyPanel", root));
		// The daily reward label gets its scale tween and is then hidden, so it appears only once
		// something activates it.
		daily.dailyTween = Add<TweenScale>(Label(daily.gameObject, "daily reward", "Daily reward: 3 lives").gameObject);
		daily.dailyTween.gameObject.SetActive(false);
		BootAnimation boot = Add<BootAnimation>(Go("BootAnimation", root));
		// Page 1 of the boot animation starts active and pages 2 to 4 hidden, each with its own
		// UIPlayTween.
		boot.tweenPage1 = Add<UIPlayTween>(Go("page 1", boot.gameObject));
		boot.tweenPage2 = Add<UIPlayTween>(Hidden("page 2", boot.gameObject));
		boot.tweenPage3 = Add<UIPlayTween>(Hidden("page 3", boot.gameObject));
		boot.tweenPage4 = Add<UIPlayTween>(Hidden("page 4", boot.gameObject));
		Add<FPSCounter>(Go("FPSCounter"));
	}

	/// <summary>
	/// Fills the running, challenge running, fail, challenge fail, resurrect, level end, tutorial
	/// end, pause and confirm-exit panels that BuildUI already created under PanelManager. It must
	/// therefore run after those fields are set.
	/// </summary>
	static void BuildPlayPanels(PanelManager pm, GameObject share)
	{
		RunningPanel running = Add<RunningPanel>(pm.runningPanel);
		GameObject r = pm.runningPanel;
		running.coinLabel = Label(r, "coins", "0");
		running.scoreLabel = Label(r, "score", "0");
		running.lifeLabel = Label(r, "lives", "x0");
		running.countDownLabel = Label(r, "count down");
		running.lifeReward = Label(r, "life reward", "+1 life").gameObject;
		// Four hints for the endless run; each Find below uses the name Hints built, the hint word
		// plus " hint".
		running.tutorialObj = Hints(r, "turn", "jump", "slide", "tilt");
		running.turnTur = Find(running.tutorialObj, "turn hint");
		running.upTur = Find(running.tutorialObj, "jump hint");
		running.downTur = Find(running.tutorialObj, "slide hint");
		running.tiltTur = Find(running.tutorialObj, "tilt hint");
		running.distanceBoard = Go("distance board", r);
		running.boardLabel = Label(running.distanceBoard, "distance");
		// These four values give the start and end colour and scale: alpha 0 to 1 on white, and
		// scale zero to one.
		running.fromColor = new Color(1, 1, 1, 0);
		running.toColor = Color.white;
		running.fromScale = Vector3.zero;
		running.toScale = Vector3.one;
		running.coinToTransform = Go("coin target", r, V(-400, 280, 0)).transform;
		// The eaten-coin prefab lives under the inactive holder, so only copies made from it with
		// Instantiate can become active and wake.
		running.eatenCoinPrefab = Go("eaten coin", holder);
		Add<EatenCoinController>(running.eatenCoinPrefab);
		Button(r, "pause", pm, "ShowPause");
		Add<HeadUpdate>(Add<UISprite>(Go("head icon", r)).gameObject);

		ChallengeRunningPanel challengeRunning = Add<ChallengeRunningPanel>(pm.challengeRunningPanel);
		GameObject cr = pm.challengeRunningPanel;
		challengeRunning.treasureObj = Go("treasure", cr);
		// The treasure count starts as "0/10".
		challengeRunning.treasureLabel = Label(challengeRunning.treasureObj, "treasures", "0/10");
		challengeRunning.countDownLabel = Label(cr, "count down");
		MissionsLabel missions = Add<MissionsLabel>(cr);
		missions.missionLabel = Label(cr, "mission");
		// One mission name per level, two in all, matching the two entries in
		// GameManager.levelNames in the main scene.
		missions.missionNames = new[] { "Level 1: the road", "Level 2: the forest" };
		// The challenge run adds swipe and collect hints to the four of the endless run; swapTur
		// takes "swipe hint".
		challengeRunning.tutorialObj = Hints(cr, "turn", "jump", "slide", "swipe", "tilt", "collect");
		challengeRunning.turnTur = Find(challengeRunning.tutorialObj, "turn hint");
		challengeRunning.upTur = Find(challengeRunning.tutorialObj, "jump hint");
		challengeRunning.downTur = Find(challengeRunning.tutorialObj, "slide hint");
		challengeRunning.swapTur = Find(challengeRunning.tutorialObj, "swipe hint");
		challengeRunning.tiltTur = Find(challengeRunning.tutorialObj, "tilt hint");
		challengeRunning.collectTur = Find(challengeRunning.tutorialObj, "collect hint");
		Button(cr, "pause", pm, "ShowPause");
		Add<HeadUpdate>(Add<UISprite>(Go("head icon", cr)).gameObject);

		FailPanel fail = Add<FailPanel>(pm.failPanel);
		fail.scoreLabel = Label(pm.failPanel, "score");
		fail.distanceLabel = Label(pm.failPanel, "distance");
		fail.crystalLabel = Label(pm.failPanel, "coins");
		// The fail panel's buttons call FailPanel itself; the revive button is also kept as
		// resurrectButton.
		fail.resurrectButton = Button(pm.failPanel, "revive", fail, "Revive");
		Button(pm.failPanel, "restart", fail, "ClickRestart");
		Button(pm.failPanel, "main", fail, "ReturnToMain");

		ChallengeFailPanel challengeFail = Add<ChallengeFailPanel>(pm.challengeFailPanel);
		challengeFail.treasureLabel = Label(pm.challengeFailPanel, "treasures");
		// The challenge fail, resurrect and level end panels all point at the same share object
		// built by SharePrefab.
		challengeFail.sharePanel = share;
		Button(pm.challengeFailPanel, "restart", challengeFail, "ClickRestart");
		Button(pm.challengeFailPanel, "main", challengeFail, "ReturnToMain");
		challengeFail.shareButton = Button(pm.challengeFailPanel, "share", challengeFail, "OnShare");

		ResurrectPanel resurrect = Add<ResurrectPanel>(pm.resurrectPanel);
		GameObject rp = pm.resurrectPanel;
		resurrect.resurrectCoinLabel = Label(rp, "lives");
		resurrect.buyItemName = "revive pack";
		resurrect.sharePanel = share;
		Button(rp, "revive", resurrect, "Revive");
		resurrect.buyButton = Button(rp, "buy", resurrect, "Buy");
		resurrect.againButton = Button(rp, "again", resurrect, "Restart");
		Button(rp, "main", resurrect, "ReturnToMain");
		Button(rp, "share", resurrect, "OnShare");
		// Give-up hides the resurrect panel and shows the challenge fail panel through tweens
		// alone, sending no message.
		Opens(Go("giveup", rp), pm.challengeFailPanel, rp);

		LevelEndPanel levelEnd = Add<LevelEndPanel>(pm.levelEndPanel);
		GameObject le = pm.levelEndPanel;
		levelEnd.treasureLabel = Label(le, "treasures");
		levelEnd.restartButton = Button(le, "restart", levelEnd, "Restart");
		levelEnd.nextButton = Button(le, "next", levelEnd, "NextLevel");
		Button(le, "main", levelEnd, "ReturnToMain");
		levelEnd.shareButton = Button(le, "share", levelEnd, "OnShare");
		levelEnd.sharePanel = share;
		// Five stars, "star 1" to "star 5", each get a scale tween from zero, a half-second sound
		// and a UIPlayTween that enables the star before playing; starAnis[i] holds star i + 1.
		levelEnd.starAnis = new UIPlayTween[5];
		for (int i = 0; i < 5; i++)
		{
			GameObject star = Go("star " + (i + 1), le);
			Add<TweenScale>(star).from = Vector3.zero;
			star.AddComponent<AudioSource>().clip = new AudioClip("star", 0.5f);
			levelEnd.starAnis[i] = Add<UIPlayTween>(star);
			levelEnd.starAnis[i].ifDisabledOnPlay = EnableCondition.EnableThenPlay;
		}
		// The all-complete panel is kept under the inactive holder and handed to the level end
		// panel.
		GameObject complete = Go("all complete panel", holder);
		Label(complete, "complete text", "Every level complete!");
		Button(complete, "close", Add<AllMissionCompletePanel>(complete), "Close");
		levelEnd.completePanel = complete;

		Button(pm.tutorialEndPanel, "main", Add<TutorialEndPanel>(pm.tutorialEndPanel), "ReturnToMain");
		Add<PausePanel>(pm.pausePanel);
		Button(pm.pausePanel, "resume", pm, "ResumeGame");
		// The pause panel's main button opens the exit confirmation through PanelManager, not
		// PausePanel.
		Button(pm.pausePanel, "main", pm, "ShowConfirmExit");
		DialogExit confirm = Add<DialogExit>(pm.confirmExitPanel);
		Label(pm.confirmExitPanel, "confirm text", "Leave this run?");
		Button(pm.confirmExitPanel, "yes", confirm, "Confirm");
		Button(pm.confirmExitPanel, "no", confirm, "Cancel");
	}

	/// <summary>
	/// Fills the exit, score, setting and gift panels created by BuildUI; like BuildPlayPanels, it
	/// needs PanelManager's fields set first.
	/// </summary>
	static void BuildMenuPanels(PanelManager pm)
	{
		GameExit exit = Add<GameExit>(pm.gameExitPanel);
		Label(pm.gameExitPanel, "exit text", "Quit the game?");
		Button(pm.gameExitPanel, "yes", exit, "Confirm");
		Button(pm.gameExitPanel, "no", exit, "Cancel");

		ScorePanel score = Add<ScorePanel>(pm.scorePanel);
		GameObject s = pm.scorePanel;
		// The eleven score labels start with empty text.
		score.maxScoreLabel = Label(s, "max score");
		score.maxCoinLabel = Label(s, "max coins");
		score.maxDistanceLabel = Label(s, "max distance");
		score.totalCoinLabel = Label(s, "total coins");
		score.totalDistanceLabel = Label(s, "total distance");
		score.totalPlayTime = Label(s, "play times");
		score.completeMissionCountLabel = Label(s, "levels completed");
		score.totalResurrectCountLabel = Label(s, "total revives");
		score.totalTreasureCountLabel = Label(s, "total treasures");
		score.moneyLabel = Label(s, "money");
		score.treasureLabel = Label(s, "treasure");
		Button(s, "back", score, "Back");

		OptionsPanel options = Add<OptionsPanel>(pm.settingPanel);
		GameObject o = pm.settingPanel;
		// musicSilder is the field's name as it stands; each slider calls its OptionsPanel handler
		// on change, through Slider below.
		options.musicSilder = Slider(o, "music", options, "OnMusicChange");
		options.effectSlider = Slider(o, "effect", options, "OnEffectChange");
		options.sensitiveSlider = Slider(o, "sensitive", options, "OnSensitiveChange");
		options.swipeChooseIcon = Label(o, "swipe chosen", "[x] swipe").gameObject;
		options.accelerationChooseIcon = Label(o, "tilt chosen", "[x] tilt").gameObject;
		GameObject title = Go("title", o);
		// The settings title holds two labels, one English and one Chinese, both kept by
		// LanguageLabel.
		LanguageLabel language = Add<LanguageLabel>(title);
		language.enLabel = Label(title, "title en", "Settings").gameObject;
		language.cnLabel = Label(title, "title cn", "设置").gameObject;
		// The story prefab sits under the inactive holder with three HelpPaper pages.
		GameObject story = Go("story panel", holder);
		for (int i = 1; i <= 3; i++) Add<HelpPaper>(Label(story, "story page " + i, "Story, page " + i).gameObject);
		options.storyPrefab = story;
		Button(o, "swipe", options, "ChooseSwipe");
		Button(o, "tilt", options, "ChooseAcceleration");
		Button(o, "english", options, "ChooseEnglish");
		Button(o, "chinese", options, "ChooseChinese");
		Button(o, "story", options, "ShowStory");
		Button(o, "home", options, "OpenHomeWeb");
		Button(o, "back", options, "Back");

		GiftPanel gift = Add<GiftPanel>(pm.giftPanel);
		gift.codeLabel = Label(pm.giftPanel, "code");
		gift.resultDialog = Go("result dialog", pm.giftPanel);
		gift.resultLabel = Label(gift.resultDialog, "result");
		gift.redeemSuccess = "Redeemed: 100 treasure";
		gift.redeemUsed = "This code was already used";
		gift.redeemErrorCode = "Wrong code";
		gift.redeemUnknownError = "Unknown error";
		Button(pm.giftPanel, "redeem", gift, "OnRedeem");
		// The gift panel's back button goes to PanelManager's HideGift rather than to GiftPanel.
		Button(pm.giftPanel, "back", pm, "HideGift");
	}

	/// <summary>
	/// Adds an NGUI EventDelegate to onChange that calls handler on target. The method is found by
	/// name, so it must match one on target.
	/// </summary>
	static UISlider Slider(GameObject parent, string name, MonoBehaviour target, string handler)
	{
		UISlider slider = Add<UISlider>(Go(name, parent));
		slider.onChange.Add(new EventDelegate(target, handler));
		return slider;
	}
}
