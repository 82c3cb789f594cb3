/*
 * Runs the pool table's turn loop from an object that follows the cue ball. Each Update first
 * sends input either to the human mouse handler or to ComputerAI. It then runs either ball
 * placement or cue aiming, and then BallState, which waits for the balls to stop and decides
 * whether the turn passes. Keyboard shortcuts and the end-of-game test run last. All of these
 * steps share the flags _ballPushed, _placeMode, WhoseTurn and GameEnded, and the pocket trigger
 * also calls PlaceMode and AddGoal by message.
 */
using UnityEngine;

public class CameraController : MonoBehaviour 
{
    public bool WithPC;
    //false - player1, true - player2 (or PC)
    public bool WhoseTurn;

    /// <summary>
    /// Balls pocketed during the current shot. If it is still 0 when the balls stop, the turn
    /// passes to the other side.
    /// </summary>
    public int ThisTurnBalls;
    public int Player1Score;
    public int Player2Score;
    public string Player1Name = "Player 1";
    public string Player2Name = "Player 2";
    public float _cueZ = 2.4f;
    
    public Transform Target;

    private Transform _T;
    private Transform _camT;
    private Transform _cueT;
    private Transform _posT;

    /// <summary>
    /// Sideways and vertical cue-tip offsets, set with the right mouse button, clamped to ±0.1 and
    /// ±0.05, and reset to 0 after each shot.
    /// </summary>
    private float _cueX;
    private float _cueY;

    private MouseLook _mouseScript;
    private Ray _ray;
    private RaycastHit _hit;

    public bool _ballPushed;

    private GameObject _mainCamera;
    private GameObject _tableCamera;
    public GameObject PlaceTarget;
    private GameObject _placeTarget;

    /// <summary>
    /// Slot 0 holds the cue ball and slots 1 to 15 the object balls. Pocketed balls are destroyed
    /// and then compare equal to null, which is why every loop skips null entries.
    /// </summary>
    private Rigidbody[] _balls = new Rigidbody[16];

    /// <summary>
    /// Seconds to wait after a shot before BallState starts checking whether the balls have
    /// stopped.
    /// </summary>
    public float _timer = 1;
    public float _pcTimer = 0.5f;
    private bool _placeMode;
    private bool _canPlace;
    private Collider[] _colliders;

    public bool GameEnded;

    public GUITexture[] Textures;

    private void Awake()
    {
        if (PlayerPrefs.GetInt ("WithPC") == 1) 
        {
            WithPC = true;
        } 
        else 
        {
            WithPC = false;
        }
    }

