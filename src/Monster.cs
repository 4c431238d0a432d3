/*
 * Moves one monster round a fixed rectangular loop and resolves the hits it takes. Update turns
 * scaled frame time into fixed-size steps, and each step applies slow, damage-over-time ticks and
 * the corner turns, firing a bullet once per lap. Champion hits enter through dealDamage(champ,
 * ...), which adds critical, splash, instant-death or boss bonuses and passes the total to deal
 * for defence, penetration, the one-damage floor and the kill reward. Kills call back into GameMNG
 * for gold and removal, and getPlayingData turns the state into a comma-separated line.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Globalization;

/// <summary>
/// 몬스터
/// </summary>
public class Monster : MonoBehaviour{

	public WaveData.Type mType;

	public int nDirection = 0;
	private float fMove = 0.02f;
	/// <summary>
	/// Banked step time: frame time scaled by play speed and fSpeed, so fSpeed 2 takes twice as
	/// many steps per second.
	/// </summary>
	private float fUpdate = 0.0f;
	private GameMNG game;

	private float fMovingDistance = 0.02f;

	public double fHPMax;
	public double fHP;
	public float fDefence;
	public double nAttack;
	public float fSpeed;
	public int nGold;
	public int nType;

	private float fSlowTime;
	private float fSlowRate;

	private float fDotTime;
	private float fDotRate;
	private float fChampDamage;

	public bool bReflect;

	public bool bBoss;

	public SpriteRenderer spriteHp;

	public GameObject goEffectSlow;
	public GameObject goEffectDot;

	public List<GameObject> listEffectDamage;

	/// <summary>
	/// Restores full HP and puts the monster at the route start (-2.4, 3.28); nDirection keeps
	/// whatever value it already has.
	/// </summary>
	public void init(GameMNG game, double nHP, int nDefence, double nAttack, float fSpeed, int nGold, bool bBoss, int nType)
	{
		this.game = game;
		this.fHPMax = nHP;
		this.fHP = nHP;
		this.fDefence = nDefence;
		this.nAttack = nAttack;
		this.fSpeed = fSpeed;
		this.nGold = nGold;
		this.bBoss = bBoss;
		this.nType = nType;

		gameObject.transform.position = new Vector3(-2.4f, 3.28f, 0f);
	}

	void Update()
	{
		fUpdate += Time.deltaTime * GameMNG.fPlaySpeed * fSpeed;
		fSlowTime -= Time.deltaTime * GameMNG.fPlaySpeed;
		fDotTime -= Time.deltaTime * GameMNG.fPlaySpeed;

		// Bar width is the HP ratio times the full width (1.12 for bosses, 1.95 otherwise), and
		// the next step moves it left by (1 - ratio) times 0.28 or 0.5; at half HP a normal bar is
		// 0.975 wide at x -0.25.
		if (bBoss)
			spriteHp.gameObject.transform.localScale = new Vector3((float)(fHP / fHPMax * 1.12f), 0.18f, 1f);
		else
			spriteHp.gameObject.transform.localScale = new Vector3((float)(fHP / fHPMax * 1.95f), 0.3f, 1f);

		if (bBoss)
			spriteHp.gameObject.transform.localPosition = new Vector3((float)((-1.0f + fHP / fHPMax) * 0.28f), 0.507f, 0f);
		else
			spriteHp.gameObject.transform.localPosition = new Vector3((float)((-1.0f + fHP / fHPMax) * 0.5f), 0.75f, 0f);

		if (fSlowTime > 0.0f)
		{
			goEffectSlow.SetActive(true);
		}
		else
		{
			goEffectSlow.SetActive(false);
		}

		if (fDotTime > 0.0f)
		{
			goEffectDot.SetActive(true);
		}
		else
		{
			goEffectDot.SetActive(false);
		}

		// Several steps can run in one frame; each either subtracts fMove or empties the bank
		// after a killing tick, so the loop ends.
		while(fUpdate > fMove)
		{
			move();
		}
	}

	private void move()
	{
		// Each slow upgrade level trims the step by 1%: level 10 gives 0.02 * 0.9 = 0.018, and an
		// active 30% slow then makes it 0.0126.
		float fDistance = this.fMovingDistance * (1.0f - GameMNG.getInstance().upgradeMNG.nLevelSlow * 0.01f);

		if (fSlowTime > 0.0f)
		{
			fDistance *= 1.0f - fSlowRate;
		}

		// Damage over time is dealt per step: fChampDamage * fDotRate / 100 times scaled frame
		// time, so attack 100 at rate 20 deals 20 * deltaTime for each step taken that frame.
		if (fDotTime > 0.0f && fDotRate > 0.0f)
		{
			// A killing tick empties the bank and stops here, so the dead monster neither moves
			// nor fires.
			if (this.dealDamage(fChampDamage * fDotRate / 100.0f * Time.deltaTime * GameMNG.fPlaySpeed, 100.0f, 0.0f))
			{
				fUpdate = 0.0f;
				return;
			}
		}

		fUpdate -= fMove;

		// Route: Up moves by negative y until y 0.68, Right to x 1.93, Down to y 3.03, Left to x
		// -1.7 where a bullet fires, then Next to x -2.4 before starting over.
		if (nDirection == (int)WaveData.Direction.Up)
		{
			gameObject.transform.Translate(0, - fDistance, 0);

			if (gameObject.transform.position.y <= 0.68f)
			{
				nDirection = (int)WaveData.Direction.Right;
			}
		}
		else if (nDirection == (int)WaveData.Direction.Right)
		{
			gameObject.transform.Translate(fDistance, 0, 0);

			if (gameObject.transform.position.x >= 1.93f)
			{
				nDirection = (int)WaveData.Direction.Down;
			}
		}
		else if (nDirection == (int)WaveData.Direction.Down)
		{
			gameObject.transform.Translate(0, fDistance, 0);

			if (gameObject.transform.position.y >= 3.03f)
			{
				nDirection = (int)WaveData.Direction.Left;
			}
		}
		else if (nDirection == (int)WaveData.Direction.Left)
		{
			gameObject.transform.Translate(-fDistance, 0, 0);

			if (gameObject.transform.position.x <= -1.7f)
			{
				fire();

				nDirection = (int)WaveData.Direction.Next;
			}
		}
		else if (nDirection == (int)WaveData.Direction.Next)
		{
			gameObject.transform.Translate(-fDistance, 0, 0);

			if (gameObject.transform.position.x <= -2.4f)
			{
				nDirection = (int)WaveData.Direction.Up;
			}
		}
	}

	public Vector3 getPosition()
	{
		return transform.position;
	}

	/// <summary>
	/// Damage path used here by damage-over-time ticks: only this monster's defence applies, as the
	/// factor 1 - fDefence / 100, and the kill reward is paid here. Returns true when the hit
	/// kills.
	/// </summary>
	public bool dealDamage(double nAttack, float fPenetrate, float fVampiric)
	{
		float fDefence = 1.0f - this.fDefence / 100.0f;

		// Negative defence would push the factor above one, so it is capped there; defence 20
		// turns an attack of 50 into 40.
		if (fDefence > 1.0f)
			fDefence = 1.0f;

		double nDamage = nAttack * fDefence;

		fHP -= nDamage;

		if (fHP <= 0)
		{
			game.addGold(nGold);

			if (!bBoss)
			{
				// Random.Range(0, 100) yields 0 to 99, so nLevelGold reads as a percent chance of
				// paying the gold twice; bosses never get it.
				int nRandom = UnityEngine.Random.Range(0, 100);

				if (nRandom < GameMNG.getInstance().upgradeMNG.nLevelGold)
				{
					game.addGold(nGold);

					Debug.Log("addGold");
				}
			}

			game.deleteMonster(this);

			//event
			ProgramDataMNG.getInstance().listQuestCount[(int)QuestMNG.EventType.KillMonster]++;

			return true;
		}

		return false;
	}

	/// <summary>
	/// The bullet type picks the branch: Normal computes and deals damage, Slow and Dot only start
	/// a timed effect that replaces a running one, and AdditionalDamage deals
	/// fAdditionalFiveSeconds percent of attack through deal.
	/// </summary>
	public void dealDamage(Champion champ, Bullet.Type type, bool bCritical, bool bSplash)
	{
		// 일반 공격
		if (type == Bullet.Type.Normal)
		{
			// 범위 데미지 계산 경우 디폴트 데미지
			if (champ == null)
			{
				// A null champion marks an area hit, using the current champion's attack with no
				// bonuses and no penetration.
				float fAttack = GameMNG.getInstance().mChampion.nAttack;

				deal(fAttack, null);

				return;
			}

			// 기본 스플래쉬 효과
			if (champ.fSplash > 0.0f && !bSplash)
			{
				// Only the primary hit spawns the splash effect, sized 0.8 plus 0.05 per splash
				// upgrade level; hits with bSplash set spawn none.
				GameObject goSplash = (GameObject)GameObject.Instantiate(ResourceMNG.getInstance().prefabEffectSplash);
				goSplash.transform.localPosition = gameObject.transform.position;
				goSplash.transform.localScale = new Vector3(0.8f + 0.05f * GameMNG.getInstance().upgradeMNG.nLevelSplash, 0.8f + 0.05f * GameMNG.getInstance().upgradeMNG.nLevelSplash, 1f);
			}

			// 기본 데미지 셋팅
			double nAttack = champ.nAttack;

			// 치명타 데미지 셋팅
			if (bCritical)
			{
				// fCriticalDamage is a percent, so 200 doubles the hit; a crit also refunds
				// fCriticalMpRegen mana and shows its own effect instead of the basic one.
				nAttack *= champ.fCriticalDamage / 100.0f;

				if (ProgramDataMNG.getInstance().soundOnOff)
				{
					SoundMNG.getInstance().criticalSfxAudio.PlayOneShot(SoundMNG.getInstance().criticalSound);
				}

				GameObject goCritical = (GameObject)GameObject.Instantiate(ResourceMNG.getInstance().prefabEffectCritical);
				goCritical.transform.parent = gameObject.transform;
				goCritical.transform.localPosition = new Vector3(0f, 0f, 0f);
				listEffectDamage.Add(goCritical);

				champ.fMP += champ.fCriticalMpRegen;
			}
			else
			{
				makeBasicEffect();
			}

			// 범위 데미지 셋팅
			if (bSplash)
			{
				nAttack *= champ.fSplash / 100.0f;
			}
			else
			{
				if (!bBoss)
				{
					// 즉사기 능력 적용
					int nRandom = UnityEngine.Random.Range(0, 100);

					// Instant death needs the fDeath percent roll and the static
					// Champion.fDeathUpdate below zero; success restarts that shared value at 3
					// for every monster.
					if (nRandom < champ.fDeath)
					{
						if (Champion.fDeathUpdate < 0.0f)
						{
							GameObject goDeath = (GameObject)GameObject.Instantiate(ResourceMNG.getInstance().prefabInstantDeath);
							goDeath.transform.position = gameObject.transform.position;

							// With damage at 100 times current HP, the hit kills as long as the
							// defence factor in deal stays at 1% or more.
							nAttack = fHP * 100; //몬스터의 HP를 가져와서 100배로 만들어서 데미지 적용

							Champion.fDeathUpdate = 3.0f;
						}
					}
				}
				else
				{
					if (champ.fBossDamage > 0.0f)
					{
						// The boss bonus is a percent of base attack added after the crit
						// multiplier: attack 100, crit 200 and boss 50 give 200 + 50 = 250.
						nAttack += champ.nAttack * champ.fBossDamage / 100.0f;
					}
				}
			}

			deal(nAttack, champ);
		}
		// 슬로우 데미지
		else if (type == Bullet.Type.Slow)
		{
			setSlow(champ.fSlow);
		}
		// 추가 데미지
		else if (type == Bullet.Type.AdditionalDamage)
		{
			GameObject goEffect = (GameObject)GameObject.Instantiate(ResourceMNG.getInstance().prefabEffectDamage);
			goEffect.transform.parent = gameObject.transform;
			goEffect.transform.localPosition = new Vector3(0f, 0f, 0f);

			float nAttack = champ.nAttack * champ.fAdditionalFiveSeconds / 100.0f;

			deal(nAttack, champ);
		}
		// 도트 데미지
		else if (type == Bullet.Type.Dot)
		{
			setDot(champ.fDotDamage, champ.nAttack);
		}
	}
	
	// 이펙트를 먼저 만든 후 데미지 판별
	public void makeBasicEffect()
	{
		GameObject goEffect = (GameObject)GameObject.Instantiate(ResourceMNG.getInstance().prefabEffectDamage);
		goEffect.transform.parent = gameObject.transform;
		goEffect.transform.localPosition = new Vector3(0f, 0f, 0f);

		listEffectDamage.Add(goEffect);
	}

	private void deal(double fDamage, Champion champ)
	{
		// Penetration cancels part of the defence: defence 40 with penetration 50 gives 1 - 0.4 *
		// 0.5 = 0.8.
		fDamage *= 1.0f - fDefence / 100.0f * (1.0f - (champ != null ? champ.fPenetrate : 0f) / 100.0f);

		if (fDamage < 1.0f)
		{
			fDamage = 1;
		}

		fHP -= fDamage;

		if (champ != null)
		{
			champ.recovoerVampiric(fDamage);
		}

		if (fHP <= 0)
		{
			// If this monster is no longer in GameMNG's list, it returns before paying gold,
			// removing it or counting the kill, and no damage number is shown.
			if (!GameMNG.getInstance().listMonster.Contains(this))
			{
				return;
			}

			game.addGold(nGold);

			if (!bBoss)
			{
				int nRandom = UnityEngine.Random.Range(0, 100);

				if (nRandom < GameMNG.getInstance().upgradeMNG.nLevelGold)
				{
					game.addGold(nGold);

					GameObject go = (GameObject)GameObject.Instantiate( ResourceMNG.getInstance().prefabGoldDouble);
					go.transform.position = gameObject.transform.position;
				}
			}

			game.deleteMonster(this);

			//event
			ProgramDataMNG.getInstance().listQuestCount[(int)QuestMNG.EventType.KillMonster]++;
		}

		game.showNumberDamage(fDamage, gameObject);
	}

	public void setSlow(float fSlow, float time = 3.0f)
	{
		fSlowTime = time; //챔피언 스킬 업그레이드시 추가로 넘어오는 인자를 처리
		fSlowRate = fSlow / 100.0f;
	}

	public void setDot(float fDotRate, float fChampDamage)
	{
		fDotTime = 5;
		this.fDotRate = fDotRate;
		this.fChampDamage = fChampDamage;
	}

	public bool isBoss()
	{
		return bBoss;
	}

	private void fire()
	{
		GameObject go = (GameObject)GameObject.Instantiate(ResourceMNG.getInstance().prefabMonsterBullet);

		go.transform.position = gameObject.transform.position;

		go.GetComponent<BulletMonster>().monster = this;
	}

	/// <summary>
	/// Writes eleven comma-separated fields: max HP, HP, defence, attack, speed, gold, type, boss
	/// flag, x, y and direction; floating values use the invariant culture so they read back the
	/// same in any locale.
	/// </summary>
	public string getPlayingData()
	{
		string strData = string.Empty;
		strData += fHPMax.ToString(CultureInfo.InvariantCulture);
		strData += ",";
		strData += fHP.ToString(CultureInfo.InvariantCulture);
		strData += ",";
		strData += fDefence.ToString(CultureInfo.InvariantCulture);
		strData += ",";
		strData += nAttack.ToString(CultureInfo.InvariantCulture);
		strData += ",";
		strData += this.fSpeed.ToString(CultureInfo.InvariantCulture);
		strData += ",";
		strData += nGold;
		strData += ",";
		strData += nType;
		strData += ",";
		strData += bBoss;
		strData += ",";
		strData += gameObject.transform.position.x.ToString(CultureInfo.InvariantCulture);
		strData += ",";
		strData += gameObject.transform.position.y.ToString(CultureInfo.InvariantCulture);
		strData += ",";
		strData += nDirection;

		return strData;
	}
}
