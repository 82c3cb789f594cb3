using UnityEngine;

public class OtherBall : MonoBehaviour 
{
	public AudioClip Impact;

	void Update() 
	{
	
	}
	
	void OnCollisionEnter(Collision other)
	{
		// Volume is the larger of the x and z speeds times 0.01, so a speed of 50 plays at 0.5.
		// Only ball-on-ball hits make a sound.
		float hitPower = Mathf.Max(Mathf.Abs(GetComponent<Rigidbody>().velocity.x), Mathf.Abs(GetComponent<Rigidbody>().velocity.z));
		
		if (other.gameObject.tag == "Ball" || other.gameObject.tag == "MainBall")
			this.GetComponent<AudioSource>().PlayOneShot(Impact, hitPower * 0.01f);
	}
}
