/*
 * Flickers a flame Image by showing four sprites in turn, 0.03 s apart, then hiding it. Each pass
 * starts the next, so one cycle spans five waits, about 0.15 s, and repeats while the object stays
 * active.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class FlameAnimation : MonoBehaviour {

	public Sprite flame1;
	public Sprite flame2;
	public Sprite flame3;
	public Sprite flame4;
	public Image Flame;

	private float time;

	void Start () {
		time = 0.03f;
		StartCoroutine (Flaming ());
	}

	IEnumerator Flaming()
	{
		yield return new WaitForSeconds (time);
		Flame.enabled = true;
		Flame.sprite = flame1;
		yield return new WaitForSeconds (time);
		Flame.sprite = flame2;
		yield return new WaitForSeconds (time);
		Flame.sprite = flame3;
		yield return new WaitForSeconds (time);
		Flame.sprite = flame4;
		yield return new WaitForSeconds (time);
		Flame.enabled = false;
		StartCoroutine (Flaming ());
	}



	void Update(){
			

	}
}
