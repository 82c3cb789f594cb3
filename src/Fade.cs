/*
 * Fades the attached Image to zero alpha over six seconds, and places it at a random position
 * between 0 and 255 px on each axis.
 */
using UnityEngine;
using UnityEngine.UI;

public class Fade : MonoBehaviour {

	public float alpha = 1.0f;
	
	void Start ()
	{
		GetComponent<Image>().CrossFadeAlpha(0.0f, 6.0f, false);
		GetComponent<Image>().rectTransform.position = new Vector3(Random.Range(0,256),Random.Range(0,256),0);
	}
	
	void Update () 
	{
	
	}
}
