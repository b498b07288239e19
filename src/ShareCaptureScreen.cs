using UnityEngine;
using VoxelBusters.DesignPatterns;

/// <summary>
/// The share-your-score screen: Initialise prepares the capture and the share line from the run's
/// score, Share sends them.
/// </summary>
public class ShareCaptureScreen : SceneSingleton<ShareCaptureScreen>
{
	public UILabel _ScoreLabel;
	public TranslatableString _ShareText = new TranslatableString("I beat ### warriors in a row. Can you beat that?");
	public TranslatableString _NewTopScoreShareText = new TranslatableString("New best: I beat ### warriors in a row. Can you beat that?");

	private int _score;
	private string _shareText;

	/// <summary>
	/// Set when the run made a new best score.
	/// </summary>
	public bool NewTopScore { get; set; }

	public void Initialise()
	{
		_score = RuntimeStats.Instance._Player1Score;
		_ScoreLabel.text = _score.ToString();
		_shareText = (NewTopScore ? _NewTopScoreShareText : _ShareText).Translate().SetOrReplaceHashes(_score.ToString());
	}

	public void Share()
	{
		SingletonPattern<NPBinding>.Instance.Sharing.ShareScreenShot(_shareText, null, null);
		WA.score_shared(SelfInstantiatingSingleton<PlayerProgress>.Instance.SelectedWarrior.name, SceneSingleton<RoundController>.Instance.GameMode, _score, SelfInstantiatingSingleton<PlayerProgress>.Instance.NumberOfUnlockedWarriors);
	}
}
