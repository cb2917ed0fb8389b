/*
 * Builds a chain of road tiles on a grid and saves it so the same level can be rebuilt. The
 * CreatMap context menu clears the old chain and calls CreatOne repeatedly to place random prefabs
 * within the difficulty counters. It then adds a start tile at the origin and an end tile past the
 * last exit, recording each tile's name, position and angle. At play time CreatLevel instantiates
 * prefabs from those saved lists. Grid cells become world positions by multiplying by 130 on X and
 * Z.
 */
using UnityEngine;
using System.Collections.Generic;
using FluffyUnderware.Curvy;
/// <summary>
/// 大世界地图刷新器
/// </summary>
public class RoadMapCreator : MonoBehaviour {

	public GameObject[] maps;
	public int easyCount;
	public int mediumCount;
	public int hardCount;
	int easyCountSave;
	int mediumCountSave;
	int hardCountSave;
	public GameObject startMap;
	public GameObject endMap;

	public int nowIndex = 0;
	public List<Vector2> mapIndex = new List<Vector2>();
	public List<Map> loadmap = new List<Map>();
	public Vector2 nowVec = Vector2.zero;
	public int roadNumber = 10;
	/// <summary>
	/// Index i of mapsName, mapsPosition and mapsAnlge describes one tile, which CreatLevel relies
	/// on.
	/// </summary>
	public List<string> mapsName;
	public List<Vector3> mapsPosition;
	public List<Vector3> mapsAnlge;
	public Vector3 startMapPosition;
	public Vector3 endMapPosition;
	public Vector3 startMapAngle;
	public Vector3 endMapAngle;
	public bool autoCreat = true;
	public float BestTime;
	void Start()
	{		
		if (autoCreat)
		{
			CreatLevel();
		}
	}
	public void CreatLevel()
	{
		// A saved name with no matching prefab places nothing; a name matching several prefabs
		// places each of them.
		for (int i = 0; i < mapsName.Count; i++)
		{
			for (int j = 0; j < maps.Length; j++)
			{
				if (mapsName[i] == maps[j].name)
				{
					Instantiate(maps[j], mapsPosition[i], Quaternion.Euler(mapsAnlge[i]));
				}
			}
		}
		Instantiate(startMap, startMapPosition, Quaternion.Euler(startMapAngle));
		Instantiate(endMap, endMapPosition, Quaternion.Euler(endMapAngle));
	}
	[ContextMenu("CreatMap")]
	void CreatWorld()
	{
		Clear();
		easyCountSave = easyCount;
		mediumCountSave = mediumCount;
		hardCountSave = hardCount;

        // Bounds the loop at 1000 CreatOne calls, since a rejected pick places no tile.
        int tries = 1000;
		while (easyCountSave >= 0 && mediumCountSave >= 0 && hardCountSave>=0)
		{
			
			CreatOne();
            tries--;
            if (tries <= 0)
            {
                break;
            }
		}

		// Inserted at index 0 so the last entry stays the final road tile, whose exit decides
		// where the end tile goes.
		Map tile = ((GameObject)Instantiate(startMap, Vector3.zero, Quaternion.identity)).GetComponent<Map>();
		loadmap.Insert(0,tile);
		tile.transform.parent = transform;
		this.startMapPosition = tile.transform.position;
		this.startMapAngle = tile.transform.eulerAngles;

		// Example: a last tile at cell (2,3) with exit (1,0) puts the end tile at cell (3,3),
		// world (390,0,390), turned 270 degrees; if both exit parts are nonzero, the later y
		// checks win.
		nowVec += loadmap[loadmap.Count - 1].outMapVec;
		tile = ((GameObject)Instantiate(endMap, new Vector3(nowVec.x * 130, 0, nowVec.y * 130), Quaternion.identity)).GetComponent<Map>();
		if (loadmap[loadmap.Count - 1].outMapVec.x == 1)
		{
			tile.transform.localEulerAngles = new Vector3(0, 270, 0);
		}
		if (loadmap[loadmap.Count - 1].outMapVec.x == -1)
		{
			tile.transform.localEulerAngles = new Vector3(0, 90, 0);
		}
		if (loadmap[loadmap.Count - 1].outMapVec.y == 1)
		{
			tile.transform.localEulerAngles = new Vector3(0, 180, 0);			
		}
		if (loadmap[loadmap.Count - 1].outMapVec.y == -1)
		{
			tile.transform.localEulerAngles = new Vector3(0, 0, 0);
		}
		loadmap.Add(tile);
		tile.transform.parent = transform;
		this.endMapPosition = tile.transform.position;
		this.endMapAngle = tile.transform.eulerAngles;
		// 13 per road tile, e.g. 10 tiles give 130.
		BestTime = this.mapsName.Count*13;
	}
	void Clear()
	{
		nowIndex = 0;
		nowVec = Vector2.zero;
		for(int i=0;i<loadmap.Count;i++)
		{
			if(loadmap[i]!=null)
				DestroyImmediate(loadmap[i].gameObject);
		}
		mapIndex.Clear();
		loadmap.Clear();
		this.mapsName.Clear();
		mapsPosition.Clear();
		mapsAnlge.Clear();
	}
	void CreatOne()
	{
		// A tile with several difficulty flags uses up one from each matching counter; a pick
		// with any matching counter empty is rejected before a counter is used.
		int index = Random.Range(0, maps.Length);
		if (maps[index].GetComponent<Map>().medium && mediumCountSave <= 0 || maps[index].GetComponent<Map>().hard && hardCountSave <= 0)
		{
			return;
		}
		if (maps[index].GetComponent<Map>().easy)
		{
			if (easyCountSave>0)
			{
				easyCountSave--;
			}
			else
			{
				return;
			}
		}
		if (maps[index].GetComponent<Map>().medium)
		{
			if (mediumCountSave > 0)
			{
				mediumCountSave--;
			}
			else
			{
				return;
			}
		}
		if (maps[index].GetComponent<Map>().hard)
		{
			if (hardCountSave > 0)
			{
				hardCountSave--;
			}
			else
			{
				return;
			}
		}
		Vector2 nowInVec;
		// The first tile enters along (0,1), landing in cell (0,1) at world (0,0,130); later tiles
		// enter along the previous tile's exit.
		if (nowIndex == 0)
		{
			nowInVec = new Vector2(0, 1);
		}
		else
		{
			nowInVec = loadmap[loadmap.Count - 1].outMapVec;
		}
		nowVec += nowInVec;		
		Map tile = ((GameObject)Instantiate(maps[index], new Vector3(nowVec.x * 130, 0, nowVec.y * 130), Quaternion.identity)).GetComponent<Map>();
		tile.gameObject.name = maps[index].name;
		tile.ChooseRotateRandom(nowInVec);		
		tile.transform.parent = transform;
		loadmap.Add(tile);
		mapIndex.Add(nowVec);
		this.mapsName.Add(tile.gameObject.name);
		// Position and angle are read after ChooseRotateRandom so the saved rotation matches the
		// placed tile.
		this.mapsPosition.Add(tile.transform.position);
		this.mapsAnlge.Add(tile.transform.eulerAngles);
		nowIndex++;
	}
}
