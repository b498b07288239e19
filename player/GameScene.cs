using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using System.Threading;
using UnityEngine;

/// <summary>
/// The game's "Game" level as the engine would load it (built in GameScene.Scene.cs), and the typed
/// commands a person runs it with: click NAME, tap [2], wait SECONDS, back, pause, resume, offline,
/// online, closevideo, screen, quit; any other line goes to the debug console. It prints each screen
/// change, each change of a visible label's text (once the text has held for a frame) and, through
/// the stand-ins, their one-line reports.
/// </summary>
public partial class GameScene : IDisposable
{
	/// <summary>Where the scene's own lines go (screen changes, labels, refused input, `screen`).</summary>
	public TextWriter Out = Console.Out;

	public GameServerStandIn.GameServer Server { get; private set; }

	/// <summary>Seconds of frames run since the scene was built.</summary>
	float _clock;

	/// <summary>The screen last printed.</summary>
	string _screen;

	public bool QuitRequested { get; private set; }

	// Labels that tick every second (the chest countdown): shown by `screen`, not echoed.
	readonly HashSet<UILabel> _quiet = new HashSet<UILabel>();
	readonly Dictionary<UILabel, string> _seen = new Dictionary<UILabel, string>();
	readonly Dictionary<UILabel, string> _echoed = new Dictionary<UILabel, string>();

	/// <summary>
	/// A fresh engine in the data folder, the server stand-in started and the scene loaded (no frame
	/// run yet).
	/// </summary>
	public static GameScene Build(string dataFolder)
	{
		GameScene scene = new GameScene();
		dataFolder = Path.GetFullPath(dataFolder);
		Engine.Init(dataFolder);
		Engine.LoadedLevelName = "Game";
		ResetStatics();
		ResetInput();
		scene.Server = GameServerStandIn.GameServer.Start(dataFolder);
		GameConfig.ServerAddress = scene.Server.BaseUrl;
		scene.Load();
		return scene;
	}

	public void Dispose()
	{
		Server.Stop();
	}

