using UnityEngine;

/// <summary>
/// One row of the wave table (Resources/Wave.txt): how many monsters a wave sends, their stats and
/// the timing. Rows are shared by DataMNG for the whole session, so stat changes go on a copy.
/// </summary>
public class WaveData
{
	public enum Type
	{
		Normal,
		Defence,
		Health,
		Speed,
		Attack,
		Boss,
	}

	/// <summary>
	/// The legs of the monsters' loop, in order; Monster keeps the leg as an int in nDirection.
	/// </summary>
	public enum Direction
	{
		Up,
		Right,
		Down,
		Left,
		Next,
	}

	public Type mType;
	public int nCount;
	public double nHP;
	public int nDefence;
	public double nAttack;
	public float fSpeed;
	public int nGold;
	public float fTerm;
	public float fNextWave;
	public bool bBoss;

	private GameMNG game;

	/// <summary>
	/// Arguments follow the table's columns: count, hp, defence, attack, speed, gold, type, term,
	/// nextWave. nType is the Type index, so 5 makes a boss wave.
	/// </summary>
	public void init(int nCount, double nHP, int nDefence, int nAttack, int nSpeed, int nGold, int nType, float fTerm, float fNextWave)
	{
		this.nCount = nCount;
		this.nHP = nHP;
		this.nDefence = nDefence;
		this.nAttack = nAttack;
		this.fSpeed = nSpeed;
		this.nGold = nGold;
		this.mType = (Type)nType;
		this.fTerm = fTerm;
		this.fNextWave = fNextWave;
		this.bBoss = mType == Type.Boss;
	}

	public WaveData copy()
	{
		WaveData wave = new WaveData();
		wave.mType = mType;
		wave.nCount = nCount;
		wave.nHP = nHP;
		wave.nDefence = nDefence;
		wave.nAttack = nAttack;
		wave.fSpeed = fSpeed;
		wave.nGold = nGold;
		wave.fTerm = fTerm;
		wave.fNextWave = fNextWave;
		wave.bBoss = bBoss;
		wave.game = game;

		return wave;
	}

	public int getCount()
	{
		return nCount;
	}

	public void setGame(GameMNG game)
	{
		this.game = game;
	}

	/// <summary>
	/// Spawns one monster of this wave. The type's rates are applied to a copy the same way
	/// GameMNG.setLabelEnemyInfo shows them, so the monster gets the stats the player was shown.
	/// Each wave uses the prefab of its type, so a boss uses prefab 5, as the save loader does.
	/// </summary>
	public Monster makeMonster()
	{
		WaveData wd = copy();
		DataMNG data = DataMNG.getInstance();

		if (wd.mType == Type.Defence)
		{
			wd.nDefence = (int)(data.listPlusRate[0] * wd.nDefence);
			wd.nHP = wd.nHP * data.listMinusRate[0];
		}
		else if (wd.mType == Type.Health)
		{
			wd.nDefence = (int)(data.listMinusRate[1] * wd.nDefence);
			wd.nHP = wd.nHP * data.listPlusRate[1];
		}
		else if (wd.mType == Type.Speed)
		{
			wd.nAttack = data.listMinusRate[2] * wd.nAttack;
			wd.fSpeed = wd.fSpeed * data.listPlusRate[2];
		}
		else if (wd.mType == Type.Attack)
		{
			wd.nAttack = data.listPlusRate[3] * wd.nAttack;
			wd.fSpeed = wd.fSpeed * data.listMinusRate[3];
		}

		int nType = (int)mType;

		GameObject go = (GameObject)GameObject.Instantiate(ResourceMNG.getInstance().listPrefabMinion[nType]);
		Monster mon = go.GetComponent<Monster>();
		mon.mType = mType;
		mon.init(game, wd.nHP, wd.nDefence, wd.nAttack, wd.fSpeed, wd.nGold, bBoss, nType);

		return mon;
	}
}
