/*
 * Builds the in-game HUD at start and keeps it in step with the CameraController on the same
 * GameObject. Start creates the player names, scores, a score background, two dim turn markers
 * with a bright marker over them, and a force bar. The two force-bar textures go into the
 * controller's Textures array. Update copies scores, turn and cue position into the HUD until the
 * game ends. ShowWinGUI then destroys the HUD objects held in _texs, shows a result panel and
 * updates the stored win or loss count.
 */
using UnityEngine;

public class Interface : MonoBehaviour 
{
	/// <summary>
	/// Prefab cloned for every text element; each clone must carry a GUIText component.
	/// </summary>
	public GameObject GUITextObject;
	/// <summary>
	/// Prefab cloned for every image element; each clone must carry a GUITexture component.
	/// </summary>
	public GameObject GUITextureObject;
	/// <summary>
	/// Button prefabs are created only by ShowWinGUI, at z 1.
	/// </summary>
	public GameObject GUIButtonMenuObject;
	public GameObject GUIButtonReplayObject;

	public Texture ScoreBG;
	public Texture MoveTexture;
	public Texture ForceBG;
	public Texture ForceFG;
	public Texture WinBG;
	
	/// <summary>
	/// Scratch reference reused for each new clone, so it holds only the latest one.
	/// </summary>
	private GameObject _temp;
	private GUIText _player1String;
	private GUIText _player2String;
	
	private GUIText _player1ScoreString;
	private GUIText _player2ScoreString;
	
	private GUITexture _moveTex;
	
	private GUITexture _forceTex;
	/// <summary>
	/// Fill fraction of the force bar, eased toward its target in Update rather than set at once.
	/// </summary>
	private float _forcePos;
	
	/// <summary>
	/// Supplies names, scores, turn, game-over flag and cue position, and receives both force-bar
	/// textures.
	/// </summary>
	private CameraController _ccScript;
	
	/// <summary>
	/// Slots 0-7 hold the HUD objects that ShowWinGUI destroys as a group; the force-bar objects
	/// are kept out, so that loop leaves them.
	/// </summary>
	private GameObject[] _texs;
	
	/// <summary>
	/// Pixel gap from screen centre to each name label; score labels sit 5 px nearer. With width
	/// 800, player 1's name ends at x 355 and its score is centred at 360.
	/// </summary>
	public int DistanceX = 45;

