using UnityEngine;

public class SetParent : MonoBehaviour {
	// Use this for initialization
	void Start () {
		Init();
	}
	void Init(){
		// Moves this object up out of its prefab root.
		transform.parent = transform.root.parent;
	}
}
