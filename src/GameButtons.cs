/*
 * Positions an end-of-game button and its label according to Type, with each Type step 50 px
 * lower. A click loads scene 0 for Type 0 or reloads the current scene for Type 1.
 */
using UnityEngine;

public class GameButtons : MonoBehaviour 
{
    public int Type;

    void Start () 
    {
        Cursor.visible = true;
        Screen.lockCursor = false;
        GetComponent<GUITexture>().pixelInset = new Rect (Screen.width/2 - 230/2, Screen.height / 2 - 120 - 50 * Type, 230, 50);
        transform.FindChild("Text").GetComponent<GUIText>().pixelOffset = new Vector2(Screen.width / 2, GetComponent<GUITexture>().pixelInset.y + 25);
    }

    void OnMouseDown()
    {
        if (Type == 0)
        {
            Application.LoadLevel(0);
        }
        if (Type == 1)
        {
            Application.LoadLevel(Application.loadedLevel);
        }
    }
}