	void Start() 
	{	
		// Start needs a CameraController on this GameObject, and Textures is sized to 2 before
		// slots 0 and 1 are filled at the end.
		_ccScript = GetComponent("CameraController") as CameraController;
		_ccScript.Textures = new GUITexture[2];
		
		_texs = new GameObject[8];
		
		_temp = Instantiate(GUITextObject, new Vector3(0, 0), Quaternion.identity) as GameObject;
		_player1String = _temp.GetComponent("GUIText") as GUIText;
		_player1String.text = _ccScript.Player1Name;
		_player1String.anchor = TextAnchor.MiddleRight;
		// Names are anchored toward the centre, player 1 right-aligned to the left and player 2
		// left-aligned to the right, 40 px below the top.
		_player1String.pixelOffset = new Vector2(Screen.width / 2 - DistanceX, Screen.height - 40);
		_texs[0] = _temp;
		
		_temp = Instantiate(GUITextObject, new Vector3(0, 0), Quaternion.identity) as GameObject;
		_player2String = _temp.GetComponent("GUIText") as GUIText;
		_player2String.text = _ccScript.Player2Name;
		_player2String.anchor = TextAnchor.MiddleLeft;
		_player2String.pixelOffset = new Vector2(Screen.width / 2 + DistanceX, Screen.height - 40);
		_texs[1] = _temp;
		
		_temp = Instantiate(GUITextObject, new Vector3(0, 0), Quaternion.identity) as GameObject;
		_player1ScoreString = _temp.GetComponent("GUIText") as GUIText;
		// Scores start at "0"; Update overwrites them each frame while the game runs.
		_player1ScoreString.text = "0";
		_player1ScoreString.color = Color.black;
		_player1ScoreString.anchor = TextAnchor.MiddleCenter;
		_player1ScoreString.pixelOffset = new Vector2(Screen.width / 2 - (DistanceX - 5), Screen.height - 72);
		_texs[2] = _temp;
		
		_temp = Instantiate(GUITextObject, new Vector3(0, 0), Quaternion.identity) as GameObject;
		_player2ScoreString = _temp.GetComponent("GUIText") as GUIText;
		_player2ScoreString.text = "0";
		_player2ScoreString.color = Color.black;
		_player2ScoreString.anchor = TextAnchor.MiddleCenter;
		_player2ScoreString.pixelOffset = new Vector2(Screen.width / 2 + (DistanceX - 5), Screen.height - 72);
		_texs[3] = _temp;
		
		// A z of -1 places the score background behind the labels and markers at z 0.
		_temp = Instantiate(GUITextureObject, new Vector3(0, 0) - new Vector3(0, 0, 1), Quaternion.identity) as GameObject;
		(_temp.GetComponent("GUITexture") as GUITexture).pixelInset = new Rect(Screen.width / 2 - 150, Screen.height - 95, 300, 90);
		(_temp.GetComponent("GUITexture") as GUITexture).texture = ScoreBG;
		_texs[4] = _temp;
		
		// Dim markers sit 38 px either side of centre, shifted 5 px to centre the 10-px square.
		// With width 800 they start at x 357 and 433.
		_temp = Instantiate(GUITextureObject, new Vector3(0, 0), Quaternion.identity) as GameObject;
		(_temp.GetComponent("GUITexture") as GUITexture).pixelInset = new Rect(Screen.width / 2 - 5 - 38, Screen.height - 44, 10, 10);
		(_temp.GetComponent("GUITexture") as GUITexture).texture = MoveTexture;
		(_temp.GetComponent("GUITexture") as GUITexture).color = new Color(0.2f, 0.2f, 0.2f, 1);
		_texs[5] = _temp;
		
		_temp = Instantiate(GUITextureObject, new Vector3(0, 0), Quaternion.identity) as GameObject;
		(_temp.GetComponent("GUITexture") as GUITexture).pixelInset = new Rect(Screen.width / 2 - 5 + 38, Screen.height - 44, 10, 10);
		(_temp.GetComponent("GUITexture") as GUITexture).texture = MoveTexture;
		(_temp.GetComponent("GUITexture") as GUITexture).color = new Color(0.2f, 0.2f, 0.2f, 1);
		_texs[6] = _temp;
		
		// The bright marker at z 1 sits over the dim ones, starting on player 1's side; Update
		// moves it.
		_temp = Instantiate(GUITextureObject, new Vector3(0, 0) + new Vector3(0, 0, 1), Quaternion.identity) as GameObject;
		(_temp.GetComponent("GUITexture") as GUITexture).pixelInset = new Rect(Screen.width / 2 - 5 - 38, Screen.height - 44, 10, 10);
		(_temp.GetComponent("GUITexture") as GUITexture).texture = MoveTexture;
		_moveTex = _temp.GetComponent("GUITexture") as GUITexture;
		_texs[7] = _temp;
		
		_temp = Instantiate(GUITextureObject, new Vector3(0, 0), Quaternion.identity) as GameObject;
		(_temp.GetComponent("GUITexture") as GUITexture).pixelInset = new Rect(Screen.width / 2 - 150, 20, 300, 50);
		(_temp.GetComponent("GUITexture") as GUITexture).texture = ForceBG;
		(_temp.GetComponent("GUITexture") as GUITexture).color = new Color(0.2f, 0.2f, 0.2f, 1);
		// The force-bar background becomes slot 0 of the controller's array.
		_ccScript.Textures[0] = _temp.GetComponent("GUITexture") as GUITexture;
		
		// The foreground sits at z 1 over the background. Its 272-px width is scaled by _forcePos,
		// and it becomes slot 1.
		_temp = Instantiate(GUITextureObject, new Vector3(0, 0) + new Vector3(0, 0, 1), Quaternion.identity) as GameObject;
		(_temp.GetComponent("GUITexture") as GUITexture).pixelInset = new Rect(Screen.width / 2 - 136 - 1, 37, 272, 16);
		(_temp.GetComponent("GUITexture") as GUITexture).texture = ForceFG;
		_forceTex = _temp.GetComponent("GUITexture") as GUITexture;
		_ccScript.Textures[1] = _forceTex;
	}

	void Update() 
	{
		// Once GameEnded is set, the scores, marker and bar stop changing.
		if (!_ccScript.GameEnded)
		{
			_player1ScoreString.text = string.Empty + _ccScript.Player1Score;
			_player2ScoreString.text = string.Empty + _ccScript.Player2Score;
			
			// A false WhoseTurn puts the marker on the left, player 1's side; true puts it on the
			// right.
			if (!_ccScript.WhoseTurn)
				_moveTex.pixelInset = new Rect(Screen.width / 2 - 5 - 38, Screen.height - 44, 10, 10);
			else
				_moveTex.pixelInset = new Rect(Screen.width / 2 - 5 + 38, Screen.height - 44, 10, 10);
			
			// The target is 2.4 minus _cueZ, reached at up to 1.5 units per second. A _cueZ of 1.9
			// gives 0.5, a 136-px bar, reached from 0 in about a third of a second.
			_forcePos = Mathf.MoveTowards(_forcePos, 2.4f - _ccScript._cueZ, Time.deltaTime * 1.5f);
			// While the foreground is disabled, its width stays as it was, but _forcePos keeps
			// easing.
			if(_forceTex.enabled)
				_forceTex.pixelInset = new Rect(Screen.width / 2 - 136 - 1, 37, 272 * _forcePos, 16);
		}
	}

