/*
 * Singleton asset listing playable warriors and minions, each tied to a WarriorVisuals asset that
 * is loaded lazily from Resources by path. OnInitialise drops any cached visuals so they reload,
 * and indexes warriors by the loaded asset's object name. Queries either use that index or scan
 * the warrior array, matching the visuals' _Name field, which is a different key from the object
 * name.
 */
using UnityEngine;
using System.Collections.Generic;

public class AvailableWarriors : SingletonAsset<AvailableWarriors>
{
	[System.Serializable]
	public class WarriorSetup
	{
		[ResourceAttribute("Settings/Army/Resources/WarriorDefinitions", "WarriorDefinitions",  typeof(WarriorVisuals))]
		public string _Visuals;
		public int _DefaultOutfit;
		public WarriorElement _Element;
		public bool _KeyLineUp;

		private WarriorVisuals visuals;
		/// <summary>
		/// Loads from the _Visuals path on first read and caches the result. Every read also writes
		/// _DefaultOutfit onto the loaded visuals.
		/// </summary>
		public WarriorVisuals Visuals
		{
			get
			{
				if (visuals == null)
				{
					visuals=Resources.Load(_Visuals,typeof(WarriorVisuals)) as WarriorVisuals;
				}

				if(visuals) {
					visuals.DefaultOutfit=_DefaultOutfit;
				}

				return visuals;
			}
			set{
				visuals=value;
			}
		}
	}


	private Dictionary<string, WarriorSetup> _warriorSetupLookup;

	public WarriorSetup[] _Warriors;
	public WarriorSetup[] _Minions;

	 protected override void OnInitialise()
	{
		_warriorSetupLookup = new Dictionary<string, WarriorSetup>();

		for (int i = 0; i < _Warriors.Length; i++)
		{
			_Warriors[i].Visuals = null;
			// The null assignment above clears the cache, so this read reloads from _Visuals. The
			// key is the asset's object name, not its _Name.
			_warriorSetupLookup[_Warriors[i].Visuals.name] = _Warriors[i];
		}

		for (int i = 0; i < _Minions.Length; i++)
		{
			_Minions[i].Visuals = null;
		}
	}
	
	public List<string> WarriorNameList
	{
		get
		{
			var list = new List<string>();
			for (int i = 0; i < _Warriors.Length; i++)
			{
				list.Add(_Warriors[i].Visuals._Name);
			}

			return list;
		}
	}

	/// <summary>
	/// Linear scan by _Name that returns null when no warrior matches.
	/// </summary>
	public WarriorVisuals GetWarriorByName(string warriorName)
	{
		for (int i = 0; i < _Warriors.Length; i++)
		{
			if (_Warriors[i].Visuals._Name == warriorName)
			{
				return _Warriors[i].Visuals;
			}
		}

		return null;
	}

	public List<WarriorVisuals> WarriorList
	{
		get
		{
			var list = new List<WarriorVisuals>();
			for (int i = 0; i < _Warriors.Length; i++)
			{
				list.Add(_Warriors[i].Visuals);
			}

			return list;
		}
	}

	public List<WarriorVisuals> KeyLineUpWarriorList
	{
		get
		{
			var list = new List<WarriorVisuals>();
			for (int i = 0; i < _Warriors.Length; i++)
			{
				if (_Warriors[i]._KeyLineUp == true)
				{
					list.Add(_Warriors[i].Visuals);
				}
			}
			
			return list;
		}
	}

	/// <summary>
	/// Yields 0 to length minus one; for example, three warriors give [0, 1, 2].
	/// </summary>
	public List<int> WarriorIndexList
	{
		get
		{
			var list = new List<int>();
			for (int i = 0; i < _Warriors.Length; i++)
			{
				list.Add(i);
			}
			
			return list;
		}
	}

	public WarriorSetup GetWarriorSetup(string warriorId)
	{
		// Uses the dictionary indexer, so an id absent from the lookup throws
		// KeyNotFoundException.
		return _warriorSetupLookup[warriorId];
	}

	public WarriorVisuals GetWarriorVisuals(string warriorId)
	{
		return _warriorSetupLookup[warriorId].Visuals;
	}

	public WarriorVisuals GetWarriorVisuals(int index)
	{
		return _Warriors[index].Visuals;
	}
}
