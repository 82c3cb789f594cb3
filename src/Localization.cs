/*
 * Sets this object's text and texture once at start from the Language preference: 0 picks the
 * English fields, any other value the Russian ones. A missing component is skipped, and a null
 * texture leaves the current one.
 */
using UnityEngine;

public class Localization : MonoBehaviour 
{
	public string RussianText;
	public string EnglishText;
	
	public Texture RussianTexture;
	public Texture EnglishTexture;
	
	void Start() 
	{
		if (PlayerPrefs.GetInt("Language") == 0)
		{
			if (GetComponent<GUIText>() != null)
				GetComponent<GUIText>().text = EnglishText;
			if (GetComponent<GUITexture>() != null && EnglishTexture != null)
				GetComponent<GUITexture>().texture = EnglishTexture;
		}
		else
		{
			if (GetComponent<GUIText>() != null)
				GetComponent<GUIText>().text = RussianText;
			if (GetComponent<GUITexture>() != null && RussianTexture != null)
				GetComponent<GUITexture>().texture = RussianTexture;
		}
	}
}
