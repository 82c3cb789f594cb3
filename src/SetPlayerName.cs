/*
 * Name entry field. At start it loads a saved name if the object is named Player 1 Name or Player
 * 2 Name, and places the text above centre. While its GUIText is enabled and Base is false, held
 * Backspace deletes one letter per 0.1 s. Typed characters are appended up to 10, and the
 * AudioSource plays on each change.
 */
using System.Linq;
using UnityEngine;

public class SetPlayerName : MonoBehaviour 
{
	public bool Base = false;
	
	private float _miniTimer = 0.1f;

	void Start() 
	{
		if (PlayerPrefs.GetString("Player1Name") != string.Empty && name == "Player 1 Name")
			GetComponent<GUIText>().text = PlayerPrefs.GetString("Player1Name");
		
		if (PlayerPrefs.GetString("Player2Name") != string.Empty && name == "Player 2 Name")
			GetComponent<GUIText>().text = PlayerPrefs.GetString("Player2Name");
			
		// Base fields sit 20 px higher than editable ones.
		if(!Base)
			GetComponent<GUIText>().pixelOffset = new Vector2(Screen.width / 2, Screen.height / 2 + 130);
		else
			GetComponent<GUIText>().pixelOffset = new Vector2(Screen.width / 2, Screen.height / 2 + 150);
	}

	void Update()
	{
		//Typing the player name
		if (!Base)
		{
			if (GetComponent<GUIText>().enabled)
			{
				if (_miniTimer > 0)
					_miniTimer -= Time.deltaTime;
					
				//Delete last letter
				if (Input.GetKey(KeyCode.Backspace) && _miniTimer <= 0 && GetComponent<GUIText>().text.Length > 0)
				{
					GetComponent<GUIText>().text = GetComponent<GUIText>().text.Substring(0, GetComponent<GUIText>().text.Length - 1);
					
					GetComponent<AudioSource>().Play();
					
					_miniTimer = 0.1f;
				}
				
				//Write letter: control characters such as Enter are left out, and the name stops at 10 letters
				string letters = string.Concat(Input.inputString.Where(letter => !char.IsControl(letter)));
				if (!Input.GetKey(KeyCode.Backspace) && letters != string.Empty && GetComponent<GUIText>().text.Length < 10)
				{
					// With 8 letters present and "abc" typed in one frame, only "ab" is added.
					GetComponent<GUIText>().text += letters.Substring(0, Mathf.Min(letters.Length, 10 - GetComponent<GUIText>().text.Length));
					
					GetComponent<AudioSource>().Play();
				}
			}
		}
	}
}
