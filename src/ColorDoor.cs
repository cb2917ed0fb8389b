/*
 * Loops this object's colour through half-intensity red, green and yellow, 0.3 seconds each,
 * forever.
 */
using UnityEngine;
using DG.Tweening;
public class ColorDoor : MonoBehaviour
{
	private Material mat;

	void Start ()
	{
		// Reading material gives this renderer its own copy, so objects sharing the asset are not
		// tinted.
		mat = GetComponent<Renderer> ().material;
		Sequence seq=DOTween.Sequence ();
		seq.Append(mat.DOColor (Color.red * 0.5f, 0.3f));
		seq.Append (mat.DOColor (Color.green * 0.5f, 0.3f));
		seq.Append (mat.DOColor (Color.yellow * 0.5f, 0.3f));
		seq.SetLoops (-1, LoopType.Restart).SetEase (Ease.Linear);
	}


}
