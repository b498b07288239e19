/*
 * Drives the fight state machine directly through Start, Update, Input and UpdateAIInput to pin
 * down the Ready, Steady, Fight and won sequence, the early-press rules and the AI opponent's
 * press timing. It then checks solo round progression through MinionWarriorRoundData, and whole
 * screens through the World harness. Begin records every state change before starting, so a test
 * can compare the full sequence afterwards. RunAI advances time and the AI's input together, frame
 * by frame. SoloRound installs the solo round on RoundController with a fixed minion count, so
 * GetFight and AdvanceFight follow a predictable pattern.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using State = FightDifficultyInstance.State;
using Result = FightDifficultyInstance.InputResult;

/// <summary>
/// The fight's state machine and the solo round progression.
/// </summary>
public class FightRuleTests
{
	static List<State> Begin(FightDifficultyInstance fight)
	{
		List<State> states = new List<State>();
		// The callback is hooked before Start so that the first change, into Ready, is recorded
		// too; the first duel test expects Ready as the list's first entry.
		fight._StateChangedCallback = states.Add;
		fight.Start();
		return states;
	}

	/// <summary>
	/// Frames of AI fight (started if need be) until someone wins (or the time runs out); returns the AI's input timer.
	/// </summary>
	static float RunAI(FightDifficultyInstance fight, float seconds, float step = 0.01f)
	{
		if (fight.ActiveState == State.None)
		{
			Begin(fight);
		}
		// The loop ends on either win or once the given seconds are used up. Each frame advances
		// the timers first and then lets the AI decide.
		for (float t = 0f; t < seconds && fight.ActiveState != State.Player1_Won && fight.ActiveState != State.Player2_Won; t += step)
		{
			fight.Update(step);
			fight.UpdateAIInput();
		}
		// A winner's timer stops at the press, so after a win this returns the AI's press time.
		return fight.GetInputTimer(PlayerId.Player2);
	}

	[Fact]
	public void TwoPlayers_TimersLeadToFightAndTheFirstPressAfterFightWins()
	{
		// These arguments make Ready last 1 s and Steady 2 s more: 0.9 s is still Ready; 1.1 s is
		// Steady with 0.1 s carried; 0.1 + 1.85 = 1.95 s is still Steady; 2.05 s reaches Fight.
		TwoPlayerFightDifficultyInstance fight = new TwoPlayerFightDifficultyInstance(1f, 2f, 7);
		List<State> states = Begin(fight);
		fight.Update(0.9f);
		Assert.Equal(State.Ready, fight.ActiveState);
		fight.Update(0.2f);
		Assert.Equal(State.Steady, fight.ActiveState);
		// The 0.1 s past Ready counts towards Steady.
		fight.Update(1.85f);
		Assert.Equal(State.Steady, fight.ActiveState);
		fight.Update(0.1f);
		Assert.Equal(State.Fight, fight.ActiveState);

		fight.Update(0.3f);
		Assert.Equal(Result.Player2_Won, fight.Input(PlayerId.Player2));
		// The winner's time stops at the press.
		float time = fight.GetInputTimer(PlayerId.Player2);
		fight.Update(0.5f);
		Assert.Equal(time, fight.GetInputTimer(PlayerId.Player2));
		Assert.Equal(Result.AlreadyPressed, fight.Input(PlayerId.Player2));
		// The loser's late press changes nothing.
		Assert.Equal(Result.Player2_Won, fight.Input(PlayerId.Player1));
		Assert.Equal(new[] { State.Ready, State.Steady, State.Fight, State.Player2_Won }, states);
	}

	[Fact]
	public void TwoPlayers_AnEarlyJumperCannotWinAndTheOtherStillCan()
	{
		TwoPlayerFightDifficultyInstance fight = new TwoPlayerFightDifficultyInstance(0.5f, 5f, 1);
		Begin(fight);
		// A press during Ready is answered TooSoonButOK and leaves the player free to press again,
		// unlike Player 2's press during Steady below.
		Assert.Equal(Result.TooSoonButOK, fight.Input(PlayerId.Player1));
		Assert.True(fight.CanInput(PlayerId.Player1));
		fight.Update(0.6f);
		Assert.Equal(Result.TooSoon, fight.Input(PlayerId.Player2));
		Assert.False(fight.CanInput(PlayerId.Player2));
		// Once the other has jumped, a press during Steady is forgiven.
		Assert.Equal(Result.TooSoonButOK, fight.Input(PlayerId.Player1));
		// The jump cut Steady to 2 s more.
		fight.Update(1.95f);
		Assert.Equal(State.Steady, fight.ActiveState);
		fight.Update(0.1f);
		Assert.Equal(State.Fight, fight.ActiveState);
		// A player locked out by a too-soon press is answered AlreadyPressed once Fight comes.
		Assert.Equal(Result.AlreadyPressed, fight.Input(PlayerId.Player2));
		Assert.Equal(Result.Player1_Won, fight.Input(PlayerId.Player1));
		Assert.Equal(State.Player1_Won, fight.ActiveState);
	}

	[Fact]
	public void Solo_TooSoonLosesToTheOpponentPressingAtItsKillTime()
	{
		// The asserted range puts the AI's press at the third argument, 0.6 s, give or take one
		// 0.01 s step.
		SinglePlayerFightDifficultyInstance fight = new SinglePlayerFightDifficultyInstance(0.5f, 1f, 0.6f, 1);
		Begin(fight);
		fight.Update(0.6f);
		Assert.Equal(Result.TooSoon, fight.Input(PlayerId.Player1));
		// Before Fight the opponent never presses.
		fight.UpdateAIInput();
		Assert.True(fight.CanInput(PlayerId.Player2));
		// The fight is already past None, so RunAI keeps stepping it rather than starting it
		// again.
		float aiTime = RunAI(fight, 5f);
		Assert.Equal(State.Player2_Won, fight.ActiveState);
		Assert.InRange(aiTime, 0.6f, 0.62f);
		Assert.Equal(Result.AlreadyPressed, fight.Input(PlayerId.Player1));
	}

	[Fact]
	public void Solo_APressBeforeTheOpponentsTimeWinsAndTheOpponentStaysBeaten()
	{
		SinglePlayerFightDifficultyInstance fight = new SinglePlayerFightDifficultyInstance(0.1f, 0.1f, 0.5f, 1);
		Begin(fight);
		// Ready ends at 0.1 s; 0.05 s carries into Steady, and the next 0.1 s brings the total
		// past Steady's 0.1 s.
		fight.Update(0.15f);
		fight.Update(0.1f);
		Assert.Equal(State.Fight, fight.ActiveState);
		for (int i = 0; i < 3; i++)
		{
			fight.Update(0.1f);
			fight.UpdateAIInput();
		}
		Assert.Equal(State.Fight, fight.ActiveState);
		Assert.Equal(Result.Player1_Won, fight.Input(PlayerId.Player1));
		fight.Update(0.3f);
		fight.UpdateAIInput();
		// The AI's time has now passed 0.5 s of Fight, yet the player's earlier win stands.
		Assert.Equal(State.Player1_Won, fight.ActiveState);
	}

	static MinionWarriorRoundData SoloRound(int minions)
	{
		MinionWarriorRoundData round = (MinionWarriorRoundData)Resources.Load("Rounds/SoloRound", typeof(RoundData));
		// Equal min and max fix every round at exactly this many minions before its warrior.
		round._MinNumberOfMinionsPerRound = minions;
		round._MaxNumberOfMinionsPerRound = minions;
		RoundController.Instance._RoundData = round;
		return round;
	}

	static bool IsMinion(FightData fight)
	{
		foreach (AvailableWarriors.WarriorSetup minion in AvailableWarriors.Instance._Minions)
		{
			if (minion.Visuals == fight._Warrior)
			{
				return true;
			}
		}
		return false;
	}

	[Fact]
	public void Solo_RoundsAreMinionsThenAWarriorPaidByKindUntilALossEndsTheRun()
	{
		using (World w = new World())
		{
			w.Start();
			PlayerProgress progress = w.Progress;
			// A preset best of 4 means kills 1 to 4 leave BestScore unchanged, and _NewBestScore
			// turns on only from the fifth kill.
			progress.BestScore = 4;
			MinionWarriorRoundData round = SoloRound(2);
			round.Reset();
			RuntimeStats stats = RuntimeStats.Instance;
			List<string> fights = new List<string>();
			for (int kill = 0; kill < 6; kill++)
			{
				FightData fight = round.GetFight();
				Assert.NotEqual(progress.SelectedWarrior, fight._Warrior);
				fights.Add((IsMinion(fight) ? "M" : "W") + round.RoundNumber + ":" + round.CoinsForFight);
				Assert.True(round.AdvanceFight(State.Player1_Won));
				Assert.Equal(kill + 1, stats._Player1Score);
				Assert.Equal(Math.Max(4, kill + 1), progress.BestScore);
				Assert.Equal(kill >= 4, stats._NewBestScore);
			}
			// With two minions per round, each round is minion, minion, warrior, counted from 0; a
			// minion pays 100 and a warrior 200.
			Assert.Equal(new[] { "M0:100", "M0:100", "W0:200", "M1:100", "M1:100", "W1:200" }, fights);
			// Four minions at 100 and two warriors at 200 make 800; the further 10 is not paid by
			// any of these fights.
			Assert.Equal(10 + 800, stats._CoinsWon);

			round.GetFight();
			// A loss returns false, which ends the run and writes coins, kills and the best score
			// to the save.
			Assert.False(round.AdvanceFight(State.Player2_Won));
			Assert.Equal(810, progress.TotalCoins);
			Assert.Equal(6, progress.LifeTimeKills);
			Assert.Equal(6, w.SavedProgress.GetProperty("_BestScore").GetInt32());
			Assert.Equal(810, w.SavedProgress.GetProperty("_TotalCoins").GetInt32());
			Assert.True(w.Until(() => w.Screen == "Results", 1f));
		}
	}

	[Fact]
	public void Solo_OpponentIsHarmlessBeforeTheTutorialThenSpeedsUpAlongTheCurve()
	{
		using (World w = new World())
		{
			w.Start();
			MinionWarriorRoundData round = SoloRound(1);
			round.Reset();
			// Not yet shown how to play: the grace period.
			FightDifficultyInstance grace = round.GetFight()._FightDifficulty;
			// Before the HowToPlay section is seen, the AI never presses, even in 30 s of Fight.
			RunAI(grace, 30f, 0.1f);
			Assert.Equal(State.Fight, grace.ActiveState);

			w.Progress.SeenTutorialSection(TutorialSection.HowToPlay);
			float first = RunAI(round.GetFight()._FightDifficulty, 10f);
			Assert.InRange(first, 0.6f, 0.81f);
			for (int i = 0; i < 20; i++)
			{
				round.GetFight();
				round.AdvanceFight(State.Player1_Won);
			}
			// One minion per round means two fights per round, so 20 wins reach round 10.
			Assert.Equal(10, round.RoundNumber);
			float late = RunAI(round.GetFight()._FightDifficulty, 10f);
			Assert.InRange(late, 0.36f, 0.49f);
		}
	}

	[Fact]
	public void Solo_TheRoundShownIsTheFightsAndATapTooSoonEndsTheRun()
	{
		using (World w = new World().Start())
		{
			SoloRound(1);
			w.Run("AutoPlay true 0.2", "click FightButton", "wait 1", "click ModeSinglePlayer", "wait 0.5");
			// The label counts from 1 while RoundNumber counts from 0.
			Assert.Equal("Round 1", w.Label("Round"));
			Assert.True(w.Until(() => w.Label("Round") == "Round 2", 30f));
			Assert.Equal("Kills: 2", w.Label("Kills"));

			// A tap during Steady is too soon against the solo opponent and loses the run.
			w.Run("AutoPlay false 0").TapOn("Steady");
			Assert.True(w.Until(() => w.Label("Lost") != null));
			w.Run("wait 0.2");
			Assert.Equal("You: TOO SOON", w.Label("YourTime"));
			Assert.True(w.Until(() => w.Screen == "Results"));
			w.Run("wait 2", "click PlayAgain", "wait 1", "click ModeSinglePlayer", "wait 0.5");
			Assert.Equal("Round 1", w.Label("Round"));
		}
	}

	[Fact]
	public void Pause_GoingToTheBackgroundPausesTheFightAndTheBackKeyResumesIt()
	{
		using (World w = new World().Start())
		{
			w.Progress.SeenTutorialSection(TutorialSection.HowToPlay);
			// "pause" sends the app to the background; the 5 s wait shows that time stays frozen,
			// because the Fight label never appears.
			w.Run("click FightButton", "wait 1", "click ModeSinglePlayer", "wait 0.5", "pause", "wait 5");
			Assert.Equal("Pause", w.Screen);
			Assert.Equal(0f, Time.timeScale);
			Assert.Null(w.Label("Fight"));
			w.Run("resume", "back", "wait 0.5");
			Assert.Equal("Fight", w.Screen);
			Assert.Equal(1f, Time.timeScale);
		}
	}
}
