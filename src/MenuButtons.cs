/*
 * Handles the main-menu buttons. Start places each button by Type, and OnMouseDown acts on it.
 * Type 0 and 1 set the WithPC preference and load scene 1, 2 opens the developers panel, 3 opens
 * settings and 4 quits. Type 6 goes back or saves names, and -1 opens a name editor. Panels are
 * switched by enabling or disabling the GUITexture and its child "Text" GUIText on objects found
 * by tag or name; nothing is created or destroyed.
 */
using UnityEngine;

/// <summary>
/// Start also runs in the editor, so the layout can be seen there.
/// </summary>
[ExecuteInEditMode]
public class MenuButtons : MonoBehaviour 
{
	/// <summary>
	/// Picks the action and the layout; -1 marks a name-edit button laid out by SubType.
	/// </summary>
	public int Type;
	/// <summary>
	/// For Type -1 it is the slot and which player's name; for Type 6, 0 returns to the menu and
	/// any other value saves names.
	/// </summary>
	public int SubType;

	void Start()
	{
		// The cursor is shown and unlocked whenever a button starts.
		Cursor.visible = true;
		Screen.lockCursor = false;
		// Type -1 buttons take their slot from SubType instead of Type.
		if (Type != -1)
		{
			// Any other Type below 10 stacks downward 60 px per index from height/2 + 120. With
			// height 600, Type 0 sits at y 420 and Type 4 at 180, with its text 25 px up at the
			// middle of the 50-px button.
			if (Type < 10)
			{
				//Positioning
				(GetComponent("GUITexture") as GUITexture).pixelInset = new Rect(Screen.width / 2 - 115, Screen.height / 2 + 120 - (60 * Type), 230, 50);
				(transform.FindChild("Text").GetComponent("GUIText") as GUIText).pixelOffset = new Vector2(Screen.width / 2, (GetComponent("GUITexture") as GUITexture).pixelInset.y + 25);
			}
			else if (Type == 10)
				(GetComponent("GUITexture") as GUITexture).pixelInset = new Rect(Screen.width / 2 - 320, Screen.height - 150, 640, 100);
			else if (Type == 11)
				(GetComponent("GUITexture") as GUITexture).pixelInset = new Rect(Screen.width / 2 - 200, Screen.height / 2 - 200, 400, 400);
		}
		else
		{
			//Positioning
			(GetComponent("GUITexture") as GUITexture).pixelInset = new Rect(Screen.width / 2 - 115, Screen.height / 2 + 120 - (60 * SubType), 230, 50);
			(transform.FindChild("Text").GetComponent("GUIText") as GUIText).pixelOffset = new Vector2(Screen.width / 2, (GetComponent("GUITexture") as GUITexture).pixelInset.y + 25);
		}
	}