	private void Start () 
    {
        _T = transform;
        _camT = _T.FindChild("Main Camera");
        _cueT = _camT.FindChild("Cue");
        _posT = _cueT.FindChild("Position");
        _mainCamera = _camT.FindChild("Camera").gameObject; 
        _tableCamera = GameObject.Find("TableCamera");
        // Deactivated only after it has been found, since GameObject.Find does not return inactive
        // objects. PlaceMode turns it back on.
        _tableCamera.SetActive(false);
		_mouseScript = GetComponent<MouseLook>();
        Target = GameObject.Find("Ball Main").transform;

        // Looks up the object balls by the names Ball 1 to Ball 15. A missing name makes
        // GetComponent throw here.
        for (int i = 1; i <= 15; i++)
        {
            _balls[i] = GameObject.Find("Ball " + i).GetComponent<Rigidbody>();
        }
        _balls[0] = Target.GetComponent<Rigidbody>();

        if (WithPC)
        {
            // A saved name replaces the default only when it is non-empty. Against the computer,
            // the second name depends on the Language setting, with 0 giving the English label.
            if(PlayerPrefs.GetString ("Player1Name") != string.Empty)
            {
                Player1Name = PlayerPrefs.GetString ("Player1Name");
            }
            if (PlayerPrefs.GetInt("Language") == 0)
            {
                Player2Name = "Computer";
            }
            else
            {
                Player2Name = "Компьютер";
            }
        }
        else
        {
            if (PlayerPrefs.GetString ("Player1Name") != string.Empty)
            {
                Player1Name = PlayerPrefs.GetString ("Player1Name");
            }
            if (PlayerPrefs.GetString("Player2Name") != string.Empty)
            {
                Player2Name = PlayerPrefs.GetString("Player2Name");
            }
        }
    }
    
    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.LoadLevel(0);
        }

        // True on every turn of a two-player game, and on player 1's turns against the computer.
        // The same test decides whether the cue is shown elsewhere in the class.
        if(!WithPC || WithPC && !WhoseTurn)
        {
            MouseState();
        }
        else
        {
            ComputerAI();
        }

        if (_placeMode)
        {
            PlaceState();
        }
        else
        {
            GameState();
        }

        // BallState runs after input, so a shot made this frame starts its 1 s timer before any
        // check. ChangeToWin runs last, so scores changed by shortcuts end the game in the same
        // frame.
        BallState();
        Cheats();
        ChangeToWin();
    }

    /// <summary>
    /// Called with true when the cue ball is pocketed or by shortcut, and with false once the ball
    /// is placed. On exit the cue and HUD textures come back only on a human turn, and the marker
    /// is destroyed.
    /// </summary>
    public void PlaceMode(bool _state)
    {
        if (_state == true)
        {
            Screen.lockCursor = false;
            GetComponent<AudioSource>().Play();
            _placeMode = true;
            _tableCamera.SetActive(true);
            _cueT.gameObject.SetActive(false);
            TexturesMode(false);
            _placeTarget = Instantiate(PlaceTarget, GameObject.Find("MarkerForPlaceTarget").transform.position, Quaternion.identity) as GameObject;
        }
        else
        {
            Screen.lockCursor = true;
            _placeMode = false;
            _tableCamera.SetActive(false);
            if(!WithPC || WithPC && !WhoseTurn)
            {
                _cueT.gameObject.SetActive(true);
                TexturesMode(true);
            }
            Destroy(_placeTarget);
        }
    }

    /// <summary>
    /// Moves the lowest-indexed remaining object ball to the placement marker and stops it. Passing
    /// false does nothing.
    /// </summary>
    public void PlaceModeCheat(bool _state)
    {
        if (_state == true)
        {
            foreach (Rigidbody _ball in _balls)
            {
                if(_ball != null)
                {
                    if(_ball.gameObject.tag != "MainBall")
                    {
                        _ball.velocity = Vector3.zero;
                        _ball.transform.position = GameObject.Find("MarkerForPlaceTarget").transform.position;
                        break;
                    }
                }
            }
        }
    }

    private void GameState()
    {
        if (!GameEnded)
        {
            _T.position = Target.position;
            _camT.rotation = Quaternion.LookRotation(_T.position - _camT.position);
            
            if(_cueZ != 0.01f)
            {
                _cueZ = Mathf.Clamp(_cueZ += Input.GetAxis ("Mouse ScrollWheel"), 1.4f, 2.4f);
            }
            _cueT.localPosition = Vector3.MoveTowards(_cueT.localPosition, new Vector3(_cueX, _cueY, _cueZ), Time.deltaTime * 1.5f);
            
            Debug.DrawRay(_cueT.position, _cueT.right);
            
            // The point where the cue's right axis meets the cue ball becomes _posT, the point
            // MouseState pushes from. If the ray misses, the previous point is kept.
            if(Physics.Raycast(_cueT.position, _cueT.right, out _hit, 100) && _hit.collider.tag == "MainBall")
            {
                _posT.position = _hit.point;
            }
        }
    }

    /// <summary>
    /// Called by message from the pocket trigger for each object ball. The point goes to whoever is
    /// shooting, and raising ThisTurnBalls keeps the turn with them.
    /// </summary>
    private void AddGoal()
    {
        ThisTurnBalls++;
        if (WhoseTurn == false)
        {
            Player1Score++;
        }
        else
        {
            Player2Score++;
        }
        GetComponent<AudioSource>().Play();
    }

    private void ChangeToWin()
    {
        if (!GameEnded)
        {
            // Ends the game when all 15 balls are scored, or when one side leads by more than the
            // balls left. At 9 to 1, 5 balls remain and the lead is 8, so the game ends; 8 to 7
            // ends on the total.
            if (Player1Score + Player2Score >= 15 || Player2Score - Player1Score > 15 - (Player2Score + Player1Score) || Player1Score - Player2Score > 15 - (Player2Score + Player1Score))
            {
                GameEnded = true;
                TexturesMode(false);
                _cueT.gameObject.SetActive(false);
                SendMessage("ShowWinGUI");
            }
        }
    }

    private void BallState()
    {
        if (_ballPushed)
        {
            _timer -= Time.deltaTime;
            // The 1 s delay keeps the rest check from running in the first moments after a shot.
            if((_timer <= 0) && CheckBalls())
            {
                if(ThisTurnBalls == 0)
                {
                    WhoseTurn = !WhoseTurn;
                }
                // While placing, the cue stays hidden, and PlaceMode(false) restores it instead.
                if(!_placeMode && !GameEnded)
                {
                    if(!WithPC || WithPC && !WhoseTurn)
                    {
                        _cueT.gameObject.SetActive(true);
                        TexturesMode(true);
                    }
                }
                _ballPushed = false;
                _cueX = 0;
                _cueY = 0;
                ThisTurnBalls = 0;
            }
        }
    }

    private void PlaceState()
    {
        if (_placeTarget != null && !GameEnded)
        {
            _ray = _tableCamera.GetComponent<Camera>().ScreenPointToRay(Input.mousePosition);

            if (Physics.Raycast(_ray, out _hit, 100))
            {
                if(!WithPC || WithPC && !WhoseTurn)
                {
                    _placeTarget.transform.position = _hit.point;
                }

                // Up to two colliders within 0.5 of the marker still count as free space.
                _colliders = Physics.OverlapSphere(_placeTarget.transform.position, 0.5f);

                // The marker is orange while balls are still rolling, green on a Grid surface with
                // room, and red elsewhere. _canPlace is true only in the green case.
                if (_ballPushed)
                {
                    _placeTarget.transform.FindChild("Graphics").GetComponent<Light>().color = new Color(1.0f, 0.5f, 0.0f, 1.0f);
                    _placeTarget.transform.FindChild("Graphics").GetComponent<Renderer>().material.SetColor("_TintColor", new Color(1.0f, 0.5f, 0.0f, 100.0f / 255.0f));
                    _canPlace = false;
                }
                else if (_hit.collider.tag == "Grid" && _colliders.Length <= 2)
                {
                    _placeTarget.transform.FindChild("Graphics").GetComponent<Light>().color = Color.green;
                    _placeTarget.transform.FindChild("Graphics").GetComponent<Renderer>().material.SetColor("_TintColor", new Color(0.0f, 1.0f, 0.0f, 100.0f / 255.0f));
                    _canPlace = true;
                }
                else
                {
                    _placeTarget.transform.FindChild("Graphics").GetComponent<Light>().color = Color.red;
                    _placeTarget.transform.FindChild("Graphics").GetComponent<Renderer>().material.SetColor("_TintColor", new Color(1.0f, 0.0f, 0.0f, 100.0f / 255.0f));
                    _canPlace = false;
                }
            }
            else
            {
                _canPlace = false;
            }
        }
    }

    private void MouseState()
    {
        if (!GameEnded)
        {
            // A left click either drops the cue ball at the marker (in place mode, green only) or
            // shoots. Nothing happens while balls from the last shot are still moving.
            if (Input.GetMouseButtonDown(0) && !_ballPushed)
            {
                if (_placeMode && _canPlace)
                {
                    if(!WithPC || WithPC && !WhoseTurn)
                    {
                        Target.position = _placeTarget.transform.FindChild("Graphics").position;
                        PlaceMode(false);
                    }
                }
                else
                {
                    if (!_placeMode)
                    {
                        _camT.FindChild("Camera").GetComponent<AudioSource>().Play();
                        // The force points from _posT through the cue ball's centre and is applied
                        // at _posT, so an off-centre contact also spins the ball. Its strength
                        // follows _cueZ.
                        Target.GetComponent<Rigidbody>().AddForceAtPosition((Target.position - _posT.position).normalized * (400.0f * Mathf.Abs(2.45f - _cueZ)), _posT.position);
                        _cueT.gameObject.SetActive(false);
                        TexturesMode(false);
                        _ballPushed = true;
                        _timer = 1;
                        GameObject.FindGameObjectWithTag("MainCamera").GetComponent<AchievementsManager>().Turns++;
                        PlayerPrefs.SetInt("Turns", GameObject.FindGameObjectWithTag("MainCamera").GetComponent<AchievementsManager>().Turns);
                    }
                }
            }

            // Holding the right button disables MouseLook, so mouse motion moves the cue tip
            // instead. Mouse deltas are divided by 8 before clamping.
            if (Input.GetMouseButton(1))
            {
                if (_mouseScript.enabled)
                {
                    _mouseScript.enabled = false;
                }
                _cueX = Mathf.Clamp(_cueX += Input.GetAxis("Mouse X") / 8, -0.1f, 0.1f);
                _cueY = Mathf.Clamp(_cueY += Input.GetAxis("Mouse Y") / 8, -0.05f, 0.05f);
            }
            else
            {
                if (!_mouseScript.enabled)
                {
                    _mouseScript.enabled = true;
                }
            }
        }
    }
    
    /// <summary>
    /// Returns true only when every remaining ball is at rest. Speeds at or below 0.05 are zeroed
    /// along the way: a ball at 0.03 is stopped and counts as resting, while one at 0.2 makes the
    /// method return false at once.
    /// </summary>
    private bool CheckBalls()
    {
        foreach (Rigidbody _ball in _balls)
        {
            if (_ball != null)
            {
                if (_ball.velocity.magnitude != 0.0f)
				{
					if(_ball.velocity.magnitude <= 0.05f)
					{
						_ball.velocity = Vector3.zero;
					}
					else
					{
						return false;
					}
				}
            }
        }
        return true;
    }
    
    private void Cheats()
    {
      if (Input.GetKey(KeyCode.C))
        {
           if(Input.GetKeyDown(KeyCode.P))
            {
                PlaceMode(true);
            }
           
           if(Input.GetKeyDown(KeyCode.S))
            {
                foreach (Rigidbody _ball in _balls)
                {
                    if(_ball != null)
                    {
                        _ball.velocity = Vector3.zero;
                    }
                }
            }

			if(Input.GetKeyDown(KeyCode.I))
			{
				if(_cueZ != 0.01f)
				{
					_cueZ = 0.01f;
				}
				else
				{
					_cueZ = 1.4f;
				}
			}
           
           if(Input.GetKeyDown(KeyCode.Alpha1) && !GameEnded)
            {
                foreach (Rigidbody _ball in _balls)
                {
                    if(_ball != null)
                    {
                       Destroy (_ball.gameObject);
                    }
                }
                Player2Score = 0;
                Player1Score = 15;
            }
           if(Input.GetKeyDown(KeyCode.Alpha2) && !GameEnded)
            {
                foreach (Rigidbody _ball in _balls)
                {
                    if(_ball != null)
                    {
                        Destroy (_ball.gameObject);
                    }
                }
                Player2Score = 15;
                Player1Score = 0;
            }

            if(Input.GetKeyDown(KeyCode.O))
            {
                PlaceModeCheat(true);
            }
        }
    }
    
    private void TexturesMode(bool _mode)
    {
        if (_mode)
        {
            foreach (GUITexture _texture in Textures)
            {
                if(_texture != null)
                {
                    _texture.enabled = true;
                }
            }
        }
        else
        {
            foreach (GUITexture _texture in Textures)
            {
                if(_texture != null)
                {
                    _texture.enabled = false;
                }
            }
        }
    }

    /// <summary>
    /// Acts once per countdown. In place mode it drops the cue ball at the fixed marker and leaves
    /// place mode; otherwise it shoots at a randomly chosen object ball. While balls are moving it
    /// only resets the countdown.
    /// </summary>
    private void ComputerAI()
    {
        if(_pcTimer <= 0 && !GameEnded)
        {
            if(_placeMode && !_ballPushed)
            {
                _placeTarget.transform.position = GameObject.Find("MarkerForPlaceTarget").transform.position;
                Target.position = _placeTarget.transform.FindChild("Graphics").position;
                _pcTimer = Random.Range(0.2f, 0.4f);
                PlaceMode(false);
            }
            else if(!_placeMode && !_ballPushed)
            {
                Transform _ballForImpulse = null;
				// Each remaining object ball is picked with a 1 in 2 chance, in index order, and
				// the pass repeats until one is picked, so lower indices are favoured.
				while (_ballForImpulse == null)
				{
					foreach (var _ball in _balls)
	                {
	                    if(_ball != null)
	                    {
	                        if(_ball.gameObject.tag != "MainBall")
	                        {
	                            if(Random.Range(0, 2) == 1)
	                            {
	                                _ballForImpulse = _ball.transform;
	                                break;
	                            }
	                            else
	                            {
	                                if (_ballForImpulse != null)
                                        break;
	                            }
	                        }
	                    }
	                }
				}

                print(_ballForImpulse.name);
                
                _camT.FindChild("Camera").GetComponent<AudioSource>().Play();
                _cueZ = Random.Range(1.4f, 2.2f);
                // The aim point is the chosen ball plus up to 0.3 of random offset on x and z, and
                // the force is applied at that ball's position. With _cueZ drawn from 1.4 to 2.2,
                // the force ranges from 100 to 420.
                Target.GetComponent<Rigidbody>().AddForceAtPosition((_ballForImpulse.position + new Vector3(Random.Range(0.3f, -0.3f), 0, Random.Range(0.3f, -0.3f)) - Target.position).normalized * (400.0f * Mathf.Abs(2.45f - _cueZ)), _ballForImpulse.position);
                _ballPushed = true;
                _timer = 1;
            }
            // Every action, whether or not it made a shot, schedules the next check 0.5 to 1 s
            // later.
            _pcTimer = Random.Range(0.5f, 1.0f);
        }
        else
        {
            _pcTimer -= Time.deltaTime;
        }
    }
}
