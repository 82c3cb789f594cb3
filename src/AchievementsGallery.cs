/*
 * Draws a 3-by-4 grid of achievement icons inside a GUI box on the right half of the screen. Start
 * reads each slot's unlocked flag once, from the PlayerPrefs keys Ach1 to Ach12. OnGUI then
 * redraws the grid every frame. A slot shows its own texture when its flag is non-zero and the
 * shared closed texture otherwise. Flags written after Start are not shown until the component
 * starts again.
 */
using UnityEngine;
using UnityEngine.UI;

public class AchievementsGallery : MonoBehaviour 
{

    /// <summary>
    /// Icons by slot. Must hold at least 12 entries in the Inspector, because OnGUI indexes 0 to 11
    /// without checks.
    /// </summary>
    public Texture2D[] Achievements;
    /// <summary>
    /// One flag per slot, filled from PlayerPrefs in Start. The array must already have 12
    /// elements, or the assignments throw.
    /// </summary>
    public int[] AchiviementsStatus;
    public Texture2D ClosedAchiviements;
    /// <summary>
    /// Screen position of the top-left icon, computed in Start. Every other slot is offset from it
    /// by a multiple of 80 px.
    /// </summary>
    public int OffcetX;
    public int OffcetY;
    public GUIStyle cButton;

    void Start () 
    {
        // Puts the grid 20 px right of the box's left edge (width/2 + 130) and 30 px below its top
        // (height/2 - 180). On a 1920x1080 screen this gives 1110, 390, against a box at 1090,
        // 360.
        OffcetX = Screen.width / 2 + 150;
        OffcetY = Screen.height / 2 + 120 - 300 + 30;

        // A missing key reads as 0, so every slot stays closed until AchievementsManager writes a
        // 1.
        AchiviementsStatus [0] = PlayerPrefs.GetInt("Ach1", 0);
        AchiviementsStatus [1] = PlayerPrefs.GetInt("Ach2", 0);
        AchiviementsStatus [2] = PlayerPrefs.GetInt("Ach3", 0);
        AchiviementsStatus [3] = PlayerPrefs.GetInt("Ach4", 0);
        AchiviementsStatus [4] = PlayerPrefs.GetInt("Ach5", 0);
        AchiviementsStatus [5] = PlayerPrefs.GetInt("Ach6", 0);
        AchiviementsStatus [6] = PlayerPrefs.GetInt("Ach7", 0);
        AchiviementsStatus [7] = PlayerPrefs.GetInt("Ach8", 0);
        AchiviementsStatus [8] = PlayerPrefs.GetInt("Ach9", 0);
        AchiviementsStatus [9] = PlayerPrefs.GetInt("Ach10", 0);
        AchiviementsStatus [10] = PlayerPrefs.GetInt("Ach11", 0);
        AchiviementsStatus [11] = PlayerPrefs.GetInt("Ach12", 0);
    }

    void Update () 
    {

    }

    void OnGUI()
    {
        // The 280x350 box fits the grid: three 64 px columns 80 px apart span 224 px, and four
        // rows span 304 px.
        GUI.Box(new Rect (Screen.width / 2 + 130, Screen.height / 2 + 120 - 300, 280, 350), "Achievements: ");

        // Slots run row by row: indices 0-2 form the top row at OffcetY, 3-5 the row at +80, and
        // so on to 9-11 at +240. The three columns sit at +0, +80 and +160.
        if (AchiviementsStatus[0] != 0)
        {
            GUI.DrawTexture(new Rect(OffcetX, OffcetY, 64, 64), Achievements[0]);
        } else {
            GUI.DrawTexture(new Rect(OffcetX, OffcetY, 64, 64), ClosedAchiviements);
        }

        if (AchiviementsStatus[1] != 0)
        {
            GUI.DrawTexture(new Rect(OffcetX + 80, OffcetY, 64, 64), Achievements[1]);
        } else {
            GUI.DrawTexture(new Rect(OffcetX + 80, OffcetY, 64, 64), ClosedAchiviements);
        }

        if (AchiviementsStatus[2] != 0)
        {
            GUI.DrawTexture(new Rect(OffcetX + 160, OffcetY, 64, 64), Achievements[2]);
        } else {
            GUI.DrawTexture(new Rect(OffcetX + 160, OffcetY, 64, 64), ClosedAchiviements);
        }

        if (AchiviementsStatus[3] != 0)
        {
            GUI.DrawTexture(new Rect(OffcetX, OffcetY + 80, 64, 64), Achievements[3]);
        } else {
            GUI.DrawTexture(new Rect(OffcetX, OffcetY + 80, 64, 64), ClosedAchiviements);
        }

        if (AchiviementsStatus[4] != 0)
        {
            GUI.DrawTexture(new Rect(OffcetX + 80, OffcetY + 80, 64, 64), Achievements[4]);
        } else {
            GUI.DrawTexture(new Rect(OffcetX + 80, OffcetY + 80, 64, 64), ClosedAchiviements);
        }

        if (AchiviementsStatus[5] != 0)
        {
            GUI.DrawTexture(new Rect(OffcetX + 160, OffcetY + 80, 64, 64), Achievements[5]);
        } else {
            GUI.DrawTexture(new Rect(OffcetX + 160, OffcetY + 80, 64, 64), ClosedAchiviements);
        }

        if (AchiviementsStatus[6] != 0)
        {
            GUI.DrawTexture(new Rect(OffcetX, OffcetY + 160, 64, 64), Achievements[6]);
        } else {
            GUI.DrawTexture(new Rect(OffcetX, OffcetY + 160, 64, 64), ClosedAchiviements);
        }

        if (AchiviementsStatus[7] != 0)
        {
            GUI.DrawTexture(new Rect(OffcetX + 80, OffcetY + 160, 64, 64), Achievements[7]);
        } else {
            GUI.DrawTexture(new Rect(OffcetX + 80, OffcetY + 160, 64, 64), ClosedAchiviements);
        }

        if (AchiviementsStatus[8] != 0)
        {
            GUI.DrawTexture(new Rect(OffcetX + 160, OffcetY + 160, 64, 64), Achievements[8]);
        } else {
            GUI.DrawTexture(new Rect(OffcetX + 160, OffcetY + 160, 64, 64), ClosedAchiviements);
        }
            
        if (AchiviementsStatus[9] != 0)
        {
            GUI.DrawTexture(new Rect(OffcetX, OffcetY + 240, 64, 64), Achievements[9]);
        } else {
            GUI.DrawTexture(new Rect(OffcetX, OffcetY + 240, 64, 64), ClosedAchiviements);
        }

        if (AchiviementsStatus[10] != 0)
        {
            GUI.DrawTexture(new Rect(OffcetX + 80, OffcetY + 240, 64, 64), Achievements[10]);
        } else {
            GUI.DrawTexture(new Rect(OffcetX + 80, OffcetY + 240, 64, 64), ClosedAchiviements);
        }

        if (AchiviementsStatus[11] != 0)
        {
            GUI.DrawTexture(new Rect(OffcetX + 160, OffcetY + 240, 64, 64), Achievements[11]);
        } else {
            GUI.DrawTexture(new Rect(OffcetX + 160, OffcetY + 240, 64, 64), ClosedAchiviements);
        }
    }
}
