using UnityEngine;

public class OtherBall : MonoBehaviour 
{
	public AudioClip Impact;

	void Update() 
	{
	
	}
	
	void OnCollisionEnter(Collision other)
	{
		// Volume is the larger of the x and z velocity times 0.01, so a speed of 50 plays at 0.5.
		// Only ball-on-ball hits make a sound.
		float hitPower = Mathf.Max(GetComponent<Rigidbody>().velocity.x, GetComponent<Rigidbody>().velocity.z);
		
		if (other.gameObject.tag == "Ball" || other.gameObject.tag == "MainBall")
			this.GetComponent<AudioSource>().PlayOneShot(Impact, hitPower * 0.01f);
	}
}
