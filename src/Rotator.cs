/*
 * Caps the frame rate at 70 and turns the object 0.05 degrees about Y each frame.
 */
using UnityEngine;

public class Rotator : MonoBehaviour 
{
	void Start()
	{
		Application.targetFrameRate = 70;
	}
	void Update()
	{
		transform.Rotate(0, 0.05f, 0);
	}
}
