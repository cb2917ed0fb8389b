/*
 * Fades this sprite's alpha toward 1 while there is vertical input and the horizontal axis points
 * to this light's side: positive when isRight is set, negative otherwise. Every other frame it
 * fades toward 0.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;
public class BackLight : MonoBehaviour {


	private SpriteRenderer sprender;
	public bool isRight;
	void Start () {
		sprender = GetComponent<SpriteRenderer> ();
	}

	void Update () {
		if (CrossPlatformInputManager.GetAxis ("Vertical") != 0) {

			if (isRight) {
				if (CrossPlatformInputManager.GetAxis ("Horizontal") > 0) {
					sprender.color = new Color (sprender.color.r, sprender.color.g, sprender.color.b, Mathf.Lerp (sprender.color.a, 1, 5 * Time.deltaTime));
					return;
				}
			}else if (CrossPlatformInputManager.GetAxis ("Horizontal") < 0) {
				sprender.color = new Color (sprender.color.r, sprender.color.g, sprender.color.b, Mathf.Lerp (sprender.color.a, 1, 5 * Time.deltaTime));
				return;
			}

		}
		// This is reached with no vertical input or when turning the other way. At 60 fps each
		// frame closes about 8% of the gap (5 × 1/60).
		sprender.color = new Color (sprender.color.r, sprender.color.g, sprender.color.b, Mathf.Lerp (sprender.color.a, 0, 5 * Time.deltaTime));
	}
}