	/// <summary>
	/// Each Type has its own if, and since Type is one value, only one block runs per click.
	/// </summary>
	void OnMouseDown()
	{
		//Selecting with the computer
		if (Type == 0)
		{
			// Stores the chosen mode in PlayerPrefs before loading scene index 1.
			PlayerPrefs.SetInt("WithPC", 1);
			Application.LoadLevel(1);
		}
		//Selecting with the other player
		if (Type == 1)
		{
			PlayerPrefs.SetInt("WithPC", 0);
			Application.LoadLevel(1);
		}
		//Show the game developers
		if (Type == 2)
		{
			// Every Menu-tagged object must have a GUITexture and a child named Text.
			foreach(GameObject obj in GameObject.FindGameObjectsWithTag("Menu"))
			{
				(obj.GetComponent("GUITexture") as GUITexture).enabled = false;
				(obj.transform.FindChild("Text").GetComponent("GUIText") as GUIText).enabled = false;
			}
			
			(GameObject.Find("Developers").GetComponent("GUITexture") as GUITexture).enabled = true;
			(GameObject.Find("Button Back").GetComponent("GUITexture") as GUITexture).enabled = true;
			(GameObject.Find("Button Back").transform.FindChild("Text").GetComponent("GUIText") as GUIText).enabled = true;
		}
		//Show the settings
		if (Type == 3)
		{
			foreach(GameObject obj in GameObject.FindGameObjectsWithTag("Menu"))
			{
				(obj.GetComponent("GUITexture") as GUITexture).enabled = false;
				(obj.transform.FindChild("Text").GetComponent("GUIText") as GUIText).enabled = false;
			}
			// Settings buttons are shown while the menu is hidden, with Back enabled to return.
			foreach(GameObject obj in GameObject.FindGameObjectsWithTag("Settings"))
			{
				(obj.GetComponent("GUITexture") as GUITexture).enabled = true;
				(obj.transform.FindChild("Text").GetComponent("GUIText") as GUIText).enabled = true;
			}
			
			(GameObject.Find("Button Back").GetComponent("GUITexture") as GUITexture).enabled = true;
			(GameObject.Find("Button Back").transform.FindChild("Text").GetComponent("GUIText") as GUIText).enabled = true;
		}
		//Exit
		if (Type == 4)
			Application.Quit();
		
		//Button Back
		if (Type == 6)
		{
			// SubType 0 hides both the developers panel and settings, so it works from either one.
			if (SubType == 0)
			{
				foreach(GameObject obj in GameObject.FindGameObjectsWithTag("Menu"))
				{
					(obj.GetComponent("GUITexture") as GUITexture).enabled = true;
					(obj.transform.FindChild("Text").GetComponent("GUIText") as GUIText).enabled = true;
				}
				foreach(GameObject obj in GameObject.FindGameObjectsWithTag("Settings"))
				{
					(obj.GetComponent("GUITexture") as GUITexture).enabled = false;
					(obj.transform.FindChild("Text").GetComponent("GUIText") as GUIText).enabled = false;
				}
				
				(GameObject.Find("Developers").GetComponent("GUITexture") as GUITexture).enabled = false;
				(GameObject.Find("Button Back").GetComponent("GUITexture") as GUITexture).enabled = false;
				(GameObject.Find("Button Back").transform.FindChild("Text").GetComponent("GUIText") as GUIText).enabled = false;
			}
			else
			{
				// Saves the names and leaves the editor, returning to the settings list.
				foreach(GameObject obj in GameObject.FindGameObjectsWithTag("Settings"))
				{
					(obj.GetComponent("GUITexture") as GUITexture).enabled = true;
					(obj.transform.FindChild("Text").GetComponent("GUIText") as GUIText).enabled = true;
				}
				
				// Both keys are written from the two name texts even if only one was edited;
				// SetPlayerName reads them back at start.
				PlayerPrefs.SetString("Player1Name",(GameObject.Find("Player 1 Name").GetComponent("GUIText") as GUIText).text);
				PlayerPrefs.SetString("Player2Name",(GameObject.Find("Player 2 Name").GetComponent("GUIText") as GUIText).text);
				
				(GameObject.Find("Player1NameString").GetComponent("GUIText") as GUIText).enabled = false;
				(GameObject.Find("Player2NameString").GetComponent("GUIText") as GUIText).enabled = false;
				
				(GameObject.Find("Player 1 Name").GetComponent("GUIText") as GUIText).enabled = false;
				(GameObject.Find("Player 2 Name").GetComponent("GUIText") as GUIText).enabled = false;
				
				(GameObject.Find("Button Save and Back").GetComponent("GUITexture") as GUITexture).enabled = false;
				(GameObject.Find("Button Save and Back").transform.FindChild("Text").GetComponent("GUIText") as GUIText).enabled = false;
				
				(GameObject.Find("Button Back").GetComponent("GUITexture") as GUITexture).enabled = true;
				(GameObject.Find("Button Back").transform.FindChild("Text").GetComponent("GUIText") as GUIText).enabled = true;
			}
		}
		
		// SubType 0 edits player 1's name and 1 edits player 2's; other values do nothing. Back is
		// swapped for Save and Back.
		if (Type == -1)
		{
			if (SubType == 0)
			{
				(GameObject.Find("Player1NameString").GetComponent("GUIText") as GUIText).enabled = true;
				(GameObject.Find("Player 1 Name").GetComponent("GUIText") as GUIText).enabled = true;
				(GameObject.Find("Button Save and Back").GetComponent("GUITexture") as GUITexture).enabled = true;
				(GameObject.Find("Button Save and Back").transform.FindChild("Text").GetComponent("GUIText") as GUIText).enabled = true;
				(GameObject.Find("Button Back").GetComponent("GUITexture") as GUITexture).enabled = false;
				(GameObject.Find("Button Back").transform.FindChild("Text").GetComponent("GUIText") as GUIText).enabled = false;
				foreach(GameObject obj in GameObject.FindGameObjectsWithTag("Settings"))
				{
					(obj.GetComponent("GUITexture") as GUITexture).enabled = false;
					(obj.transform.FindChild("Text").GetComponent("GUIText") as GUIText).enabled = false;
				}
			}
			else if (SubType == 1)
			{
				(GameObject.Find("Player2NameString").GetComponent("GUIText") as GUIText).enabled = true;
				(GameObject.Find("Player 2 Name").GetComponent("GUIText") as GUIText).enabled = true;
				(GameObject.Find("Button Save and Back").GetComponent("GUITexture") as GUITexture).enabled = true;
				(GameObject.Find("Button Save and Back").transform.FindChild("Text").GetComponent("GUIText") as GUIText).enabled = true;
				(GameObject.Find("Button Back").GetComponent("GUITexture") as GUITexture).enabled = false;
				(GameObject.Find("Button Back").transform.FindChild("Text").GetComponent("GUIText") as GUIText).enabled = false;
				foreach(GameObject obj in GameObject.FindGameObjectsWithTag("Settings"))
				{
					(obj.GetComponent("GUITexture") as GUITexture).enabled = false;
					(obj.transform.FindChild("Text").GetComponent("GUIText") as GUIText).enabled = false;
				}
			}
		}
	}

	void OnGui()
	{
		
	}
}
