/*
 * Swaps a GUITexture between its normal and hover images as the mouse enters and leaves, and plays
 * the attached AudioSource on entry.
 */
using UnityEngine;

[ExecuteInEditMode]
public class ButtonHover : MonoBehaviour 
{
    public Texture Normal;
    public Texture Hover;

	void Start () 
    {
        GetComponent<GUITexture>().texture = Normal;
	}

    void OnMouseEnter()
    {
        GetComponent<GUITexture>().texture = Hover;
        GetComponent<AudioSource>().Play();
    }
    
    void OnMouseExit()
    {
        GetComponent<GUITexture>().texture = Normal;
    }
}
