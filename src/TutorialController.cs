/*
 * Runs the tutorial sections. It plays each section's show or hide timeline, records seen sections
 * in PlayerProgress and saves, and gates fight input until the how-to-play sections are seen.
 * After enough fights in a row without kills, it marks the how-to-play section as unseen again.
 * Each frame it checks whether to start the summon tutorial on the main menu. That tutorial limits
 * touches until the summon button is pressed, then moves on to its second part.
 */
using System;
using UnityEngine;

public class TutorialController : SceneSingleton<TutorialController>
{
	[Serializable]
	public class TutorialSectionSetup
	{
		public Timeline _Show;

		public Timeline _Hide;
	}

	public bool TutorialSectionActive
	{
		get;
		set;
	}

	/// <summary>
	/// True once HowToPlay has been seen, or after AllowInput is set during the tutorial.
	/// </summary>
	public bool AllowingFightInput
	{
		get
		{
			return SelfInstantiatingSingleton<PlayerProgress>.Instance.HasSeenTutorial(TutorialSection.HowToPlay) || this.AllowInput;
		}
	}

	public bool Allowing2PlayerFightInput
	{
		get
		{
			return SelfInstantiatingSingleton<PlayerProgress>.Instance.HasSeenTutorial(TutorialSection.HowToPlay2P) || this.AllowInput;
		}
	}

	[VirtualTarget]
	public string _SummonButton;

	private NGUIButton _summonButton;

	/// <summary>
	/// Indexed by the integer value of TutorialSection, so the array order must follow the enum.
	/// </summary>
	[EnumArray(typeof(TutorialSection), true)]
	public TutorialController.TutorialSectionSetup[] _TutorialSections;

	/// <summary>
	/// Number of fights in a row that ended with zero kills.
	/// </summary>
	private int _noKillsInSucession;

	public void ShowTutorial(TutorialSection tutorialSection)
	{
		this._TutorialSections[(int)tutorialSection]._Show.Play();
	}

	public void HideTutorial(TutorialSection tutorialSection)
	{
		this._TutorialSections[(int)tutorialSection]._Hide.Play();
	}

	public void TutorialSectionSeen(TutorialSection tutorialSection)
	{
		SelfInstantiatingSingleton<PlayerProgress>.Instance.SeenTutorialSection(tutorialSection);
		SaveGame.Instance.SaveAllGameData();
	}

	public bool AllowInput { get; set; }

	protected override void Awake()
	{
		base.Awake();
		this._summonButton = SceneSingleton<TL_VirtualTargetList>.Instance.GetObject(this._SummonButton).GetComponent<NGUIButton>();
	}

	/// <summary>
	/// If the setting is 3, the third fight in a row with zero kills marks HowToPlay unseen and
	/// saves. The counter is not reset then, so each further zero-kill fight does this again. Any
	/// fight with a kill sets the counter back to 0.
	/// </summary>
	public void FightFinished(int numberOfKills)
	{
		if (numberOfKills == 0)
		{
			this._noKillsInSucession++;
			if (this._noKillsInSucession >= SingletonAsset<GlobalGameSettings>.Instance._NumberOfNoKillsToShowTutorialAgain)
			{
				SelfInstantiatingSingleton<PlayerProgress>.Instance.UnSeeTutorialSection(TutorialSection.HowToPlay);
				SaveGame.Instance.SaveAllGameData();
			}
		}
		else
		{
			this._noKillsInSucession = 0;
		}
	}

	private void Update()
	{
		// Starts the summon tutorial only if it has not been seen and a summon is affordable. The
		// main menu must be showing with no transition running, and no other section may be
		// active.
		if (!SelfInstantiatingSingleton<PlayerProgress>.Instance.HasSeenTutorial(TutorialSection.Summon) && SceneSingleton<GachaScreen>.Instance.EnoughToGacha && SceneSingleton<FrontendScreenController>.Instance.CurrentScreenKey == "MainMenu" && !SceneSingleton<FrontendScreenController>.Instance.AnyTransitionActive() && !this.TutorialSectionActive)
		{
			// Setting this flag first stops the next frames from starting the tutorial again or
			// adding the handler twice.
			this.TutorialSectionActive = true;
			this.ShowTutorial(TutorialSection.Summon);
			// Touches stay restricted until the summon button is pressed.
			UICamera._restrictedTouch = true;
			this._summonButton.Trigger.Triggered += new Action(this.ShowSummonTutorial);
		}
	}

	private void ShowSummonTutorial()
	{
		UICamera._restrictedTouch = false;
		this.HideTutorial(TutorialSection.Summon);
		this.ShowTutorial(TutorialSection.Summon_Part2);
		// The handler removes itself, so the second part is shown only once.
		this._summonButton.Trigger.Triggered -= new Action(this.ShowSummonTutorial);
	}
}
