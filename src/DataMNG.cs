/*
 * A singleton that, in Awake, keeps itself across scene loads, parses textEnemy as comma-separated
 * rows into WaveData entries, and then sets bInit. Other code reaches it through getInstance,
 * which finds the scene object once and caches it, and reads waves by index through getWave.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Globalization;

public class DataMNG : MonoBehaviour {
	
	private static DataMNG		instance = null;
	public List<WaveData>		listWave = new List<WaveData>();
	public TextAsset			textEnemy;
	public List<Champion>		listChampion = new List<Champion>();
	public List<float> 			listPlusRate;
	public List<float> 			listMinusRate;
	public GameMNG				game;
	public bool					bInit;
	public AudioClip			mClipDisable;
	
	public static DataMNG getInstance()
	{
		if(instance == null)
		{
			// The scene is searched only until a DataMNG is found; later calls return the cached
			// one.
			instance = (DataMNG)FindObjectOfType(typeof(DataMNG));			
		}
		return instance;
	}

	void Awake()
	{
		DontDestroyOnLoad(getInstance());
		listWave = new List<WaveData>();
	
		// Empty lines are dropped and row 0 is skipped as a header, so the first data row becomes
		// wave 0.
		string[] arrRow = textEnemy.ToString().Split(new char[] { '\n' }, System.StringSplitOptions.RemoveEmptyEntries);
		for(int i = 1; i < arrRow.Length; i++)
		{			
			makeWave(arrRow[i]);
		}

		bInit = true;
	}


	void makeWave(string str)
	{

		
		string[] strData = str.Split(',');
		
		WaveData wave = new WaveData();						
		string strPrint = string.Empty;
		for(int i = 0; i < 9; i++)
		{					
			strPrint += strData[i];			
			strPrint += ",";
		}
		
		
		// Fields 1, 7 and 8 are parsed with the invariant culture so a dot decimal point works in
		// any locale; a row with fewer than nine fields throws in the loop above.
		wave.init(int.Parse(strData[0]),
		          double.Parse(strData[1], CultureInfo.InvariantCulture),
		          int.Parse(strData[2]),
		          int.Parse(strData[3]),
		          int.Parse(strData[4]),
		          int.Parse(strData[5]),
		          int.Parse(strData[6]),
		          float.Parse(strData[7], CultureInfo.InvariantCulture),
		          float.Parse(strData[8], CultureInfo.InvariantCulture));
		listWave.Add(wave);	
	}

	public WaveData getWave(int nWave)
	{
		// An index past the last wave returns null instead of throwing, so callers must check for
		// null.
		if(nWave < listWave.Count)
		{
			return listWave[nWave];
		}else
		{
			return null;
		}
	}
	
}
