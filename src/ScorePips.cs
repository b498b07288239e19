using UnityEngine;

/// <summary>
/// Builds a row of pips from a template and plays one pip per round won by this player.
/// </summary>
public class ScorePips : MonoBehaviour
{
	public int _NumberOfPips = 3;
	public float _Spacing = 37f;
	public ScorePip _PipTemplate;

	public PlayerId _Player;

	private ScorePip[] _pips;
	private int _lastScore;

	private void Awake()
	{
		Destroy(GetComponent<UISprite>());
		transform.localScale = Vector3.one;
		Vector3 pipPos = Vector3.zero;
		// Player 2's row runs the other way, e.g. with a spacing of 37, pips sit at x = 0, -37 and
		// -74.
		_Spacing = _Player == PlayerId.Player1 ? _Spacing : -_Spacing;

		_pips = new ScorePip[_NumberOfPips];
		for (int i = 0; i < _NumberOfPips; i++)
		{
			_pips[i] = GameObjectUtils.InstantiateAndAttach(_PipTemplate.gameObject, gameObject, false).GetComponent<ScorePip>();
			_pips[i].gameObject.SetActive(true);
			_pips[i].transform.localPosition = pipPos;
			pipPos.x += _Spacing;
		}

		// The template is hidden once the copies exist, so it never shows as an extra pip.
		_PipTemplate.gameObject.SetActive(false);
	}
	
	private void Update()
	{
		// Converts a score to a zero-based pip index, so a score of 0 gives -1, meaning no pip.
		int scoreToTrigger = _Player == PlayerId.Player1 ? LazilyCreatedSceneSingleton<RuntimeStats>.Instance._Player1Score - 1 : LazilyCreatedSceneSingleton<RuntimeStats>.Instance._Player2Score - 1;
		// This row stops updating once its player's pip index is past the last pip.
		if (scoreToTrigger > _pips.Length - 1)
        {
            return;
        }

		// Check if ready to play next win anim
		if (scoreToTrigger > _lastScore)
		{
			// Only the newest pip plays, so a score that jumps by more than one skips the pips in
			// between.
			_pips[scoreToTrigger]._WonRound.Play();
		}
		// Rewind if max score is getting lower
		else if (scoreToTrigger < _lastScore)
		{
			// A lower score, such as after a reset, stops every pip and rewinds it to the start.
			for (int i = 0; i < _pips.Length; i++)
			{
				_pips[i]._WonRound.Stop();
				_pips[i]._WonRound.GotoTime(0.0f);
			}
		}

		_lastScore = scoreToTrigger;
	}
}