	void ShowWinGUI()
	{
		// Destroys the eight objects made in Start; the force-bar objects are not in _texs.
		foreach (GameObject obj in _texs)
			Destroy(obj);
			
		_temp = Instantiate(GUITextureObject, new Vector3(0, 0), Quaternion.identity) as GameObject;
		(_temp.GetComponent("GUITexture") as GUITexture).pixelInset = new Rect(Screen.width / 2 - 200, Screen.height / 2 - 200, 400, 400);
		(_temp.GetComponent("GUITexture") as GUITexture).texture = WinBG;
		
		_temp = Instantiate(GUITextObject, new Vector3(0, 0) + new Vector3(0, 0, 1), Quaternion.identity) as GameObject;
			// Language 0 selects English texts; any other value selects Russian ones.
			if (PlayerPrefs.GetInt("Language") == 0)
			{
				// A higher player 1 score counts a win and a higher player 2 score a loss, while a
				// draw changes neither. Each count is raised on the AchievementsManager of the
				// MainCamera-tagged object and saved to PlayerPrefs.
				if (_ccScript.Player1Score > _ccScript.Player2Score)
				{
					_temp.GetComponent<GUIText>().text = _ccScript.Player1Name + " win!";
					GameObject.FindGameObjectWithTag("MainCamera").GetComponent<AchievementsManager>().Wins++;
					PlayerPrefs.SetInt("Wins", GameObject.FindGameObjectWithTag("MainCamera").GetComponent<AchievementsManager>().Wins);
				}
				else if (_ccScript.Player1Score < _ccScript.Player2Score)
				{
					_temp.GetComponent<GUIText>().text = _ccScript.Player2Name + " win!";
					GameObject.FindGameObjectWithTag("MainCamera").GetComponent<AchievementsManager>().Loses++;
					PlayerPrefs.SetInt("Loses", GameObject.FindGameObjectWithTag("MainCamera").GetComponent<AchievementsManager>().Loses);
				}
				else
					_temp.GetComponent<GUIText>().text = "Draw!";
			}
			else
			{
				if (_ccScript.Player1Score > _ccScript.Player2Score)
				{
					_temp.GetComponent<GUIText>().text = _ccScript.Player1Name + " победил!";
					GameObject.FindGameObjectWithTag("MainCamera").GetComponent<AchievementsManager>().Wins++;
					PlayerPrefs.SetInt("Wins", GameObject.FindGameObjectWithTag("MainCamera").GetComponent<AchievementsManager>().Wins);
				}
				else if (_ccScript.Player1Score < _ccScript.Player2Score)
				{
					_temp.GetComponent<GUIText>().text = _ccScript.Player2Name + " победил!";
					GameObject.FindGameObjectWithTag("MainCamera").GetComponent<AchievementsManager>().Loses++;
					PlayerPrefs.SetInt("Loses", GameObject.FindGameObjectWithTag("MainCamera").GetComponent<AchievementsManager>().Loses);
				}
				else
					_temp.GetComponent<GUIText>().text = "Ничья!";
			}
		// The result title is centred 150 px above screen centre at font size 20.
		_temp.GetComponent<GUIText>().anchor = TextAnchor.MiddleCenter;
		_temp.GetComponent<GUIText>().fontSize = 20;
		_temp.GetComponent<GUIText>().pixelOffset = new Vector2(Screen.width / 2, Screen.height / 2 + 150);
		// Slot 2 now holds the title object.
		_texs[2] = _temp;
		
		// A two-line score summary goes 100 px above screen centre.
		_temp = Instantiate(GUITextObject, new Vector3(0, 0) + new Vector3(0, 0, 1), Quaternion.identity) as GameObject;
		_temp.GetComponent<GUIText>().anchor = TextAnchor.MiddleCenter;
		_temp.GetComponent<GUIText>().pixelOffset = new Vector2(Screen.width / 2, Screen.height / 2 + 100);
		if (PlayerPrefs.GetInt("Language") == 0)
			_temp.GetComponent<GUIText>().text = _ccScript.Player1Name + " score: " + _ccScript.Player1Score + "\n" +
				_ccScript.Player2Name + " score: " + _ccScript.Player2Score;
		else
			_temp.GetComponent<GUIText>().text = "Счёт " + _ccScript.Player1Name + ": " + _ccScript.Player1Score + "\nСчёт " +
			_ccScript.Player2Name + ": " + _ccScript.Player2Score;
		
		// Both buttons are cloned at z 1, over the 400-px win panel.
		Instantiate(GUIButtonMenuObject, new Vector3(0, 0, 1), Quaternion.identity);
		Instantiate(GUIButtonReplayObject, new Vector3(0, 0, 1), Quaternion.identity);
	}
}