	/// <summary>
	/// Runs one command line; false once the game has quit.
	/// </summary>
	public bool Run(string line)
	{
		// "#" starts a comment.
		int hash = line.IndexOf('#');
		line = (hash < 0 ? line : line.Substring(0, hash)).Trim();
		int space = line.IndexOf(' ');
		string word = space < 0 ? line : line.Substring(0, space);
		string rest = space < 0 ? string.Empty : line.Substring(space + 1).Trim();
		switch (word)
		{
			case "":
				break;
			case "click":
				Click(rest);
				break;
			case "tap":
				Tap(rest == "2" ? 2 : 1);
				break;
			case "wait":
				float seconds;
				if (float.TryParse(rest, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
				{
					Wait(seconds);
				}
				else
				{
					Print("wait needs a number of seconds");
				}
				break;
			case "back":
				Engine.PressKey(KeyCode.Escape);
				Frame();
				break;
			case "pause":
				Engine.SetPaused(true);
				break;
			case "resume":
				Engine.SetPaused(false);
				break;
			case "offline":
				Server.Stop();
				break;
			case "online":
				Server.Listen();
				break;
			case "closevideo":
				SponsorPay.SponsorPayPlugin.CloseVideoEarly = true;
				break;
			case "screen":
				Out.Write(ScreenText());
				break;
			case "quit":
				Engine.Quit();
				QuitRequested = true;
				break;
			default:
				Opencoding.Console.DebugConsole.RunCommand(line);
				break;
		}
		EchoScreen();
		QuitRequested |= Engine.QuitRequested;
		return !QuitRequested;
	}

	void Wait(float seconds)
	{
		int frames = (int)Math.Round(seconds / Engine.FrameStep);
		for (int i = 0; i < frames && !Engine.QuitRequested; i++)
		{
			Frame();
		}
		Echo(true);
	}

	/// <summary>
	/// One frame. While a request to the server stand-in is on its way the frame waits (real time,
	/// up to a second), so replies land in the game time they would.
	/// </summary>
	public void Frame()
	{
		for (int i = 0; i < 500 && SimpleStringHttpServiceRequest.InFlight > 0; i++)
		{
			Thread.Sleep(2);
		}
		Engine.Step();
		EchoScreen();
		_clock += Engine.FrameStep;
		Echo(false);
	}

	/// <summary>
	/// An NGUI click on the visible button of that name, when its panel takes touches and input is
	/// not disabled or restricted to the tutorial's target.
	/// </summary>
	public bool Click(string name)
	{
		NameInstances();
		string refused = "no such button";
		foreach (NGUIButton button in Resources.FindObjectsOfTypeAll<NGUIButton>())
		{
			GameObject go = button.gameObject;
			if (go.name != name || (refused != "no such button" && !go.activeInHierarchy))
			{
				continue;
			}
			UIPanel panel = NGUITools.FindInParents<UIPanel>(go);
			refused = !go.activeInHierarchy ? "not shown"
				: UICamera.disableAllInput ? "input is disabled"
				: UICamera._restrictedTouch && go != TL_VirtualTargetList.Instance.GetObject(SummonButtonKey) ? "the tutorial lets only " + SummonButtonKey + " be touched"
				: panel != null && !panel.mTouchEnabled ? "its screen takes no touches yet"
				: Blocked(go) ? "something covers it" : null;
			if (refused == null)
			{
				UICamera.Notify(go, "OnClick", null);
				return true;
			}
		}
		Print("cannot click " + name + ": " + refused);
		return false;
	}

	/// <summary>
	/// A press and release on player 1's half (the bottom) or player 2's half (the top) that hits no
	/// button, so it falls through to the game's input.
	/// </summary>
	public bool Tap(int player)
	{
		string refused = UICamera.disableAllInput ? "input is disabled"
			: UICamera._restrictedTouch ? "the tutorial lets only " + SummonButtonKey + " be touched"
			: Blocked(null) ? "something covers the screen" : null;
		if (refused != null)
		{
			Print("cannot tap: " + refused);
			return false;
		}
		UICamera.lastTouchPosition = new Vector2(Screen.width * 0.5f, Screen.height * (player == 2 ? 0.75f : 0.25f));
		GameObject target = UICamera.fallThrough;
		UICamera.Notify(target, "OnPress", true);
		Frame();
		UICamera.Notify(target, "OnPress", false);
		Frame();
		return true;
	}

	public string CurrentScreen
	{
		get { return FrontendScreenController.Instance.CurrentScreenKey; }
	}

	/// <summary>
	/// The visible labels (object name → text), in the order of the scene.
	/// </summary>
	public List<KeyValuePair<string, string>> VisibleLabels()
	{
		List<KeyValuePair<string, string>> labels = new List<KeyValuePair<string, string>>();
		foreach (UILabel label in Shown<UILabel>())
		{
			labels.Add(new KeyValuePair<string, string>(LabelName(label), label.text));
		}
		return labels;
	}

	/// <summary>
	/// The text of the first visible label of that name, or null.
	/// </summary>
	public string LabelText(string name)
	{
		foreach (KeyValuePair<string, string> label in VisibleLabels())
		{
			if (label.Key == name)
			{
				return label.Value;
			}
		}
		return null;
	}

	/// <summary>
	/// The buttons a click reaches now.
	/// </summary>
	public List<string> VisibleButtons()
	{
		NameInstances();
		List<string> names = new List<string>();
		foreach (NGUIButton b in Shown<NGUIButton>())
		{
			names.Add(b.gameObject.name);
		}
		return names;
	}

	string ScreenText()
	{
		StringBuilder text = new StringBuilder("screen " + CurrentScreen + Environment.NewLine);
		foreach (KeyValuePair<string, string> label in VisibleLabels())
		{
			text.AppendLine("  " + label.Key + ": \"" + label.Value + "\"");
		}
		text.AppendLine("  buttons: " + string.Join(" ", VisibleButtons()));
		return text.ToString();
	}

	void Print(string line)
	{
		Out.WriteLine(string.Format(CultureInfo.InvariantCulture, "@{0:0.00} {1}", _clock, line));
	}

	/// <summary>
	/// Prints the current screen when it is not the one last printed.
	/// </summary>
	void EchoScreen()
	{
		if (CurrentScreen != _screen)
		{
			_screen = CurrentScreen;
			Print("screen " + _screen);
		}
	}

	/// <summary>
	/// Prints the visible labels whose text changed and then held for a frame (a count-up prints
	/// where it stops); at the end of a command also those still changing.
	/// </summary>
	void Echo(bool all)
	{
		NameInstances();
		List<UILabel> shown = Shown<UILabel>();
		HashSet<UILabel> visible = new HashSet<UILabel>(shown);
		foreach (UILabel label in new List<UILabel>(_seen.Keys))
		{
			if (!visible.Contains(label))
			{
				_seen.Remove(label);
				_echoed.Remove(label);
			}
		}
		foreach (UILabel label in shown)
		{
			string text = label.text ?? string.Empty;
			string seen, echoed;
			bool known = _seen.TryGetValue(label, out seen);
			_seen[label] = text;
			if (_quiet.Contains(label) || !known || (seen != text && !all))
			{
				continue;
			}
			if (!_echoed.TryGetValue(label, out echoed) || echoed != text)
			{
				_echoed[label] = text;
				if (text.Length > 0)
				{
					Print(LabelName(label) + ": \"" + text + "\"");
				}
			}
		}
	}

	/// <summary>
	/// A label on a button is named after it too ("Warrior1/Locked").
	/// </summary>
	static string LabelName(UILabel label)
	{
		Transform parent = label.transform.parent;
		return parent != null && parent.GetComponent<NGUIButton>() != null ? parent.gameObject.name + "/" + label.gameObject.name : label.gameObject.name;
	}

	/// <summary>
	/// The components of that type on shown objects (the scene's and those made from prefabs).
	/// </summary>
	static List<T> Shown<T>() where T : Component
	{
		return GameObjectUtils.GetAllObjectsOfType<T>().FindAll(component => component.gameObject.activeInHierarchy);
	}

	/// <summary>
	/// A shown blocker (a popup's or the busy overlay's full-screen widget) takes the touches meant
	/// for what lies under it: a tap, or a click on a button below the current screen. The busy
	/// overlay, on no screen, lies over everything.
	/// </summary>
	bool Blocked(GameObject button)
	{
		FrontendScreen screen = button == null ? null : NGUITools.FindInParents<FrontendScreen>(button);
		bool onTop = screen != null && screen == FrontendScreenController.Instance.CurrentScreen;
		foreach (UISprite sprite in Shown<UISprite>())
		{
			FrontendScreen owner = NGUITools.FindInParents<FrontendScreen>(sprite.gameObject);
			if (sprite.gameObject.name == "Blocker" && (owner == null || (owner != screen && !onTop)))
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Entries the game makes from templates get the names a person clicks: mode select entries
	/// "Mode" + game mode, army overview items the warrior's name.
	/// </summary>
	static readonly FieldInfo _gridItemWarrior = typeof(ArmyOverviewGridItem).GetField("_warriorVisuals", BindingFlags.NonPublic | BindingFlags.Instance);

	void NameInstances()
	{
		foreach (SetRoundData entry in Resources.FindObjectsOfTypeAll<SetRoundData>())
		{
			if (entry._RoundData != null)
			{
				entry.gameObject.name = "Mode" + entry._RoundData.SelectedGameMode;
			}
		}
		foreach (ArmyOverviewGridItem item in Resources.FindObjectsOfTypeAll<ArmyOverviewGridItem>())
		{
			WarriorVisuals warrior = _gridItemWarrior.GetValue(item) as WarriorVisuals;
			if (warrior != null)
			{
				item.gameObject.name = warrior._Name;
			}
		}
	}

	/// <summary>
	/// The game's singletons live in statics that outlast a scene; a new build starts them afresh, as
	/// a new run of the program would.
	/// </summary>
	static void ResetStatics()
	{
		const BindingFlags statics = BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		Assembly game = typeof(SaveGame).Assembly;
		foreach (Type type in game.GetTypes())
		{
			for (Type t = type; t != null && t.Assembly == game; t = t.BaseType)
			{
				if (t.ContainsGenericParameters)
				{
					continue;
				}
				foreach (FieldInfo field in t.GetFields(statics))
				{
					if ((field.Name == "_instance" || field.Name == "instance") && !field.IsInitOnly && !field.FieldType.IsValueType)
					{
						field.SetValue(null, null);
					}
				}
			}
		}
		typeof(Identity).GetField("_provider", statics).SetValue(null, new AnonymousIdentityProvider());
		typeof(Identity).GetField("_bypassed", statics).SetValue(null, false);
		Identity.SessionToken = null;
		Identity.GameUserId = null;
		((Queue<Action>)typeof(DefferredCallbackManager).GetField("_pending", statics).GetValue(null)).Clear();
		AudioMuteManager.StateChangedCallback = null;
		ZensaRex.ZensaRexAnalytics.StateKey = null;
	}

	static void ResetInput()
	{
		UICamera.disableAllInput = false;
		UICamera._restrictedTouch = false;
		UICamera.fallThrough = null;
		Time.timeScale = 1f;
		AudioListener.pause = false;
		// The mute states are read from the new data folder's PlayerPrefs.
		foreach (AudioMuteManager.MuteType type in Enum.GetValues(typeof(AudioMuteManager.MuteType)))
		{
			AudioMuteManager.SetMutedState(type, PlayerPrefs.GetInt(type.ToString(), 0) == 1);
		}
	}
}
