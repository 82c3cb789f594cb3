/*
 * Pocket trigger. A cue ball that enters is stopped, and CamPos is switched to place mode. An
 * object ball that enters scores a point for the shooter, is destroyed, and raises the saved
 * pocketed-ball counter. DontRequireReceiver stops a missing handler on CamPos from logging an
 * error.
 */
using UnityEngine;

public class GetBallsShit : MonoBehaviour
{
    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "MainBall")
        {
            other.GetComponent<Rigidbody>().velocity = Vector3.zero;
            GameObject.Find("CamPos").SendMessage("PlaceMode", true, SendMessageOptions.DontRequireReceiver);
        }
        else if (other.tag == "Ball")
        {
            GameObject.Find("CamPos").SendMessage("AddGoal", SendMessageOptions.DontRequireReceiver);
            Destroy(other.gameObject);
            GameObject.FindGameObjectWithTag("MainCamera").GetComponent<AchievementsManager>().BallsInPocket++;
            PlayerPrefs.SetInt("BallsInPocket", GameObject.FindGameObjectWithTag("MainCamera").GetComponent<AchievementsManager>().BallsInPocket);
        }
    }
}
