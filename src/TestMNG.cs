/*
 * Records balance-test snapshots in PlayerPrefs and lists them on a label. Awake loads each
 * earlier session from keys "balanceTest" plus an index, with "balanceTest" alone holding the
 * count, then appends the current session mData last. save adds one snapshot to mData and rewrites
 * only that last key. TestSaveData joins snapshots with '!', and LevelSaveData joins its four
 * fields with ','.
 */
using System;
using System.Globalization;
using UnityEngine;
using System.Collections.Generic;

public class TestMNG : MonoBehaviour
{
	private static TestMNG instance = null;

	public UILabel labelTest;

	public List<TestSaveData> listData = new List<TestSaveData>();

	public TestSaveData mData = new TestSaveData();

	public static TestMNG Instance()
	{
		if ( instance == null ) {
			instance = FindObjectOfType(typeof(TestMNG)) as TestMNG;
		}
		
		return instance;
	}

	void Awake()
	{
		int nCount = PlayerPrefs.GetInt("balanceTest");

		for (int i = 0; i < nCount; i++)
		{
			string strData = PlayerPrefs.GetString("balanceTest" + i);

			parseData(strData);
		}

		listData.Add(mData);

		refresh();
	}

	public void save()
	{
		Debug.Log("save");

		LevelSaveData saveData = new LevelSaveData();

		// Level is the wave counter minus one, and nFinal sums the counts of all final slots.
		saveData.nLevel = GameMNG.getInstance().nWave - 1;
		saveData.fAttack = GameMNG.getInstance().mChampion.nAttack;
		saveData.fAttackSpeed = GameMNG.getInstance().mChampion.fAttackSpeed;

		int nFinal = 0;

		for (int i = 0; i < GameMNG.getInstance().finalMNG.listFinalSlot.Count; i++)
		{
			nFinal += GameMNG.getInstance().finalMNG.listFinalSlot[i].nCount;
		}

		saveData.nFinal = nFinal;

		mData.listData.Add(saveData);

		// The current session is always the last list entry, so with two stored sessions it is
		// written to "balanceTest2" and the count becomes 3.
		PlayerPrefs.SetString("balanceTest" + (listData.Count - 1), mData.ToString());

		PlayerPrefs.SetInt("balanceTest", listData.Count);

		refresh();
	}

	private void parseData(string strData)
	{
		TestSaveData testData = new TestSaveData();

		string[] strArray = strData.Split('!');
			
		for(int i=0; i<strArray.Length; i++)
		{
			LevelSaveData saveData = new LevelSaveData();

			string[] arrField = strArray[i].Split(',');

			// Fields are read in the order LevelSaveData.ToString writes them: level, attack,
			// attack speed, final count, with the floats in invariant culture.
			saveData.nLevel = int.Parse(arrField[0]);
			saveData.fAttack = float.Parse(arrField[1], CultureInfo.InvariantCulture);
			saveData.fAttackSpeed = float.Parse(arrField[2], CultureInfo.InvariantCulture);
			saveData.nFinal = int.Parse(arrField[3]);

			testData.listData.Add(saveData);
		}

		listData.Add(testData);
	}

	private void refresh()
	{
		string strData = string.Empty;

		for (int i = 0; i < listData.Count; i++)
		{
			strData += listData[i].strUI();
			strData += "\n";
		}

		labelTest.text = strData;

		labelTest.MakePixelPerfect();
	}
}

public class TestSaveData
{
	public List<LevelSaveData> listData = new List<LevelSaveData>();

	public override string ToString()
	{
		string str = string.Empty;

		for (int i = 0; i < listData.Count; i++)
		{
			str += listData[i].ToString();

			if (i < listData.Count - 1)
				str += "!";
		}

		return str;
	}

	/// <summary>
	/// Each session's lines are followed by an extra newline from refresh, leaving a blank line
	/// between sessions.
	/// </summary>
	public string strUI()
	{
		string str = string.Empty;
		
		for(int i=0; i<listData.Count; i++)
		{
			str += listData[i].strUI();
			str += "\n";
		}

		return str;
	}
}

public class LevelSaveData
{
	public int nLevel;
	public float fAttack;
	public float fAttackSpeed;
	public int nFinal;

	/// <summary>
	/// Invariant culture keeps the decimal point a dot, so parseData reads the values back in any
	/// locale.
	/// </summary>
	public string ToString()
	{
		string str = string.Empty;
		str += nLevel + ",";
		str += fAttack.ToString(CultureInfo.InvariantCulture) + ",";
		str += fAttackSpeed.ToString(CultureInfo.InvariantCulture) + ",";
		str += nFinal;

		return str;
	}

	public string strUI()
	{
		string str = string.Empty;
		str += "Lv : " + nLevel + " Attack : " + fAttack + " AttackSpeed : " + fAttackSpeed + " 최종 : " + nFinal;

		return str;
	}
}
