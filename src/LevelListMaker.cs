/*
 * MakeList hides the template and clones it count times under the template's parent. Clones are
 * named with a 1-based index, so count 3 gives SceneButton1 to SceneButton3, and count 0 gives an
 * empty list.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 列表生成：用模板按顺序生成count个按钮
/// </summary>
public class LevelListMaker : MonoBehaviour {

	public GameObject template;

	public List<GameObject> MakeList(int count){
		List<GameObject> list = new List<GameObject> ();
		template.SetActive (false);
		for (int i = 0; i < count; i++) {
			GameObject item = (GameObject)Instantiate (template);
			item.transform.parent = template.transform.parent;
			item.name = template.name + (i + 1);
			item.SetActive (true);
			list.Add (item);
		}
		return list;
	}
}
