/*
 * Builds the whole Game level in code: a root object is made inactive, every controller, screen,
 * timeline and prefab is added under it with its fields set, and activating the root at the end
 * starts them all together. Load fixes the order: prefabs are registered first, then the
 * controllers, audio and warriors, then the Build… methods make each screen, and last comes the
 * wiring that links objects across screens (new best, death cards, tutorial hints, virtual
 * targets). Screens react through Timeline objects whose child "Effect" objects show or hide
 * objects, play sounds or fire events over a span of time. The small static helpers at the end
 * build those pieces, and Add fills empty serialized fields the way a loaded scene would. Three
 * instance fields carry state from one builder to the next, so the builders must run in the order
 * Load calls them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Type = FrontendScreenTransition.Type;
using Stat = SetLabelToStat.Stat;

/// <summary>
/// The "Game" level: built inactive, its fields filled, then activated as a scene load does.
/// Singletons sit on objects that stay active; screens hold what the player sees and presses.
/// </summary>
public partial class GameScene
{
	/// <summary>
	/// Each key is used twice: as a field on the component that needs the object, and as the
	/// object's key in the virtual target list through Target, so both sides must use the same
	/// constant.
	/// </summary>
	const string SummonButtonKey = "SummonButton";
	const string PauseButtonKey = "PauseButton";
	const string DeathCardBackgroundKey = "DeathCardBackground";

	/// <summary>
	/// Stays inactive until the last line of Load, so none of the components added below it are
	/// activated until all of their fields are set.
	/// </summary>
	GameObject _root;
	GameObject _ui;
	/// <summary>
	/// Set by BuildFight and read by BuildResults; if BuildResults ran first, this would still be
	/// null and Hide would throw when it adds a component to it.
	/// </summary>
	GameObject _fightStart;
	/// <summary>
	/// Always the ON timeline of the most recent Popup call, so it must be read right after the
	/// Popup whose timeline is meant, as BuildMainMenu does for the bonus chest.
	/// </summary>
	Timeline _popupOn;
	/// <summary>
	/// Filled by Target while screens are built and copied into the TL_VirtualTargetList only at
	/// the end of Load; a Target call after that copy would never reach the list.
	/// </summary>
	readonly List<TL_VirtualTargetList.Target> _targets = new List<TL_VirtualTargetList.Target>();

	void Load()
	{
		// Runs before anything else, so the prefabs are registered before any object of the level
		// exists.
		RegisterPrefabs();
		_root = new GameObject("Game");
		_root.SetActive(false);

		GameObject startup = Go("Startup", _root);
		Add<InitialiseSaveGame>(startup);
		Add<InitDebugConsole>(startup);
		TL_VirtualTargetList targets = Add<TL_VirtualTargetList>(Go("VirtualTargets", _root));

		GameObject c = Go("Controllers", _root);
		Add<FrontendScreenController>(c);
		Add<BackButton>(c);
		Add<EnvironmentLoader>(c);
		Add<RoundController>(c);
		FightController fight = Add<FightController>(c);
		FightFeedback feedback = Add<FightFeedback>(c);
		TutorialController tutorial = Add<TutorialController>(c);
		tutorial._SummonButton = SummonButtonKey;
		GachaScreen gacha = Add<GachaScreen>(c);
		Add<LootChestController>(c);
		Add<RateAppController>(c);
		ReminderPopup reminder = Add<ReminderPopup>(c);
		Add<PauseScreen>(c)._PauseButton = PauseButtonKey;
		Add<FyberManager>(c);
		Add<LeaderboardController>(c);
		Add<AchievementController>(c);
		Add<BannerController>(c);
		ShareCaptureScreen share = Add<ShareCaptureScreen>(c);
		Add<RuntimeStats>(c);
		Add<DefferredCallbackManager>(c);
		Add<PlatformServiceConnection>(c);
		Add<GenericInput>(Go("GenericInput", _root));
		Add<Notifications>(Go("Notifications", _root));
		Add<ConfigDiffManager>(Go("ConfigDiffManager", _root));
		Add<FabricSpringBoard>(Go("AudioSpringBoard", _root));
		GameObject adjust = Go("Adjust", _root);
		Add<com.adjust.sdk.Adjust>(adjust);
		Add<InitialiseAdjust>(adjust);

		GameObject warriors = Go("Warriors", _root);
		// Index 0 holds the local warrior and index 1 the opponent, in the order the two objects
		// are made here.
		Add<WarriorController>(warriors)._Warriors = new Warrior[] { Add<Warrior>(Go("LocalWarrior", warriors)), Add<Warrior>(Go("OpponentWarrior", warriors)) };

		GameObject voices = Go("Voices", _root);
		VoiceManager voiceManager = Add<VoiceManager>(voices);
		// Four audio components; new GameObject keeps the slash as part of the name, so
		// "Vox/Pool1" to "Vox/Pool4" are flat children of Voices, not nested objects.
		voiceManager._AudioPool = new Fabric.AudioComponent[4];
		for (int i = 0; i < voiceManager._AudioPool.Length; i++)
		{
			voiceManager._AudioPool[i] = Add<Fabric.AudioComponent>(Go("Vox/Pool" + (i + 1), voices));
		}
		AnnouncerController announcer = Add<AnnouncerController>(Go("Announcer", _root));
		announcer._AnnouncerEvent = "Announcer";
		// A child that is also named "Announcer" holds the audio component, next to the controller
		// that uses it.
		announcer._AudioComponent = Add<Fabric.AudioComponent>(Go("Announcer", announcer.gameObject));

		_ui = Go("UI", _root);
		Add<UIRoot>(_ui);
		// The return values of these builders carry objects that the wiring below needs: hint
		// labels, the K.O. label and the new-best label.
		BuildLoading();
		BuildBoot();
		GameObject summonHint = BuildMainMenu();
		BuildModeSelect();
		GameObject ko = BuildFight(fight, feedback);
		BuildPause();
		GameObject newBest = BuildResults();
		BuildTwoPlayerResults();
		GameObject doorHint = BuildSummonAndArmy(gacha);
		BuildArmyOverview();
		BuildPopups(reminder);
		BuildShareCapture(share);
		BuildGameServiceChoice();

		// The best score going up during a run marks the results screen (each fight hides the mark).
		GameObject watcher = Go("NewBestWatcher", _root);
		PlayTimelineWhenStatGoesUp best = Add<PlayTimelineWhenStatGoesUp>(watcher);
		best._Stat = Stat.KillsHighScore;
		best._Timeline = Tl(watcher, "NewBest");
		Show(Fx(best._Timeline, 0f), newBest);

		GameObject cards = Go("DeathCards", _root);
		DeathCardsController deathCards = Add<DeathCardsController>(cards);
		deathCards._DeathCardBackground = DeathCardBackgroundKey;
		deathCards._CommonAudioTimeline = Tl(cards, "CommonAudio");
		Sound(Fx(deathCards._CommonAudioTimeline, 0f), "Fight/DeathCard");
		deathCards._CommonVOXTimeline = Tl(cards, "CommonVox");
		DeathCard card = Add<DeathCard>(Go("Default", cards));
		card._OneShotTimeline = Tl(card.gameObject, "OneShot");
		Show(Fx(card._OneShotTimeline, 0f), ko);

		GameObject sections = Go("Tutorial", _root);
		// The array has one slot per TutorialSection value and is indexed by the value cast to
		// int, so the enum's values must run from zero without gaps or the store below goes out of
		// range.
		tutorial._TutorialSections = new TutorialController.TutorialSectionSetup[Enum.GetValues(typeof(TutorialSection)).Length];
		foreach (TutorialSection section in Enum.GetValues(typeof(TutorialSection)))
		{
			TutorialController.TutorialSectionSetup setup = new TutorialController.TutorialSectionSetup();
			// Timeline names come from the enum name plus a suffix, for example "SummonShow" and
			// "SummonHide".
			setup._Show = Tl(sections, section + "Show");
			setup._Hide = Tl(sections, section + "Hide");
			tutorial._TutorialSections[(int)section] = setup;
		}
		// The summon hint on the main menu and the door hint on the summon screen are shown and
		// hidden by the two summon sections' timelines.
		Show(Fx(tutorial._TutorialSections[(int)TutorialSection.Summon]._Show, 0f), summonHint);
		Hide(Fx(tutorial._TutorialSections[(int)TutorialSection.Summon]._Hide, 0f), summonHint);
		Show(Fx(tutorial._TutorialSections[(int)TutorialSection.Summon_Part2]._Show, 0f), doorHint);
		Hide(Fx(tutorial._TutorialSections[(int)TutorialSection.Summon_Part2]._Hide, 0f), doorHint);

		// Every Target call has run by now, since all builders are done.
		targets._Targets = _targets.ToArray();
		// Activating the root activates the whole hierarchy, apart from the objects built inactive
		// (screens other than Boot, and everything passed through Hidden).
		_root.SetActive(true);
	}

	void BuildLoading()
	{
		GameObject loading = Go("LoadingScreen", _ui);
		LoadingScreen screen = Add<LoadingScreen>(loading);
		Label(loading, "Loading", "Loading...");
		screen._FadeOutTimeline = Tl(loading, "FadeOut");
		// The loading screen hides itself half a second into its fade-out, with a zero-length
		// effect.
		Hide(Fx(screen._FadeOutTimeline, 0.5f, 0f), loading);
	}

	void BuildBoot()
	{
		// Boot is the only screen NewScreen makes active and default, so it is the one showing
		// when the root is activated.
		GameObject boot = NewScreen("Boot", _ui, false, false, true);
		Add<BootScreen>(boot);
		Label(boot, "Title", "DUEL");
		Transition(boot, Type.STARTUP, 0.5f);
		Transition(boot, Type.OFF, 0.25f);
	}

	GameObject BuildMainMenu()
	{
		GameObject menu = NewScreen("MainMenu", _ui, true, false, true);
		// The menu music starts at the beginning of the ON transition, every time the main menu
		// comes on.
		Sound(Fx(Transition(menu, Type.ON, 0.25f), 0f), "Music/Menu");
		Transition(menu, Type.OFF, 0.25f);
		StatLabel(menu, "Coins", "Coins: ###", Stat.TotalCoins);
		StatLabel(menu, "BestScore", "Best score: ###", Stat.KillsHighScore);
		StatLabel(menu, "BestTime", "Best time: ###", Stat.BestTime);
		StatLabel(menu, "Warriors", "Warriors: ###", Stat.WarriorCollectionOfTotal);
		Add<StartFight>(Button(menu, "FightButton"));
		SwitchTo(Button(menu, "ArmyButton"), "ArmyOverview");

		// Summon: the button while the coins reach the cost, else what is missing.
		StatLabel(menu, "SummonCost", "Summon cost: ###", Stat.SummonCost);
		GameObject summon = Button(menu, SummonButtonKey);
		SwitchTo(summon, "Gacha");
		Target(SummonButtonKey, summon);
		GameObject needCoins = StatLabel(menu, "SummonNeedsCoins", "### more coins to summon", Stat.CoinsToNextSummon);
		// States puts "Enough" at 0 s and "NotEnough" at 1 s; the two Toggle calls below swap the
		// summon button and the missing-coins label at those times.
		Timeline summonState = States(menu, "SummonState", "Enough", "NotEnough");
		Add<SetTimelineToEnoughToGacha>(summonState.gameObject);
		Toggle(summonState, 0, summon, needCoins);
		Toggle(summonState, 1, needCoins, summon);
		GameObject summonHint = Hidden(Label(menu, "SummonHint", "You have enough coins: summon a warrior!"));

		// Bonus chest: claimed, it opens on its own screen, the coins land half a second later, then
		// the reminder popup shows or the main menu comes back.
		GameObject claim = Button(menu, "ClaimChest");
		GameObject ready = Label(menu, "ChestReady", "Bonus chest ready!");
		GameObject timer = Label(menu, "ChestTimer", "Next chest in ###");
		Add<SetLabelToBonusChestTimeRemaining>(timer);
		_quiet.Add(timer.GetComponent<UILabel>());
		Timeline chestState = States(menu, "ChestState", "Available", "NotAvailable");
		Add<SetTimelineToBonusChestState>(chestState.gameObject);
		// Label 0 ("Available") shows the claim button and ready label and hides the timer; label
		// 1 does the reverse.
		Toggle(chestState, 0, new[] { claim, ready }, timer);
		Toggle(chestState, 1, new[] { timer }, claim, ready);
		GameObject chest = Popup("BonusChest", 0.25f);
		Label(chest, "ChestOpens", "The chest opens...");
		GameObject chestCoins = Hidden(StatLabel(chest, "ChestCoins", "+### coins!", Stat.CoinsWon));
		// Right after Popup("BonusChest"), _popupOn is this popup's ON timeline, so the coin label
		// is hidden again each time the chest popup opens.
		Hide(Fx(_popupOn, 0f), chestCoins);
		Timeline claiming = Tl(menu, "ClaimSequence");
		// Pressing the claim button plays the ClaimSequence timeline from its start, so a second
		// claim replays every step.
		PlayTimeline play = Add<PlayTimeline>(claim);
		play.timeline = claiming;
		play.playFromStart = true;
		// At 0 s the sequence fires the loot chest event, opens the BonusChest popup, hides the
		// claim button and ready label and plays the opening sound; the coin label shows at 0.6 s
		// and the reminder event fires at 2 s.
		GameObject fx = Fx(claiming, 0f);
		Add<LootChestControllerEvent>(fx);
		SwitchTo(fx, "BonusChest");
		Hide(fx, claim, ready);
		Sound(fx, "UI/ChestOpen");
		Show(Fx(claiming, 0.6f), chestCoins);
		Add<ReminderPopupEvents>(Fx(claiming, 2f))._Type = ReminderPopupEvents.EventType.AttemptToShowReminderPopup;

		// Cross-promotion banner (its picture shows once loaded) and the reward video offer.
		GameObject banner = Button(menu, "Banner");
		GameObject picture = Label(banner, "BannerImage", "[banner: more games]");
		Add<UITexture>(picture);
		BannerButton bannerButton = Add<BannerButton>(banner);
		BannerData.BannerConfig[] banners = SingletonAsset<BannerData>.Instance._Banners;
		// With no banners configured, the button gets an empty ID instead of throwing on
		// banners[0].
		bannerButton._BannerID = banners.Length > 0 ? banners[0]._BannerID : string.Empty;
		GameObject video = Button(menu, "WatchVideo");
		Add<FyberManagerEvents>(video);
		// The offer label starts with empty text; its content comes only from the stat script.
		StatLabel(video, "VideoOffer", string.Empty, Stat.CoinsForVideoReward);
		Timeline offer = States(menu, "OfferState", "OfferAvailable", "OfferUnavailable");
		Add<SetTimelineToFyberState>(offer.gameObject)._BannerButton = bannerButton;
		// The video button shows at the "OfferAvailable" label (0 s) and hides at
		// "OfferUnavailable" (1 s).
		Show(Fx(offer, 0f), video);
		Hide(Fx(offer, 1f), video);

		Add<ShowExternalLeaderboards>(Button(menu, "Leaderboards"))._ShowChoiceOnAndroid = true;
		Add<ShowExternalAchievements>(Button(menu, "Achievements"));
		GameObject services = Go("GameServices", menu);
		GameObject connect = Button(services, "ConnectButton");
		ConnectToGameServices connection = Add<ConnectToGameServices>(services);
		connection._Button = connect.GetComponent<NGUIButton>();
		// The same connect button serves as the Play Store button, while the Game Center button is
		// a plain object with no button components.
		connection._PlayStoreButton = connect;
		connection._GameCenterButton = Go("GameCenterButton", services);
		connection._Connect = Label(connect, "SignIn", "Sign in");
		connection._Disconnect = Label(connect, "SignOut", "Sign out");

		MuteToggle(menu, "Music", AudioMuteManager.MuteType.Music);
		MuteToggle(menu, "Sound", AudioMuteManager.MuteType.SFX);
		OpenURL site = Add<OpenURL>(Button(menu, "Website"));
		site._URL = "https://example.com/duel";
		site._CrossPromoURLShortName = "website";
		Add<ShowWebView>(Button(menu, "Help"))._URL = "https://example.com/duel/help";
		return summonHint;
	}

	void BuildModeSelect()
	{
		GameObject modes = NewScreen("ModeSelect", _ui, true, false, false);
		Transition(modes, Type.ON, 0.25f);
		Transition(modes, Type.OFF, 0.25f);
		// The single ModeEntry button is the template that ModeSelection copies into the UIGrid,
		// one per difficulty setting.
		GameObject grid = Go("Modes", modes);
		UIGrid layout = Add<UIGrid>(grid);
		GameObject entry = Button(grid, "ModeEntry");
		Add<SetRoundData>(entry);
		ModeSelection selection = Add<ModeSelection>(modes);
		selection._SettingsList = SingletonAsset<DifficultySettingsList>.Instance;
		selection._Template = entry;
		selection._Grid = layout;
		BackTo(Button(modes, "Back"));
	}

	GameObject BuildFight(FightController fight, FightFeedback feedback)
	{
		GameObject screen = NewScreen("Fight", _ui, false, false, true);
		// A fight starts with the screen; back from the pause screen it goes on where it was.
		_fightStart = Fx(Transition(screen, Type.ON, 0.25f), 0f);
		Add<RoundControllerEvents>(_fightStart);
		// Named "ONPause" (type plus context); zero duration, so the fight HUD comes back
		// instantly.
		Transition(screen, Type.ON, 0f, "Pause");
		Transition(screen, Type.OFF, 0.25f);
		Transition(screen, Type.OFF, 0f, "Pause");

		GameObject kills = StatLabel(screen, "Kills", "Kills: ###", Stat.Player1Score);
		// Round is the only label made with plus1 set.
		GameObject round = StatLabel(screen, "Round", "Round ###", Stat.Round, true);
		GameObject coins = Label(screen, "FightCoins", "Win: ### coins");
		Add<SetLabelToCoinsJustWon>(coins);
		GameObject bestTime = StatLabel(screen, "BestTime", "Best time: ###", Stat.BestTime);
		GameObject score1 = StatLabel(screen, "Player1Score", "Player 1: ###", Stat.Player1Score);
		GameObject score2 = StatLabel(screen, "Player2Score", "Player 2: ###", Stat.Player2Score);
		GameObject pips = Go("Pips", screen);
		// Builds one pip row per player; the player index is cast to PlayerId, so 0 and 1 must be
		// that enum's values for the two players.
		for (int p = 0; p < 2; p++)
		{
			GameObject row = Go("Player" + (p + 1) + "Pips", pips);
			Add<UISprite>(row);
			ScorePips scorePips = Add<ScorePips>(row);
			scorePips._Player = (PlayerId)p;
			GameObject pip = Go("Pip", row);
			// The Pip object is a template for ScorePips, so the mark and the WonRound timeline
			// made under it belong to every pip copied from it.
			scorePips._PipTemplate = Add<ScorePip>(pip);
			GameObject mark = Hidden(Label(pip, "P" + (p + 1) + "Pip", "*"));
			scorePips._PipTemplate._WonRound = Tl(pip, "WonRound");
			// The mark (two-player only) stays while the timeline is on it; rewinding stops the effect,
			// which hides it.
			GameObject won = Fx(scorePips._PipTemplate._WonRound, 0f, 1000f);
			Add<GameModeTriggerCondition>(won)._GameMode = GameMode.TwoPlayer;
			Show(won, mark);
			GameObject stop = Go("StopMark", won);
			Add<EventTrigger>(stop);
			Hide(stop, mark);
		}
		Timeline modeHud = States(screen, "ModeHud", GameMode.SinglePlayer.ToString(), GameMode.TwoPlayer.ToString(), GameMode.CasualReaction.ToString());
		Add<SetTimelineToGameMode>(modeHud.gameObject);
		// Mode labels sit at 0, 1 and 2 s, in the order SinglePlayer, TwoPlayer, CasualReaction;
		// each Toggle shows that mode's HUD and hides the labels of the others.
		Toggle(modeHud, 0, new[] { kills, round, coins }, bestTime, score1, score2);
		Toggle(modeHud, 1, new[] { score1, score2 }, kills, round, coins, bestTime);
		Toggle(modeHud, 2, new[] { round, bestTime }, kills, coins, score1, score2);

		GameObject pause = Button(screen, PauseButtonKey);
		Add<PauseScreenEvents>(pause);
		Target(PauseButtonKey, pause);
		// An empty sprite object that DeathCardsController reaches only through its key in the
		// target list.
		GameObject background = Go(DeathCardBackgroundKey, screen);
		Add<UISprite>(background);
		Target(DeathCardBackgroundKey, background);

		GameObject ready = Hidden(Label(screen, "Ready", "Ready..."));
		GameObject steady = Hidden(Label(screen, "Steady", "Steady..."));
		GameObject go = Hidden(Label(screen, "Fight", "FIGHT!"));
		GameObject won1 = Hidden(Label(screen, "Won", "You win!"));
		GameObject lost = Hidden(Label(screen, "Lost", "You lose!"));
		GameObject p1Wins = Hidden(Label(screen, "Player1Wins", "Player 1 wins the round!"));
		GameObject p2Wins = Hidden(Label(screen, "Player2Wins", "Player 2 wins the round!"));
		GameObject killCoins = Hidden(StatLabel(screen, "CoinsForKill", "+### coins", Stat.CoinsForKill));
		GameObject yourTime = Hidden(StatLabel(screen, "YourTime", "You: ###", Stat.Player1Time));
		GameObject theirTime = Hidden(StatLabel(screen, "OpponentTime", "Opponent: ###", Stat.Player2Time));
		GameObject ko = Hidden(Label(screen, "KO", "K.O.!"));

		feedback._Timeline = new Timeline[2];
		feedback._FeedbackLabel = new UILabel[2];
		feedback._TimeLabel = new UILabel[2];
		// Every transient fight message is collected here, so the Ready state can hide them all at
		// once before a round starts.
		List<GameObject> shown = new List<GameObject> { ready, steady, go, won1, lost, p1Wins, p2Wins, killCoins, yourTime, theirTime, ko };
		for (int p = 0; p < 2; p++)
		{
			// Two grade labels and two time labels, one pair per player, start with empty text and
			// are shown by that player's feedback timeline.
			GameObject grade = Hidden(Label(screen, "Grade" + (p + 1), string.Empty));
			GameObject time = Hidden(Label(screen, "Time" + (p + 1), string.Empty));
			feedback._FeedbackLabel[p] = grade.GetComponent<UILabel>();
			feedback._TimeLabel[p] = time.GetComponent<UILabel>();
			feedback._Timeline[p] = Tl(screen, "Feedback" + (p + 1));
			Show(Fx(feedback._Timeline[p], 0f), grade, time);
			shown.Add(grade);
			shown.Add(time);
		}
		feedback._BestScore = Text("BestScore", "NEW BEST!");
		// Order and thresholds here are data for FightFeedback; the grades run from TOO SOON at 0
		// through LIGHTNING at 0.2 and GREAT at 0.3 to SLOW at 10, with DEFEATED at 0 last.
		feedback._GradeThresholds = new FightFeedback.GradeConfig[]
		{
			Grade("Grade_TooSoon", "TOO SOON!", 0f), Grade("Grade_Lightning", "LIGHTNING!", 0.2f), Grade("Grade_Great", "GREAT!", 0.3f),
			Grade("Grade_Good", "GOOD", 0.45f), Grade("Grade_Slow", "SLOW", 10f), Grade("Grade_Lost", "DEFEATED", 0f),
		};

		// One timeline per fight state (FightDifficultyInstance.State order).
		GameObject states = Go("States", screen);
		// As with the tutorial array, State values must run from zero without gaps, since each
		// timeline is stored at its value cast to int.
		fight._StateTimelines = new Timeline[Enum.GetValues(typeof(FightDifficultyInstance.State)).Length];
		foreach (FightDifficultyInstance.State state in Enum.GetValues(typeof(FightDifficultyInstance.State)))
		{
			fight._StateTimelines[(int)state] = Tl(states, state.ToString());
		}
		Timeline[] t = fight._StateTimelines;
		GameObject fx = Fx(t[(int)FightDifficultyInstance.State.Ready], 0f);
		// The Ready state first hides everything left over from the previous round, then shows
		// "Ready...", so old results never linger into a new round.
		Hide(fx, shown.ToArray());
		Show(fx, ready);
		Sound(fx, "Fight/Ready");
		Vox(fx, WarriorType.Opponent, "BattleCry");
		Add<PlayAnnouncerSound>(fx)._WarriorType = WarriorType.Opponent;
		fx = Fx(t[(int)FightDifficultyInstance.State.Steady], 0f);
		Hide(fx, ready);
		Show(fx, steady);
		Sound(fx, "Fight/Steady");
		// The tutorial lets the first fight take taps from the moment it says FIGHT!
		fx = Fx(t[(int)FightDifficultyInstance.State.Fight], 0f);
		Hide(fx, ready, steady);
		Show(fx, go);
		Sound(fx, "Fight/Go");
		Add<TutorialControllerEvents>(fx)._EventType = TutorialControllerEvents.EventType.AllowInput;

		Timeline p1 = t[(int)FightDifficultyInstance.State.Player1_Won];
		Timeline p2 = t[(int)FightDifficultyInstance.State.Player2_Won];
		// Whichever player wins, the countdown words are hidden at the moment of the result.
		Hide(Fx(p1, 0f), ready, steady, go);
		Hide(Fx(p2, 0f), ready, steady, go);
		// Single-player and casual modes share the same win and loss effects, so each is built
		// once per mode with its own mode condition.
		foreach (GameMode mode in new[] { GameMode.SinglePlayer, GameMode.CasualReaction })
		{
			fx = Fx(p1, 0f);
			Add<GameModeTriggerCondition>(fx)._GameMode = mode;
			Show(fx, won1, yourTime);
			Seen(fx, TutorialSection.HowToPlay);
			Vox(fx, WarriorType.Local, "Victory");
			fx = Fx(p2, 0f);
			Add<GameModeTriggerCondition>(fx)._GameMode = mode;
			Show(fx, lost, yourTime, theirTime);
			Vox(fx, WarriorType.Local, "Defeat");
		}
		// Only single-player shows the kill coins.
		fx = Fx(p1, 0f);
		Add<GameModeTriggerCondition>(fx)._GameMode = GameMode.SinglePlayer;
		Show(fx, killCoins);
		// This effect has no mode condition, only the opponent-type condition, so the death card
		// plays in any mode when the opponent is a warrior.
		fx = Fx(p1, 0f);
		Add<OpponentTypeTriggerCondition>(fx)._OpponentType = OpponentType.Warrior;
		Add<PlayDeathCardOneShot>(fx);
		fx = Fx(p1, 0f);
		Add<GameModeTriggerCondition>(fx)._GameMode = GameMode.TwoPlayer;
		Show(fx, p1Wins);
		Seen(fx, TutorialSection.HowToPlay2P);
		fx = Fx(p2, 0f);
		Add<GameModeTriggerCondition>(fx)._GameMode = GameMode.TwoPlayer;
		Show(fx, p2Wins);
		Seen(fx, TutorialSection.HowToPlay2P);
		return ko;
	}

	void BuildPause()
	{
		// Game time stands still while paused, so its transitions take no time.
		GameObject pause = Popup("Pause", 0f);
		Label(pause, "Paused", "PAUSED");
		BackTo(Button(pause, "Resume"));
	}

	GameObject BuildResults()
	{
		GameObject results = NewScreen("Results", _ui, true, false, false);
		Add<ResultsScreen>(results);
		Timeline on = Transition(results, Type.ON, 0.25f);
		Transition(results, Type.OFF, 0.25f);
		StatLabel(results, "Kills", "Kills: ###", Stat.Player1Score);
		StatLabel(results, "CoinsWon", "Coins won: ###", Stat.CoinsWon);
		GameObject total = Label(results, "TotalCoins", "Coins: ###");
		CountUpGoldHelper count = Add<CountUpGoldHelper>(total);
		count._Label = total.GetComponent<UILabel>();
		count._StatToCountup = CountUpGoldHelper.Type.TOTAL_GOLD;
		// The count-up starts 0.3 s into the ON transition and runs for 1 s, driving the
		// TotalCoins label through the helper.
		Add<CountUpGold>(Fx(on, 0.3f, 1f))._CountUpGoldHelper = count;
		StatLabel(results, "BestScore", "Best score: ###", Stat.KillsHighScore);
		GameObject newBest = Hidden(Label(results, "NewBest", "NEW BEST SCORE!"));
		// Hidden at each fight start, the new-best label can only be shown again by the NewBest
		// watcher set up in Load.
		Hide(_fightStart, newBest);
		StatLabel(results, "BestTime", "Best time: ###", Stat.BestTime);
		Add<StartFight>(Button(results, "PlayAgain"));
		SwitchTo(Button(results, "Continue"), "MainMenu");
		return newBest;
	}

	void BuildTwoPlayerResults()
	{
		GameObject results = NewScreen("TwoPlayerResults", _ui, true, false, false);
		Timeline on = Transition(results, Type.ON, 0.25f);
		Transition(results, Type.OFF, 0.25f);
		StatLabel(results, "Player1Score", "Player 1: ###", Stat.Player1Score);
		StatLabel(results, "Player2Score", "Player 2: ###", Stat.Player2Score);
		// Both labels have the same name and are told apart only by their index, which matches the
		// PlayerId value tested below.
		GameObject[] winners = { Hidden(Label(results, "Winner", "PLAYER 1 WINS!")), Hidden(Label(results, "Winner", "PLAYER 2 WINS!")) };
		// Both winner labels are hidden as the screen comes on, then at 0.1 s only the label whose
		// player won is shown.
		Hide(Fx(on, 0f), winners);
		for (int p = 0; p < 2; p++)
		{
			GameObject fx = Fx(on, 0.1f);
			Add<PlayerWonTriggerCondition>(fx)._Winner = (PlayerId)p;
			Show(fx, winners[p]);
		}
		SwitchTo(Button(results, "Rematch"), "Fight");
		SwitchTo(Button(results, "Continue"), "MainMenu");
	}

	/// <summary>
	/// The summon screen ("Gacha") and the army screen show warriors through the ArmyScreen above
	/// them, which also previews each summoned warrior.
	/// </summary>
	GameObject BuildSummonAndArmy(GachaScreen gacha)
	{
		GameObject armyScreens = Go("ArmyScreens", _ui);
		ArmyScreen army = Add<ArmyScreen>(armyScreens);

		GameObject summon = NewScreen("Gacha", armyScreens, true, false, false);
		Timeline on = Transition(summon, Type.ON, 0.25f);
		Transition(summon, Type.OFF, 0.25f);
		StatLabel(summon, "Coins", "Coins: ###", Stat.TotalCoins);
		StatLabel(summon, "SummonCost", "Summon cost: ###", Stat.SummonCost);
		GameObject door = Button(summon, "OpenDoor");
		Add<GachaScreenEvents>(door);
		GameObject notEnough = Label(summon, "NotEnoughCoins", "Not enough coins to summon");
		Timeline enough = States(summon, "EnoughState", "Enough", "NotEnough");
		Add<SetTimelineToEnoughToGacha>(enough.gameObject);
		Toggle(enough, 0, door, notEnough);
		Toggle(enough, 1, notEnough, door);
		GameObject doorHint = Hidden(Label(summon, "DoorHint", "Tap the door to summon!"));
		GameObject opening = Hidden(Label(summon, "Door", "The door creaks open..."));
		GameObject summoned = Hidden(Label(summon, "Summoned", string.Empty));
		Add<WarriorNameDisplayItem>(summoned)._Label = summoned.GetComponent<UILabel>();
		GameObject isNew = Hidden(Label(summon, "NewWarrior", "NEW WARRIOR!"));
		GameObject duplicate = Hidden(Label(summon, "Duplicate", "DUPLICATE"));
		GameObject view = Hidden(Button(summon, "ViewWarrior"));
		SwitchTo(view, "Army");
		BackTo(Button(summon, "Back"));
		// Entering the summon screen clears the result of the last summon.
		Hide(Fx(on, 0f), summoned, isNew, duplicate, view);

		gacha._OpenDoorTimeline = Tl(summon, "OpenDoorTimeline");
		// The door sequence hides the last result and shows the opening text at 0 s; at 1.5 s it
		// shows the warrior's name and the view button, with either NEW WARRIOR or DUPLICATE
		// chosen by the same condition, once plain and once with _Not set.
		GameObject fx = Fx(gacha._OpenDoorTimeline, 0f);
		Hide(fx, summoned, isNew, duplicate, view);
		Show(fx, opening);
		Sound(fx, "Gacha/Door");
		fx = Fx(gacha._OpenDoorTimeline, 1.5f);
		Hide(fx, opening);
		Show(fx, summoned, view);
		Add<PlayAnnouncerSound>(fx)._Gacha = true;
		fx = Fx(gacha._OpenDoorTimeline, 1.5f);
		Add<NewWarriorGachaTriggerCondition>(fx);
		Show(fx, isNew);
		fx = Fx(gacha._OpenDoorTimeline, 1.5f);
		Add<NewWarriorGachaTriggerCondition>(fx)._Not = true;
		Show(fx, duplicate);

		GameObject screen = NewScreen("Army", armyScreens, true, false, false);
		on = Transition(screen, Type.ON, 0.25f);
		Transition(screen, Type.OFF, 0.25f);
		GameObject name = Label(screen, "WarriorName", string.Empty);
		Add<WarriorNameDisplayItem>(name)._Label = name.GetComponent<UILabel>();
		GameObject use = Button(screen, "UseWarrior");
		Add<ArmyScreenEvents>(use)._EventType = ArmyScreenEvents.EventType.UseWarrior;
		GameObject inUse = Hidden(Label(screen, "InUse", "Now fighting with this warrior"));
		// These receivers sit on the button itself, so a press hides the button and shows the
		// in-use label; the ON transition hides that label again, but nothing here shows the
		// button again.
		Hide(use, use);
		Show(use, inUse);
		Hide(Fx(on, 0f), inUse);
		army._UseWarriorNowButton = use;
		Add<ArmyScreenEvents>(Button(screen, "Share"))._EventType = ArmyScreenEvents.EventType.Share;
		GameObject back = Button(screen, "Back");
		// The Back button both resets the warrior and goes back, through two receivers on one
		// click.
		Add<ArmyScreenEvents>(back)._EventType = ArmyScreenEvents.EventType.ResetWarrior;
		BackTo(back);
		return doorHint;
	}

	void BuildArmyOverview()
	{
		GameObject screen = NewScreen("ArmyOverview", _ui, true, false, false);
		Add<ArmyOverviewScreenEvents>(Fx(Transition(screen, Type.ON, 0.25f), 0f));
		Transition(screen, Type.OFF, 0.25f);
		StatLabel(screen, "Collection", "Warriors: ###", Stat.WarriorCollectionOfTotal);
		GameObject grid = Go("Grid", screen);
		GameObject item = Button(grid, "ArmyItem");
		ArmyOverviewGridItem gridItem = Add<ArmyOverviewGridItem>(item);
		Add<ArmyOverviewGridItemEvents>(item)._GridItem = gridItem;
		GameObject name = Label(item, "Name", string.Empty);
		Add<WarriorNameDisplayItem>(name)._Label = name.GetComponent<UILabel>();
		GameObject locked = Label(item, "Locked", "(locked)");
		gridItem._AvailablilityStateTimeline = States(item, "Availability", "Available", "Unavailable");
		// Label 0 ("Available") at 0 s hides the locked text; label 1 at 1 s shows it.
		Hide(Fx(gridItem._AvailablilityStateTimeline, 0f), locked);
		Show(Fx(gridItem._AvailablilityStateTimeline, 1f), locked);
		ArmyOverviewGrid layout = Add<ArmyOverviewGrid>(grid);
		layout._Template = item;
		layout._Selected = Go("Selected", screen);
		Add<ArmyOverviewScreen>(screen)._Grid = layout;
		BackTo(Button(screen, "Back"));
	}

	void BuildPopups(ReminderPopup reminder)
	{
		GameObject popup = Popup("VideoRewardPopup", 0.25f);
		StatLabel(popup, "Reward", "You earned ### coins!", Stat.CoinsWon);
		BackTo(Button(popup, "OK"));

		popup = Popup("ErrorPopup", 0.25f);
		Label(popup, "Error", "Something went wrong. Please try again later.");
		BackTo(Button(popup, "OK"));

		popup = Popup("RateApp", 0.25f);
		Label(popup, "RateMessage", "Enjoying the duel? Please rate us!");
		GameObject rate = Button(popup, "Rate");
		Add<RateAppControllerEvents>(rate);
		// Rate, Later and Never all return to the main menu; only Rate and Never also send an
		// event, with Never set to Dismiss.
		SwitchTo(rate, "MainMenu");
		SwitchTo(Button(popup, "Later"), "MainMenu");
		GameObject never = Button(popup, "Never");
		Add<RateAppControllerEvents>(never)._EventType = RateAppControllerEvents.EventType.Dismiss;
		SwitchTo(never, "MainMenu");

		popup = Popup("ReminderPopup", 0.25f);
		reminder._ReminderLabel = Label(popup, "ReminderMessage", string.Empty).GetComponent<UILabel>();
		// The ### placeholder is left for ReminderPopup to fill; it writes this text into the
		// label above.
		reminder._ReminderMessage = Text("ReminderMessage", "Chests refill every ### minutes. Remind you when the next one is ready?");
		GameObject remind = Button(popup, "RemindMe");
		Add<ReminderPopupEvents>(remind)._Type = ReminderPopupEvents.EventType.EnableReminders;
		SwitchTo(remind, "MainMenu");
		Add<ReminderOptionToggle>(popup)._ReminderOption = remind;
		SwitchTo(Button(popup, "NoThanks"), "MainMenu");
	}

	void BuildShareCapture(ShareCaptureScreen share)
	{
		GameObject screen = NewScreen("ShareCapture", _ui, true, false, false);
		// Each time the screen comes on, the share screen is told to initialise before its Share
		// button can be used.
		Add<ShareCaptureScreenEvents>(Fx(Transition(screen, Type.ON, 0.25f), 0f))._EventType = ShareCaptureScreenEvents.EventType.Initialise;
		Transition(screen, Type.OFF, 0.25f);
		Label(screen, "ShareTitle", "NEW BEST SCORE!");
		share._ScoreLabel = Label(screen, "ShareScore", string.Empty).GetComponent<UILabel>();
		Add<ShareCaptureScreenEvents>(Button(screen, "Share"));
		BackTo(Button(screen, "Close"));
	}

	void BuildGameServiceChoice()
	{
		GameObject screen = NewScreen("GameServiceChoice", _ui, true, false, false);
		Transition(screen, Type.ON, 0.25f);
		Transition(screen, Type.OFF, 0.25f);
		Label(screen, "ChooseService", "Choose a game service");
		Add<ShowExternalLeaderboards>(Button(screen, "GooglePlay"));
		BackTo(Button(screen, "Back"));
	}

	/// <summary>
	/// What src loads by Resources path: PrefabSingleton<BusyIndicator> and the two audio set-ups
	/// FabricSpringBoard swaps.
	/// </summary>
	void RegisterPrefabs()
	{
		GameObject busy = Prefab("BusyIndicator");
		BusyIndicator indicator = Add<BusyIndicator>(busy);
		// The blocker and the spinner start hidden; the four timelines decide whether the spinner
		// shows with the full blocker or alone.
		GameObject blocker = Hidden(Go("Blocker", busy));
		Add<UISprite>(blocker);
		GameObject spinner = Hidden(Label(busy, "Busy", "Please wait..."));
		indicator._ShowFullOverlay = Tl(busy, "ShowFullOverlay");
		Show(Fx(indicator._ShowFullOverlay, 0f), blocker, spinner);
		indicator._HideFullOverlay = Tl(busy, "HideFullOverlay");
		Hide(Fx(indicator._HideFullOverlay, 0f), blocker, spinner);
		indicator._ShowNoOverlay = Tl(busy, "ShowNoOverlay");
		Show(Fx(indicator._ShowNoOverlay, 0f), spinner);
		indicator._HideNoOverlay = Tl(busy, "HideNoOverlay");
		Hide(Fx(indicator._HideNoOverlay, 0f), spinner);
		indicator._SpinnySpinner = Tl(busy, "Spinner");

		// The normal set-up: under each group, the parts that play its events (named after the
		// events' first part); the silent one has none.
		GameObject audio = Prefab("Audio");
		Add<Fabric.FabricManager>(audio);
		Add<Fabric.EventManager>(audio);
		// Indexed by MuteType cast to int, so this needs exactly one entry per MuteType value, in
		// value order; a third value would throw IndexOutOfRangeException.
		string[][] parts = { new[] { "Music" }, new[] { "Fight", "UI", "Gacha", "Vox", "Announcer" } };
		foreach (AudioMuteManager.MuteType type in Enum.GetValues(typeof(AudioMuteManager.MuteType)))
		{
			GameObject group = Go(type.ToString(), audio);
			Add<Fabric.GroupComponent>(group);
			Add<GroupComponentMute>(group)._Type = type;
			// Each part is an empty child named after the first part of the event names it holds,
			// for example "Fight" for "Fight/Ready".
			foreach (string part in parts[(int)type])
			{
				Go(part, group);
			}
		}

		GameObject mute = Prefab("Audio_Mute");
		Add<Fabric.FabricManager>(mute);
		Add<Fabric.EventManager>(mute);

		// As assets, their parts are hidden from the scene's searches (the filter src applies to the
		// results of Resources.FindObjectsOfTypeAll); clones get their own.
		foreach (GameObject prefab in new[] { busy, audio, mute })
		{
			// Passing true also includes inactive children such as the blocker and spinner, and
			// every component, Transform included, gets the flag.
			foreach (Component part in prefab.GetComponentsInChildren<Component>(true))
			{
				part.hideFlags = HideFlags.HideInHierarchy;
			}
		}
	}

	// ---- building blocks ----

	/// <summary>
	/// Registered before it gets its parts, so, like a prefab asset, it never runs; its clones do.
	/// </summary>
	static GameObject Prefab(string name)
	{
		GameObject prefab = new GameObject(name);
		Engine.RegisterResource(name, prefab);
		return prefab;
	}

	static GameObject Go(string name, GameObject parent)
	{
		// The parent is set through the Transform, so the new object takes its place in the
		// hierarchy at once and is active only if its parents are.
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		return go;
	}

	static GameObject Hidden(GameObject go)
	{
		go.SetActive(false);
		return go;
	}

	/// <summary>
	/// Adds the component with what a loaded scene gives its serialized fields: empty strings, arrays
	/// and lists, and instances of [Serializable] classes, where the class leaves them null.
	/// </summary>
	static T Add<T>(GameObject go) where T : Component
	{
		// Under the inactive root, the new component is not yet awake when its fields are filled.
		T component = go.AddComponent<T>();
		Serialized(component, 0);
		return component;
	}

	static void Serialized(object target, int depth)
	{
		// Walks from the concrete type up through its base types, stopping at MonoBehaviour or
		// object, so fields that Unity's own base classes declare are never touched.
		for (System.Type t = target.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
		{
			foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
			{
				System.Type type = field.FieldType;
				// Only null fields that Unity would serialize are filled: public or
				// [SerializeField], not [NonSerialized] and not readonly; value-type fields are
				// never null, so they are always skipped.
				if (!(field.IsPublic || field.IsDefined(typeof(SerializeField), false)) || field.IsNotSerialized || field.IsInitOnly || field.GetValue(target) != null)
				{
					continue;
				}
				// Strings become empty, arrays zero-length, List<T> a new empty list, and a
				// [Serializable] non-abstract class with a parameterless constructor a new
				// instance, but only while depth is below 4; UnityEngine.Object references and
				// everything else stay null.
				object value = type == typeof(string) ? string.Empty
					: type.IsArray ? Array.CreateInstance(type.GetElementType(), 0)
					: type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>) ? Activator.CreateInstance(type)
					: depth < 4 && type.IsClass && !type.IsAbstract && type.IsDefined(typeof(SerializableAttribute), false)
						&& !typeof(UnityEngine.Object).IsAssignableFrom(type) && type.GetConstructor(System.Type.EmptyTypes) != null ? Activator.CreateInstance(type) : null;
				if (value != null)
				{
					field.SetValue(target, value);
					// New class instances are filled in turn one level deeper; strings, arrays and
					// lists are not, since arrays and List<T> both implement IList. A component at
					// depth 0 can get nested instances down to depth 3.
					if (!(value is string) && !(value is IList))
					{
						Serialized(value, depth + 1);
					}
				}
			}
		}
	}

	GameObject NewScreen(string key, GameObject parent, bool trail, bool over, bool noBack)
	{
		GameObject screen = Go(key, parent);
		// Only "Boot" starts active and is marked as the default screen; every other screen starts
		// inactive.
		screen.SetActive(key == "Boot");
		FrontendScreen frontend = Add<FrontendScreen>(screen);
		frontend._IsDefault = key == "Boot";
		frontend._IncludeInBreadcrumbTrail = trail;
		frontend._TransitionOverExisting = over;
		frontend._DisallowBackButton = noBack;
		Add<UIPanel>(screen);
		return screen;
	}

	/// <summary>
	/// A popup shows over the screen below; its blocker takes the touches meant for what is under it.
	/// </summary>
	GameObject Popup(string key, float duration)
	{
		// Popups are left out of the breadcrumb trail, shown over the current screen, and allow
		// the back button.
		GameObject popup = NewScreen(key, _ui, false, true, false);
		_popupOn = Transition(popup, Type.ON, duration);
		Transition(popup, Type.OFF, duration);
		Add<UISprite>(Go("Blocker", popup));
		return popup;
	}

	static Timeline Transition(GameObject screen, Type type, float duration, string context = "")
	{
		// The child is named type plus context, for example "ON" or "OFFPause", and one effect
		// covers the whole duration from 0.
		GameObject go = Go(type + context, screen);
		Timeline timeline = Add<Timeline>(go);
		FrontendScreenTransition transition = Add<FrontendScreenTransition>(go);
		transition._Type = type;
		transition._context = context;
		Fx(timeline, 0f, duration);
		return timeline;
	}

	static Timeline Tl(GameObject parent, string name)
	{
		return Add<Timeline>(Go(name, parent));
	}

	/// <summary>
	/// A timeline whose labels sit one second apart, for the SetTimelineTo… scripts.
	/// </summary>
	static Timeline States(GameObject parent, string name, params string[] labels)
	{
		Timeline timeline = Tl(parent, name);
		for (int i = 0; i < labels.Length; i++)
		{
			// Label i sits at time i seconds, which is why Toggle can use the label index as the
			// start time of its effect.
			timeline.labels.Add(new Timeline.Label { name = labels[i], time = i });
		}
		return timeline;
	}

	static GameObject Fx(Timeline timeline, float start, float duration = 0.1f)
	{
		// Each call adds a new "Effect" child, so several effects on one timeline, even at the
		// same time, stay separate, each with its own trigger.
		GameObject go = Go("Effect", timeline.gameObject);
		TimelineEffect effect = Add<TimelineEffect>(go);
		effect.start = start;
		effect.duration = duration;
		Add<TimelineEffectTrigger>(go);
		return go;
	}

	/// <summary>
	/// In the label's span: show the first objects, hide the rest.
	/// </summary>
	static void Toggle(Timeline timeline, int label, GameObject show, params GameObject[] hide)
	{
		Toggle(timeline, label, new[] { show }, hide);
	}

	static void Toggle(Timeline timeline, int label, GameObject[] show, params GameObject[] hide)
	{
		// The label index becomes the start time, and the effect lasts the default 0.1 s.
		GameObject fx = Fx(timeline, label);
		Hide(fx, hide);
		Show(fx, show);
	}

	static void Show(GameObject fx, params GameObject[] objects)
	{
		foreach (GameObject o in objects)
		{
			// Component.gameObject has no setter, so this assignment goes to ShowObject's own
			// gameObject member, which names the object to show, not the effect object the
			// component sits on.
			Add<ShowObject>(fx).gameObject = o;
		}
	}

	static void Hide(GameObject fx, params GameObject[] objects)
	{
		foreach (GameObject o in objects)
		{
			Add<HideObject>(fx).gameObject = o;
		}
	}

	static void Sound(GameObject fx, string fabricEvent)
	{
		// The Fabric event name is passed as a plain string, such as "Fight/Ready".
		Add<PlayFabricSound>(fx).eventString = fabricEvent;
	}

	static void Vox(GameObject fx, WarriorType warrior, string voxEvent)
	{
		PlayVOXSound vox = Add<PlayVOXSound>(fx);
		vox._WarriorType = warrior;
		vox.eventString = voxEvent;
	}

	static void Seen(GameObject fx, TutorialSection section)
	{
		Add<TutorialControllerEvents>(fx)._TutorialSection = section;
	}

	static GameObject Label(GameObject parent, string name, string text)
	{
		GameObject go = Go(name, parent);
		Add<UILabel>(go).text = text;
		return go;
	}

	static GameObject StatLabel(GameObject parent, string name, string text, Stat stat, bool plus1 = false)
	{
		// The text passed in holds the ### placeholder; SetLabelToStat gets the stat and the plus1
		// flag.
		GameObject go = Label(parent, name, text);
		SetLabelToStat label = Add<SetLabelToStat>(go);
		label._Stat = stat;
		label._Plus1 = plus1;
		return go;
	}

	/// <summary>
	/// A button: NGUI's click fires the trigger, which runs the receivers added to it.
	/// </summary>
	static GameObject Button(GameObject parent, string name)
	{
		GameObject go = Go(name, parent);
		// OnClickTrigger is added before NGUIButton; receivers such as SwitchScreen or
		// BackButtonEvents are added to the same object later.
		Add<OnClickTrigger>(go);
		Add<NGUIButton>(go);
		return go;
	}

	static void SwitchTo(GameObject button, string key)
	{
		Add<SwitchScreen>(button)._targetScreenKey = key;
	}

	static void BackTo(GameObject button)
	{
		Add<BackButtonEvents>(button);
	}

	/// <summary>
	/// Music or sound: the visible button mutes (or unmutes) and the other one shows.
	/// </summary>
	static void MuteToggle(GameObject parent, string what, AudioMuteManager.MuteType type)
	{
		GameObject toggle = Go(what + "Toggle", parent);
		NGUIToggleButton buttons = Add<NGUIToggleButton>(toggle);
		// The mute button carries the "on" label and the unmute button the "off" label, so each
		// names the state it is shown in.
		buttons._ToggleON = Button(toggle, "Mute" + what).GetComponent<NGUIButton>();
		Label(buttons._ToggleON.gameObject, what + "On", what + ": on");
		buttons._ToggleOFF = Button(toggle, "Unmute" + what).GetComponent<NGUIButton>();
		Label(buttons._ToggleOFF.gameObject, what + "Off", what + ": off");
		Add<ToggleMuteAudio>(toggle)._MuteType = type;
	}

	void Target(string key, GameObject go)
	{
		// Only recorded here; the pair reaches TL_VirtualTargetList when Load copies the list at
		// its end.
		_targets.Add(new TL_VirtualTargetList.Target { _Key = key, _Object = go });
	}

	static TranslatableString Text(string key, string text)
	{
		return new TranslatableString { _Key = key, _Text = text };
	}

	static FightFeedback.GradeConfig Grade(string key, string text, float threshold)
	{
		// Grade labels are translatable strings: the key names the entry and the English text goes
		// with it.
		return new FightFeedback.GradeConfig { _Text = Text(key, text), _Threshold = threshold };
	}
}
