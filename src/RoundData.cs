/*
 * Base round configuration with neutral defaults: single-player mode, no fight, every result
 * advances, and zero round and kill counts. Subclasses override these and set CoinsForFight for
 * the fight on offer.
 */
using UnityEngine;

public class RoundData : ConfigDiffObject 
{
    public string _Description = "Description";

    public virtual string Description
    {
        get
        {
            return _Description;
        }
    }


	public int _StartingLives = 1;


	[Percentage]
	public float _RandomChanceOfHeart = 0.5f;


	public int CoinsForFight { get; protected set; }

	public virtual GameMode SelectedGameMode
	{
		get { return GameMode.SinglePlayer; }
	}

	public virtual void Reset()
	{
	}
	public virtual FightData GetFight()
	{
		return null;
	}

	public virtual bool AdvanceFight(FightDifficultyInstance.State result)
	{
		return true;
	}

	public virtual int RoundNumber
	{
		get {return 0;}
	}

	public virtual int KillNumber
	{
		get {return 0;}
	}
}
