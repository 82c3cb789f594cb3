/*
 * Awards twelve one-time achievements from saved play counters. Start loads the four counters from
 * PlayerPrefs, and CameraController and GetBallsShit raise Turns and BallsInPocket during play.
 * Each frame, Update compares every counter with its thresholds. The first time a threshold is
 * reached, it sets the matching AchN key to 1 and activates that achievement's popup.
 */
using UnityEngine;

public class AchievementsManager : MonoBehaviour 
{
    public int Turns;
    public int Wins;
    public int Loses;
    public int BallsInPocket;

    /// <summary>
    /// Popups indexed 0 to 11 in the same order as Ach1 to Ach12, so at least 12 entries are
    /// needed.
    /// </summary>
    public GameObject[] AchievementsPopup;

    void Start () 
    {
        Turns = PlayerPrefs.GetInt("Turns", 0);
        Wins = PlayerPrefs.GetInt("Wins", 0);
        Loses = PlayerPrefs.GetInt("Loses", 0);
        BallsInPocket = PlayerPrefs.GetInt("BallsInPocket", 0);
    }

    void Update () 
    {
        // A key that is already 1 fails the check, so each popup fires at most once. Several can
        // fire in one frame: Turns loaded as 10 with no keys set triggers both Ach1 and Ach2.
        if (Turns >= 1 && PlayerPrefs.GetInt("Ach1") == 0)
        {
            PlayerPrefs.SetInt("Ach1", 1);
            AchievementsPopup[0].SetActive(true);
        }

        if (Turns >= 10 && PlayerPrefs.GetInt("Ach2") == 0)
        {
            PlayerPrefs.SetInt("Ach2", 1);
            AchievementsPopup[1].SetActive(true);
        }

        if (Turns >= 100 && PlayerPrefs.GetInt("Ach3") == 0)
        {
            PlayerPrefs.SetInt("Ach3", 1);
            AchievementsPopup[2].SetActive(true);
        }

        if (Wins >= 1 && PlayerPrefs.GetInt("Ach4") == 0)
        {
            PlayerPrefs.SetInt("Ach4", 1);
            AchievementsPopup[3].SetActive(true);
        }

        if (Wins >= 10 && PlayerPrefs.GetInt("Ach5") == 0)
        {
            PlayerPrefs.SetInt("Ach5", 1);
            AchievementsPopup[4].SetActive(true);
        }

        if (Wins >= 100 && PlayerPrefs.GetInt("Ach6") == 0)
        {
            PlayerPrefs.SetInt("Ach6", 1);
            AchievementsPopup[5].SetActive(true);
        }

        if (Loses >= 1 && PlayerPrefs.GetInt("Ach7") == 0)
        {
            PlayerPrefs.SetInt("Ach7", 1);
            AchievementsPopup[6].SetActive(true);
        }

        if (Loses >= 10 && PlayerPrefs.GetInt("Ach8") == 0)
        {
            PlayerPrefs.SetInt("Ach8", 1);
            AchievementsPopup[7].SetActive(true);
        }

        if (Loses >= 100 && PlayerPrefs.GetInt("Ach9") == 0)
        {
            PlayerPrefs.SetInt("Ach9", 1);
            AchievementsPopup[8].SetActive(true);
        }

        // Pocketed-ball thresholds are 1, 50 and 100, unlike the 1, 10 and 100 used for the other
        // three counters.
        if (BallsInPocket >= 1 && PlayerPrefs.GetInt("Ach10") == 0)
        {
            PlayerPrefs.SetInt("Ach10", 1);
            AchievementsPopup[9].SetActive(true);
        }

        if (BallsInPocket >= 50 && PlayerPrefs.GetInt("Ach11") == 0)
        {
            PlayerPrefs.SetInt("Ach11", 1);
            AchievementsPopup[10].SetActive(true);
        }

        if (BallsInPocket >= 100 && PlayerPrefs.GetInt("Ach12") == 0)
        {
            PlayerPrefs.SetInt("Ach12", 1);
            AchievementsPopup[11].SetActive(true);
        }
    }
}
