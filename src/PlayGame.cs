/*
 * Generates and runs an endless four-column lane. arrLandRow holds one list of four SquareFlag
 * cells per integer z row. CreateLineLand grows a walkable path in arrLineLand one square at a
 * time, and PrepareAray appends rows and stamps that path into the cells as LINE or COIN.
 * PreparePointFlag starts CheckCreateHole, which chains to CheckCreateSpring and then ShowObject,
 * so hole and spring points are placed before ShowObject spawns coins, flags and enemies for the
 * finished rows. Row indices, path squares and the point and region lists share one z axis, so
 * inserting spring rows must shift all of them together.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using UnityEngine.EventSystems;
using UnityEngine.UI;

public class PlayGame : MonoBehaviour
{
	/// <summary>
	/// Only PLAYING and GAME_OVER are assigned in this class; Update advances the world only in
	/// PLAYING.
	/// </summary>
	private enum State {
		HOME, PLAYING, PAUSE, GAME_OVER
	}
	private enum GroupEnemy {
		EASY, MEDIUM, HARD
	}

	/// <summary>
	/// Signature of the local probe in CreateLineLand: it tests whether position t is a branch
	/// square and, if so, replaces the next direction with dir.
	/// </summary>
	private delegate void NearBranch(Vector3 t, SquareFlag.Direct dir);
		
	public MenuCtrl menuCtrl;
	
	private State state;
	
	/// <summary>
	/// Scheme numbers drawn by MakeSceneColor. 1 is listed twice, so it fills two of the six
	/// entries, and 5 is served by the switch's default case.
	/// </summary>
	private int[] SceneColorRandoms = new int[] {
		1, 1, 2, 3, 4, 5
	};
	/// <summary>
	/// Static, so SceneColorSeq can be read without an instance; every MakeSceneColor call
	/// overwrites it.
	/// </summary>
	private static int sceneColorSeq = 1;
	private PlayerScript playerScript;
	/// <summary>
	/// Outer edges of the four columns in world x. Awake sets them to -2.5 and 1.5, so column c is
	/// centred at wallLeft + 0.5 + c, and a world x maps to column (int)(x - wallLeft).
	/// </summary>
	private float wallLeft, wallRight;
	/// <summary>
	/// The cell grid. Index r is the row whose cells are centred at z = r + 0.5, and PrepareAray
	/// and the spring insert both build rows of exactly four cells, with column 0 at wallLeft.
	/// </summary>
	private List<List<SquareFlag>> arrLandRow;

	/// <summary>
	/// Point kinds enabled so far, as tested by InLevel: 1 arrow, 2 hole, 3 spring, 4 mask.
	/// CheckLevelUp grows it to at most three entries.
	/// </summary>
	private List<int> pointTypeLevel;

	public Material landMaterial;
	/// <summary>
	/// The two ground tiles that UpdateLand leapfrogs. After each jump the references swap, so
	/// land1 stays the rear tile.
	/// </summary>
	public GameObject land1;
	public GameObject land2;
	public Material blockSideMaterial;
	public Material blockBorderMaterial;
	
	
	public Buildings buildings;
	public EnemiesGeneratorCtrl enemiesGeneratorCtrl;
	

	
	/// <summary>
	/// 
	/// /// CREATE OBJECT
	/// 
	/// </summary>
	/// 
	private bool doneAwake;

	/// <summary>
	/// Straight squares laid since the last turn. CreateLineLand resets it to 0 on a LEFT or RIGHT
	/// square, adds one per straight square, and reads it to decide whether the path may, may not
	/// or must turn.
	/// </summary>
	private int lineDirectCount = 1;
	/// <summary>
	/// Rows a turn spans. When it is above 1, an extra straight square is added before the turn,
	/// and the turn square is marked IsExtent so PushToRowLand also fills the row before it.
	/// </summary>
	private int extent = 1;
	/// <summary>
	/// Path squares in generation order. Each square CreateLineLand adds is one step in x or z from
	/// the one before it.
	/// </summary>
	private List<SquareFlag> arrLineLand = new List<SquareFlag>();
	

	
	/// <summary>
	/// First row not yet displayed. ShowObject advances it, and UpdateLand compares the player's z
	/// with it to decide when to append rows.
	/// </summary>
	private int lastShowIdx = 0;
	/// <summary>
	/// Index in arrLineLand from which the next PrepareAray call pushes path squares into the
	/// cells.
	/// </summary>
	private int lastLinePush = 0;
	/// <summary>
	/// True while a hole and spring pass is running across frames. UpdateLand appends no rows and
	/// PreparePointFlag starts no pass until ShowObject clears it.
	/// </summary>
	private bool waitPointFlag = false;

	#region Group Enemy Line
	private GroupEnemy groupEnemy;
	private int groupEnemyLength;
	/// <summary>
	/// Straight squares left in the current group. CreateLineLand counts it down and, at zero,
	/// switches groupType.
	/// </summary>
	private int groupNumRow;
	private int groupType;
	#endregion

	#region NORMAL LINE
	/// <summary>
	/// Directions of the two newest path squares, lastDirect being the newest. They let the path
	/// keep turning the same way or turn again after a single straight square.
	/// </summary>
	private SquareFlag.Direct lastDirect;
	private SquareFlag.Direct lastDirect2;
	#endregion

	#region BRANCH
	private SquareFlag.Direct lastDirect_branch;
	private List<SquareFlag> arrLineLand_branch = new List<SquareFlag>();
	/// <summary>
	/// z ranges of branches, seeded with (0,0). RemoveFirstArray keeps at least one entry. Holes
	/// and springs test it through IsInRegion so they stay out of branches.
	/// </summary>
	private List<KeyValuePair<float, float>> listBranchRegion;
	private bool isBranch;
	private bool isInBranch;
	private int branchRowCount = 0;
	/// <summary>
	/// Centre of the path square where the current branch leaves the path; CheckCreateArrow can
	/// start an arrow there.
	/// </summary>
	private Vector3 posBranch = Vector3.zero;

	private float zBranchBegin = 0;
	private float zBranchEnded = 0;
	#endregion

	#region ARROW 

	private bool isInArrow = false;

	private int arrowContinueCount = 0;
	private Vector3 arrowPointBegin = Vector3.zero;
	private Vector3 arrowPointTarget = Vector3.zero;

	/// <summary>
	/// Arrow (begin, target) pairs in creation order. They are kept so spring row insertion can
	/// shift them and SetPointFlag can write them back into the cells.
	/// </summary>
	private List<KeyValuePair<Vector3, Vector3>> listArrowPoint = new List<KeyValuePair<Vector3, Vector3>>();

	#endregion


	#region HOLE 
	private bool isInHole = false;

	private int holeFirstCount = 0;
	private Vector3 holePointBegin = Vector3.zero;
	private Vector3 holePointTarget = Vector3.zero;

	/// <summary>
	/// Hole (entry, exit) pairs. RemoveFirstArray drops the head once its exit is behind the
	/// player.
	/// </summary>
	private List<KeyValuePair<Vector3, Vector3>> listHolePoint;

	#endregion

	#region SPRING
	private bool isInSpring = false;

	/// <summary>
	/// Springs placed, counted up to 3. Below 3, a spring needs path in the two rows before it;
	/// from 3 on, its column may be moved and a second pad added.
	/// </summary>
	private int springFirstCount = 0;
	private int springNum = 0;

	private Vector3 springPointBegin = Vector3.zero;
	private Vector3 springPointTarget = Vector3.zero;

	
	#endregion

	#region MASK
	private bool isInMask = false;

	private Vector3 maskPointBegin = Vector3.zero;

	/// <summary>
	/// Rows a mask covers, starting at maskPointBegin.
	/// </summary>
	private int maskLength = 0;

	#endregion

	#region COIN
	private bool isCoinRegion = false;
	private bool isCoinRegionLine = false;
	private int columnRegionCoin = 0;
	private int coinCount = 0;
	/// <summary>
	/// Rows to wait after the end of the last coin run before the next run starts.
	/// </summary>
	private int coinDistance = 0;
	/// <summary>
	/// Squares in the current coin run.
	/// </summary>
	private int coinLength = 0;
	/// <summary>
	/// z ranges of coin runs, seeded with (0,0) because CheckCreateCoin reads the last entry.
	/// Arrows, holes and springs skip z values inside these ranges.
	/// </summary>
	private List<KeyValuePair<float, float>> listCoinZRegion;
	#endregion


	/// <summary>
	/// 
	///  END CREATE OBJECT
	/// 
	/// </summary>


	#region GAME LOGIC

	public void OnPlayerFullContact()
	{
		menuCtrl.OnPlayerFullContactLand();
	}

	/// <summary>
	/// Maps a world position to its cell by truncating z to the row and x - wallLeft to the column;
	/// for example (-1, y, 7.5) gives row 7, column 1. Positions outside the grid throw from the
	/// list indexer.
	/// </summary>
	SquareFlag GetSquare(Vector3 pos)
	{
		return arrLandRow[(int)pos.z][(int)(pos.x - wallLeft)];
	}

	/// <summary>
	/// Needs a Renderer on the object; the world-space bounds give the land tile length used for
	/// leapfrogging.
	/// </summary>
	private Bounds GetBound(GameObject obj)
	{
		return obj.GetComponent<Renderer>().bounds;
	}

	/// <summary>
	/// Order matters here. The walls and the player position must be set before PrepareAray, which
	/// reads both for the starting strip, and rows must exist before PreparePointFlag. Because
	/// doneAwake is still false, the hole and spring coroutines never yield, so the chain through
	/// ShowObject finishes inside this call.
	/// </summary>
	void Awake()
	{
		Application.targetFrameRate = 60;
		// Rows kept as a plain straight start; the tutorial gets a longer one.
		Config.freeRowCount = menuCtrl.IsPrepareShowTutor ? 15 : 6;
		pointTypeLevel = new List<int>();
		// pointInit is empty, so the else branch runs and the level starts as [0]; InLevel matches
		// none of the point kinds 1 to 4 with it.
		List<int> pointInit = new List<int>(){};
		if (pointInit.Count > 0)
		{
			pointTypeLevel.Add(pointInit[UnityEngine.Random.Range(0, pointInit.Count)]);
			Debug.Log("LEVEL 1: " + (pointTypeLevel[0] == 1 ? "ARROW" : pointTypeLevel[0] == 2 ? "HOLE" : "SPRING"));
		} else
		{
			pointTypeLevel.Add(0);
		}

		coinCount = 0;
		// Casting a float in [0, 12.5] to int gives a gap of 0 to 12 rows before the first coin
		// run; later gaps are 25 to 29 rows.
		coinDistance = (int)UnityEngine.Random.Range(0.0f, 12.5f);
		coinLength = UnityEngine.Random.Range(6, 12);
		listCoinZRegion = new List<KeyValuePair<float, float>>();
		listCoinZRegion.Add(new KeyValuePair<float, float>(0, 0));


		listBranchRegion = new List<KeyValuePair<float, float>>();
		listBranchRegion.Add(new KeyValuePair<float, float>(0, 0));

		listHolePoint = new List<KeyValuePair<Vector3, Vector3>>();

		groupType = 0;
		// Range(10, 10) returns 10, so the starting group 0 lasts ten straight squares.
		groupNumRow = UnityEngine.Random.Range(10, 10);

		state = State.PLAYING;
		playerScript = (PlayerScript) GameObject.FindGameObjectWithTag("Player").GetComponent(typeof(PlayerScript));
		MakeSceneColor();


		bool isBlockStart = false;
		playerScript.transform.localScale = new Vector3(1, 1, 1);
		// The player starts at x -1, which is column 1, and z 1.5, which is row 1.
		playerScript.transform.position = new Vector3(-1, 0.5f, 1.5f);
		PlayerScript.posZ = playerScript.transform.position.z;
		Vector3 posSquare = Vector3.zero;
		posSquare.z = 5.5f;
		posSquare.y = 0.3f;
		bool isGrass = true;
		if (isBlockStart)
		{
			posSquare.x = (isGrass ? -2 : -3) + 0.5f;
		} else
		{
			posSquare.x = isGrass ? -2 : -3;
		}
		// With isBlockStart false and isGrass true, posSquare.x is -2, giving wallLeft -2.5 and
		// wallRight 1.5: four one-unit columns.
		wallLeft = posSquare.x - 0.5f;
		wallRight = posSquare.x + 4 - 0.5f;

		Global.wallLeft = wallLeft;
		Global.wallRight = wallRight;


		isGrass = true;
		float initOffsetX;
		if (isBlockStart)
		{
			initOffsetX = isGrass ? -1 : -0.5f;
		} else
		{
			initOffsetX = isGrass ? -0.5f : -1;
		}
		// Both tiles are moved 4 units along z, and land2 is placed against land1's far end, so
		// together they cover two tile lengths.
		land1.transform.position = new Vector3(initOffsetX - 0.005f, -0.5f, land1.transform.position.z + 4);
		land2.transform.position = land1.transform.position + Vector3.forward * GetBound(land1).size.z;
		
		land1.GetComponent<Obstacle>().Generate(4);
		land2.GetComponent<Obstacle>().Generate(4);

		arrLandRow = new List<List<SquareFlag>>();


		// Fifty rows are built. PreparePointFlag(50) then starts a pass at once, because
		// lastShowIdx is 0 and all 50 rows are unseen.
		PrepareAray(50);
		PreparePointFlag(50);
	}

	// Use this for initialization
	void Start()
	{
		Screw.Grayscale.DisableGrayscale();
	}

	/// <summary>
	/// Debug output of arrow records (type 1) or hole records (type 2) whose begin z lies between
	/// row0 and row1 + 1, both exclusive; other types log nothing.
	/// </summary>
	public void LogPointFlagRange(int row0, int row1, int type)
	{
		switch (type)
		{
		case 1:
			for (int c = 0; c < listArrowPoint.Count; c++)
			{
				var it = listArrowPoint[c];
				if (it.Key.z > row0)
				{	
					if (it.Key.z < row1 + 1)
					{
						Debug.Log("ARROW (" + it.Key.x + "," + it.Key.z + ") - Target (" + it.Value.x + ")");
					}
				}
			}
			break;
		case 2:
			for (int c = 0; c < listHolePoint.Count; c++)
			{
				var it = listHolePoint[c];
				if (it.Key.z > row0)
				{
					if (it.Key.z < row1 + 1)
					{
						Debug.Log("HOLE (" + it.Key.x + "," + it.Key.z + ") - Target (" + it.Value.x + "," + it.Value.z + ")");
					}
				}
			}
			break;
		default:
			break;
		}
	}

	public void LogSquareFlag(int row, int col)
	{
		Debug.Log("(" + row + "," + col + ") TYPE: " + arrLandRow[row][col].type);
	}

	/// <summary>
	/// Both corners are inclusive.
	/// </summary>
	public void LogSquareFlagRange(int row0, int col0, int row1, int col1)
	{
		for (int r = row0; r <= row1; r++)
		{
			for (int c = col0; c <= col1; c++)
			{
				LogSquareFlag(r, c);
			}
		}
	}

	public SquareFlag.SquareType GetSquareType(int r, int c)
	{
		return arrLandRow[r][c].type;
	}

	void ProcessTouch()
	{
		// Only the Began phase of the first touch counts, so holding or dragging a finger never
		// produces a second turn.
		if (Input.touchCount > 0)
		{
			if (Input.GetTouch(0).phase == TouchPhase.Began)
			{
				if (!EventSystem.current.IsPointerOverGameObject(0))
				{ 
					// only process when not over ui
					OnTouchWithCheck();
				}
			}
		}
	}
		
	/// <summary>
	/// Routes a tap by state. It is ignored while paused, sent as a tutorial tap event while the
	/// tutorial is pending, starts the run from IDLE, and steers only while GOING; taps in other
	/// player states do nothing.
	/// </summary>
	private void OnTouchWithCheck()
	{
		if (menuCtrl.GetState() == MenuCtrl.State.PAUSE)
		{
			return;
		}
		if (menuCtrl.IsPrepareShowTutor)
		{
			EventManager.TriggerEvent ("REQUEST_TAP_TUTOR", new TutorTapEventParams(true));

		} else if (playerScript.state == PlayerScript.State.IDLE)
		{
			Screw.Heyzap.SetBannerVisibility(false);
			playerScript.TurnDirect(PlayerScript.Direct.STRAIGHT);
			GameSound.PlaySoundEffect(AudioCtrl.Instance.move);
		} else if (playerScript.state == PlayerScript.State.GOING)
		{
			OnTouchWithTrust();
		}
	}

	/// <summary>
	/// Steers by the cell the player last entered. A cell with a turn direction toggles the player
	/// between straight and that turn. On a straight cell it scans forward row by row for the first
	/// row where the column left of the player, then the one right of it, is not empty, and turns
	/// to that cell's direction. If no row matches, nothing happens. The casts convert by
	/// underlying value, so SquareFlag.Direct and PlayerScript.Direct must keep matching values.
	/// </summary>
	private void OnTouchWithTrust()
	{
		int next_r = (int)playerScript.lastCell.z;
		int next_c = (int)(playerScript.lastCell.x - wallLeft);
		PlayerScript.Direct curDirect = playerScript.direct;
		// A column outside 0 to 3 means the player is off the grid, and the tap is ignored.
		if (next_c >= 0 && next_c < 4)
		{
			SquareFlag.Direct squarDirect = arrLandRow[next_r][next_c].direct;
			if (squarDirect != SquareFlag.Direct.STRAIGHT)
			{
				if (curDirect == PlayerScript.Direct.STRAIGHT)
				{
					playerScript.TurnDirect((PlayerScript.Direct)squarDirect);
					GameSound.PlaySoundEffect(AudioCtrl.Instance.move);
				} else
				{
					playerScript.TurnDirect(PlayerScript.Direct.STRAIGHT);
					GameSound.PlaySoundEffect(AudioCtrl.Instance.move);
				}
			} else
			{
				for (int r = next_r; r < arrLandRow.Count; r++)
				{
					if (next_c - 1 >= 0 && arrLandRow[r][next_c - 1].type != SquareFlag.SquareType.NONE)
					{
						playerScript.TurnDirect((PlayerScript.Direct)arrLandRow[r][next_c - 1].direct);
						GameSound.PlaySoundEffect(AudioCtrl.Instance.move);
						break;
					} else if (next_c + 1 < 4 && arrLandRow[r][next_c + 1].type != SquareFlag.SquareType.NONE)
					{
						playerScript.TurnDirect((PlayerScript.Direct)arrLandRow[r][next_c + 1].direct);
						GameSound.PlaySoundEffect(AudioCtrl.Instance.move);
						break;
					}

				}
			}
		}
	}

	void CheckTurnDirect()
	{
		if (menuCtrl.IsMenuCharacterShowing)
		{
			return;
		}
		ProcessTouch();
	}


	public static int SceneColorSeq {
		get {
			return sceneColorSeq;
		}
	}

	/// <summary>
	/// Picks a scheme (always 1 during the tutorial) and writes its colours and textures into the
	/// buildings, the camera background and the three materials. Setting the materials directly
	/// changes every renderer that shares them at once. Returns the scheme number.
	/// </summary>
	public int MakeSceneColor()
	{
		if (menuCtrl.IsPrepareShowTutor)
		{
			sceneColorSeq = 1;
		} else
		{
			sceneColorSeq = MathUtils.GetRandomItem<int>(SceneColorRandoms);
		}
		
		Color skyLandTopColor, skyLandSideColor, border;
		Texture2D sideTexture, landTexture;
		
		switch (sceneColorSeq)
		{
		case 1:
			skyLandTopColor = Global.HexToColor("DEDEDE");
			skyLandSideColor = Global.HexToColor("ABABAB");
			border = Global.HexToColor("515254");
			landTexture = Resources.Load("SceneTexture/Brick_Pattern_1") as Texture2D;
			sideTexture = Resources.Load("SceneTexture/Dot_1") as Texture2D;
			break;
		case 2:
			skyLandTopColor = Global.HexToColor("D4ECEB");
			skyLandSideColor = Global.HexToColor("99D3DB");
			border = Global.HexToColor("1461AD");
			landTexture = Resources.Load("SceneTexture/Brick_Pattern_2") as Texture2D;
			sideTexture = Resources.Load("SceneTexture/Dot_2") as Texture2D;
			break;
		case 3:
			skyLandTopColor = Global.HexToColor("D4D9BD");
			skyLandSideColor = Global.HexToColor("79A67F");
			border = Global.HexToColor("076659");
			landTexture = Resources.Load("SceneTexture/Brick_Pattern_3") as Texture2D;
			sideTexture = Resources.Load("SceneTexture/Dot_3") as Texture2D;
			break;
		case 4:
			skyLandTopColor = Global.HexToColor("EBD2BD");
			skyLandSideColor = Global.HexToColor("F58A81");
			border = Global.HexToColor("A35148");
			landTexture = Resources.Load("SceneTexture/Brick_Pattern_4") as Texture2D;
			sideTexture = Resources.Load("SceneTexture/Dot_4") as Texture2D;
			break;
		default:
			skyLandTopColor = Global.HexToColor("F8D689");
			skyLandSideColor = Global.HexToColor("FFAC7A");
			border = Global.HexToColor("6E5E53");
			landTexture = Resources.Load("SceneTexture/Brick_Pattern_5") as Texture2D;
			sideTexture = Resources.Load("SceneTexture/Dot_5") as Texture2D;
			break;

		}
		if (buildings != null)
		{
			buildings.SetColor(skyLandTopColor);
		}
		Camera.main.backgroundColor = skyLandTopColor;



		blockBorderMaterial.SetColor("_Color", border);

		blockSideMaterial.SetTexture("_MainTex", sideTexture);
		blockSideMaterial.SetColor("_TopColor", skyLandTopColor);
		blockSideMaterial.SetColor("_RightColor", skyLandSideColor);

		landMaterial.SetColor("_ColorSide", skyLandSideColor);
		landMaterial.SetTexture("_FrontTex", sideTexture);
		landMaterial.SetTexture("_TopTex", landTexture);
		return sceneColorSeq;
	}

	void Update()
	{
		// Input is handled first, then land and buildings advance, and the player's fatal states
		// are checked last each frame.
		if (state == State.PLAYING)
		{
			CheckTurnDirect();
			UpdateLand();
			buildings.DoUpdate(Time.deltaTime);
			if (playerScript.state == PlayerScript.State.DEAD || playerScript.state == PlayerScript.State.FALL || playerScript.state == PlayerScript.State.OVER)
			{
				GameOver();
			}
		} else if (state == State.GAME_OVER && Input.GetKeyDown(KeyCode.Return))
		{
			// After game over, the Return key reloads the scene, which rebuilds everything through
			// Awake.
			Application.LoadLevel("GameScene");
		}
	}

	void GameOver()
	{
		// The state is set first, so Update stops calling GameOver on later frames.
		state = State.GAME_OVER;
		Screw.Heyzap.IncreaseIncentivizedCounter();



		ScreenCapture.Capture();

		menuCtrl.OnGameOver(playerScript.score, playerScript.coin);
		GameCenter.PostScore(playerScript.score);

		if (Billing.ShouldShowAds())
		{
			if (Billing.ShouldShowAds())
			{
				// The interstitial is delayed by 1.5 seconds of real time.
				StartCoroutine(UtilsAction.Action.WaitForRealSeconds(1.5f, () =>
					{
						Screw.Heyzap.CountAndShowInterstitial();
					}));
			}
			Screw.Heyzap.SetBannerVisibility(true);
		}
	}

	/// <summary>
	/// Stamps one path square into its cell. The row is rounded from MinZ and the column truncated
	/// from MinX - wallLeft. Squares whose row does not exist yet, and cells that already have a
	/// type, are left as they are, so the first type written to a cell wins. An extent square also
	/// fills the cell one row back, as LINE when the square is a coin.
	/// </summary>
	void PushToRowLand(SquareFlag pos, SquareFlag.SquareType type)
	{
		int r = Mathf.RoundToInt(pos.MinZ);
		int c = (int)(pos.MinX - wallLeft);
		if (r < arrLandRow.Count && r >= 0 && arrLandRow[r][c].type == SquareFlag.SquareType.NONE)
		{
			pos.Column = c;
			arrLandRow[r][c].type = type;
			arrLandRow[r][c].direct = pos.direct;
			if (pos.IsExtent)
			{
				if (type != SquareFlag.SquareType.COIN)
				{
					arrLandRow[r - 1][c].type = type;
				}
				else
				{
					arrLandRow[r - 1][c].type = SquareFlag.SquareType.LINE;
				}
			}
		}

	}

	/// <summary>
	/// Writes the pending point of the given kind into the cells, using the begin and target fields
	/// the caller set. Arrows mark their begin cell and are recorded; holes mark both entry and
	/// exit cells; masks mark every empty cell in maskLength rows; springs mark the launch cell and
	/// carve their lanes.
	/// </summary>
	void PushToRowLand(PointFlag.PointType pointType)
	{
		
		int r = 0;
		int c = 0;

		int rowCount = arrLandRow.Count;

		if (pointType == PointFlag.PointType.ARROW_LEFT || pointType == PointFlag.PointType.ARROW_RIGHT)
		{
			isInArrow = false;
			r = (int)arrowPointBegin.z;
			c = (int)(arrowPointBegin.x - wallLeft);
			if (r >= 0 && r < rowCount)
			{
				arrLandRow[r][c].SetPoint(pointType, arrowPointBegin, arrowPointTarget);

				listArrowPoint.Add(new KeyValuePair<Vector3, Vector3>(arrowPointBegin, arrowPointTarget));
			}
		} else if (pointType == PointFlag.PointType.HOLE)
		{
			if (holeFirstCount < 3)
			{
				holeFirstCount++;
			}
			int targetR = (int)holePointTarget.z;
			r = (int)holePointBegin.z;
			c = (int)(holePointBegin.x - wallLeft);

			// The exit row is checked as well, because a hole's target can lie past the rows built
			// so far.
			if (r >= 0 && r < rowCount && targetR < rowCount)
			{
				arrLandRow[r][c].SetPoint(pointType, holePointBegin, holePointTarget);
				arrLandRow[targetR][(int)(holePointTarget.x - wallLeft)].SetPoint(pointType, holePointBegin, holePointTarget);
			}
		} else if (pointType == PointFlag.PointType.MASK)
		{
			// Only empty cells receive the mask, so path and coin cells keep their own type.
			for (int i = (int)maskPointBegin.z; i < maskPointBegin.z + maskLength && i < arrLandRow.Count; i++)
			{
				for (int j = 0; j < 4; j++)
				{
					SquareFlag sq = arrLandRow[i][j];
					if (sq.type == SquareFlag.SquareType.NONE)
					{
						sq.SetPoint(PointFlag.PointType.MASK, maskPointBegin, maskPointBegin + new Vector3(0, 0, maskLength));
					}
				}
			}
		} else if (pointType == PointFlag.PointType.SPRING)
		{
			r = (int)springPointBegin.z;
			c = (int)(springPointBegin.x - wallLeft);
			if (r >= 0 && r < rowCount)
			{
				arrLandRow[r][c].SetPoint(pointType, springPointBegin, springPointTarget);
				bool change = Random.Range(0, 99) < 100;
				// Once three springs exist, and the path in the row before lies in column 1 or 2
				// but not in the spring's column, a second pad goes in the same row at an outer
				// column. Spring columns 0 and 1 put it in column 3 (or column 2, at random, when
				// the path is in column 1); columns 2 and 3 put it in column 0 (or column 1).
				if (change && springFirstCount >= 3)
				{
					Vector3 newBegin = springPointBegin;
					Vector3 newTarget = springPointTarget;

					// find point line before 
					int lineCol = -1;
					for (int i = 0; i < 4; i++)
					{
						if (arrLandRow[r - 1][i].type != SquareFlag.SquareType.NONE)
						{
							lineCol = i;
							break;
						}
					}
					if (c != lineCol)
					{
						if (lineCol == 1 || lineCol == 2)
						{
							float newX;
							if (c == 0)
							{
								newX = lineCol == 1 && Random.Range(0, 99) < 50 ? wallRight - 0.5f - 1: wallRight - 0.5f;
							} else if (c == 1)
							{
								newX = wallRight - 0.5f;
							} else if (c == 2)
							{
								newX = wallLeft + 0.5f;
							} else
							{
								newX = lineCol == 2 && Random.Range(0, 99) < 50 ? wallLeft + 0.5f + 1: wallLeft + 0.5f;
							}
							newBegin.x = newX;
							newTarget.x = newX;
							arrLandRow[r][(int)(newX - wallLeft)].SetPoint(pointType, newBegin, newTarget);
						}
					}
				
				}
				
				// Carves the spring lanes. For a spring in row 30, column c, with
				// SpringDistanceNext 2, springLastR is 33. Rows 30 and 32 become LINE across all
				// four columns, rows 33 and 34 become LINE in column c, and row 35 is LINE from c
				// to the path column found in row 36.
				int newSR = (int)springPointBegin.z;
				int springLastR = newSR + 3;
				int springDistance = arrLandRow[newSR][(int)(springPointBegin.x - wallLeft)].SpringDistanceNext;
				int nextLineCol = 0;
				for (int c2 = 0; c2 < 4; c2++)
				{
					arrLandRow[newSR][c2].type = SquareFlag.SquareType.LINE;
					arrLandRow[newSR + 2][c2].type = SquareFlag.SquareType.LINE;

				}
				// Picks the first non-empty column left of c, otherwise the rightmost non-empty
				// column; it stays 0 when that row is empty.
				for (int c2 = 0; c2 < 4; c2++)
				{
					if (arrLandRow[springLastR + springDistance + 1][c2].type != SquareFlag.SquareType.NONE)
					{
						nextLineCol = c2;
						if (c2 < c)
						{
							break;
						}
					}
				}
				int minC = Mathf.Min(c, nextLineCol);
				int maxC = Mathf.Max(c, nextLineCol);
				for (int c2 = minC; c2 <= maxC; c2++)
				{
					arrLandRow[springLastR + springDistance][c2].type = SquareFlag.SquareType.LINE;
				}
				for (int r2 = 0; r2 < springDistance; r2++)
				{
					arrLandRow[springLastR + r2][c].type = SquareFlag.SquareType.LINE;
				}
			}
			isInSpring = false;
		}
	}

	/// <summary>
	/// Drops at most one stale head entry from each list per call, so the lists trail the player
	/// gradually. Path squares and arrows are tested by their begin z, holes by their exit z. The
	/// coin and branch region lists are never emptied, because CheckCreateCoin reads the last coin
	/// region.
	/// </summary>
	private void RemoveFirstArray(float zMaxRemove)
	{
		if (arrLineLand.Count > 0)
		{
			if (arrLineLand[0].Center.z < zMaxRemove)
			{
				arrLineLand.RemoveAt(0);
			}
		}

		if (listHolePoint.Count > 0)
		{
			if (listHolePoint[0].Value.z < zMaxRemove)
			{
				listHolePoint.RemoveAt(0);
			}
		}

		if (listArrowPoint.Count > 0)
		{
			if (listArrowPoint[0].Key.z < zMaxRemove)
			{
				listArrowPoint.RemoveAt(0);
			}
		}

		if (listCoinZRegion.Count > 1)
		{
			if (listCoinZRegion[0].Value < zMaxRemove)
			{
				listCoinZRegion.RemoveAt(0);
			}
		}

		if (listBranchRegion.Count > 1)
		{
			if (listBranchRegion[0].Value < zMaxRemove)
			{
				listBranchRegion.RemoveAt(0);
			}
		}
	}

	/// <summary>
	/// Appends rowNew rows, grows the path until its newest square reaches the last row, and pushes
	/// the new squares into the cells. Rows up to Config.freeRowCount are pre-filled as a straight
	/// start in the player's column, or as the tutorial shape.
	/// </summary>
	private void PrepareAray(int rowNew)
	{
		int lastRow = arrLandRow.Count;
		for (int r = 0; r < rowNew; r++)
		{
			Vector3 posSquare = Vector3.zero;
			posSquare.x = wallLeft + 0.5f;
			posSquare.y = Global.ENEMY_POS_Y;
			posSquare.z = lastRow + r + 0.5f;
			List<SquareFlag> rowLand = new List<SquareFlag>();

			for (int c = 0; c < 4; c++)
			{
				SquareFlag sq = new SquareFlag();
				sq.Center = posSquare;
				// arrLandRow.Count is the index of the row being built, so rows 0 to freeRowCount
				// inclusive are pre-filled.
				if (arrLandRow.Count <= Config.freeRowCount)
				{
					int playerCol = (int)(playerScript.transform.position.x - wallLeft);
					if (menuCtrl.IsPrepareShowTutor)
					{
						// With the player at z 1.5, lastTutor is 3. Rows 0 to 4 use the player's
						// column, row 5 runs from that column to column 3 with the cells right of
						// the player marked RIGHT, and later free rows use column 3.
						int lastTutor = (int)playerScript.transform.position.z + 2;
						if ((arrLandRow.Count < lastTutor + 2 && c == playerCol) ||
							(arrLandRow.Count == lastTutor + 2 && c >= playerCol) || (
								arrLandRow.Count >= lastTutor + 2 && c == 3))
						{
							sq.type = SquareFlag.SquareType.LINE;
							if (arrLandRow.Count == lastTutor + 2 && c > playerCol)
							{
								sq.direct = SquareFlag.Direct.RIGHT;
							}
						}
					} else if (c == playerCol)
					{
						sq.type = SquareFlag.SquareType.LINE;
					}

				}
				rowLand.Add(sq);
				posSquare.x += 1;
			}
			arrLandRow.Add(rowLand);
		}
		// CreateLineLand can add more than one square per call (extents, branches), so the loop
		// checks the newest square each time.
		do
		{
			CreateLineLand();
		} while (arrLineLand[arrLineLand.Count - 1].MinZ < arrLandRow.Count - 1);

		// Starts at the square pushed last time, so a square that lay past the rows then is placed
		// once its row exists; cells already typed are skipped.
		for (int i = lastLinePush; i < arrLineLand.Count; i++)
		{
			SquareFlag sq = arrLineLand[i];
			PushToRowLand(sq, SquareFlag.SquareType.LINE);
		}

		lastLinePush = arrLineLand.Count - 1;

	}

	/// <summary>
	/// Starts a hole-then-spring pass once at least newrow rows lie beyond lastShowIdx and no pass
	/// is pending. The target z values are moved to just before lastShowIdx, so the scans skip
	/// shown rows. For example, lastShowIdx 43 puts them at 42, and holes then start only on
	/// squares beyond z 47.
	/// </summary>
	void PreparePointFlag(int newrow)
	{
		if (arrLandRow.Count - lastShowIdx >= newrow)
		{
			if (!waitPointFlag)
			{
				float zChangeIndex = Mathf.Max(lastShowIdx - 1, 0);
				arrowPointTarget.z = zChangeIndex;
				springPointTarget.z = zChangeIndex;
				holePointTarget.z = zChangeIndex;
				// During Awake the pass finishes inside StartCoroutine and ShowObject would clear
				// the flag at once, so it is set only for later passes.
				if (doneAwake)
				{
					waitPointFlag = true;
				}
				StartCoroutine(CheckCreateHole());
			}
		}
	}

	/// <summary>
	/// Called at the end of CheckCreateSpring. It writes the arrow and hole records back into the
	/// cells, hands the rows to the enemy generator, spawns pooled coins and point flags for rows
	/// lastShowIdx to end, advances lastShowIdx and releases waitPointFlag. Its first run also sets
	/// doneAwake, after which the coroutines yield between frames.
	/// </summary>
	private void ShowObject()
	{
		// The last 7 rows are kept back from display because later passes may still change them.
		int end = arrLandRow.Count - 6 - 1;
		SetPointFlag(lastShowIdx);
		enemiesGeneratorCtrl.AddEnemies(arrLandRow, lastShowIdx, end);
		for (int r = lastShowIdx; r < end; r++)
		{
			foreach (SquareFlag sq in arrLandRow[r])
			{
				if (sq.type == SquareFlag.SquareType.COIN) MakeCoin(sq.Center);
				if (sq.hasArrow || sq.hasHole || sq.hasSpring || sq.hasMask) CreateFlag(sq.Center, sq.PointTarget, sq.PointType);
			}
		}
		lastShowIdx = end;
		waitPointFlag = false;
		if (!doneAwake)
		{
			doneAwake = true;
		}
	}

	private void UpdateLand()
	{

		// Once the player is within 30 rows of lastShowIdx and no pass is running, stale entries
		// behind the player are trimmed and five rows are appended. Rows are therefore not
		// appended while a pass is walking the lists.
		float zPlayer = playerScript.transform.position.z;
		if (zPlayer > lastShowIdx - 30 && !waitPointFlag)
		{
			// remove array from behind
			RemoveFirstArray(zPlayer);
			PrepareAray(5);
		}
		PreparePointFlag(50);


		Vector3 boundLand = GetBound(land1).size;
		// When the front tile's origin falls behind the player, the rear tile jumps two tile
		// lengths ahead and the references swap, so two tiles keep covering the ground ahead.
		if (land2.transform.position.z < zPlayer)
		{
			land1.transform.position += Vector3.forward * boundLand.z * 2;
			GameObject temp = land1;
			land1 = land2;
			land2 = temp;
		}
	}

	/// <summary>
	/// Writes the arrow and hole records into the cells their current coordinates address, so
	/// records shifted by UpdateIndex mark the right cells before display. Records at or before
	/// begin are skipped. A target x greater than the begin x gives ARROW_RIGHT. A hole's exit cell
	/// gets the exit position as both its point and its target.
	/// </summary>
	private void SetPointFlag(int begin)
	{
		for (int c = 0; c < listArrowPoint.Count; c++)
		{
			var it = listArrowPoint[c];
			if (it.Key.z > begin)
			{


				arrLandRow[(int)it.Key.z][(int)(it.Key.x - wallLeft)].SetPoint(
					it.Value.x > it.Key.x ? PointFlag.PointType.ARROW_RIGHT : PointFlag.PointType.ARROW_LEFT,
					it.Key,
					it.Value);
			}
		}

		for (int c = 0; c < listHolePoint.Count; c++)
		{
			var it = listHolePoint[c];
			if (it.Value.z > begin)
			{
				arrLandRow[(int)it.Key.z][(int)(it.Key.x - wallLeft)].SetPoint(PointFlag.PointType.HOLE, it.Key, it.Value);
				arrLandRow[(int)it.Value.z][(int)(it.Value.x - wallLeft)].SetPoint(PointFlag.PointType.HOLE, it.Value, it.Value);

			}
		}
	}

	/// <summary>
	/// Returns path tuning for groupType. Group 0 goes straight 80% of the time and must turn after
	/// 4 straight squares. Group 1 goes straight 50% of the time, also with a forced turn after 4.
	/// Any other group goes straight 50% of the time and must turn after 2.
	/// </summary>
	private void MakeGroupVariable(ref int direct_straight_percent, ref int direct_same_max, ref int extent_z_1, ref int extent_z_2, ref int extent_z_1_percent)
	{
		if (groupType == 0)
		{
			direct_straight_percent = 80;
			direct_same_max = 5;
			extent_z_1 = 1;
			extent_z_2 = 1;
			extent_z_1_percent = 50;

		} else if (groupType == 1)
		{
			direct_straight_percent = 50;
			direct_same_max = 5;
			extent_z_1 = 1;
			extent_z_2 = 1;
			extent_z_1_percent = 50;
		} else
		{
			direct_straight_percent = 50;
			direct_same_max = 2;
			extent_z_1 = 1;
			extent_z_2 = 1;
			extent_z_1_percent = 100;
		}
	}

	private bool InLevel(int type)
	{
		for (int i = 0; i < pointTypeLevel.Count; i++)
		{
			if (pointTypeLevel[i] == type)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Chooses a point kind from pointInit that differs from type. With two candidates it returns
	/// the other one; with pointInit empty it returns type unchanged.
	/// </summary>
	private int MakeTypeLevel(int type)
	{
		List<int> pointInit = new List<int>(){};
		if (pointInit.Count == 0)
		{
			return type;
		} else if (pointInit.Count == 1)
		{
			return pointInit[0];
		} else if (pointInit.Count == 2)
		{
			if (type == pointInit[0] || type == pointInit[1])
			{
				return type == pointInit[0] ? pointInit[1] : pointInit[0];
			}
		}
		int setType = 0;
		do {
			int randomId = UnityEngine.Random.Range(0, pointInit.Count);
			setType = pointInit[randomId];
		} while (setType == type);
		return setType;
	}

	/// <summary>
	/// With three or more candidates it draws 1, 2 or 3 at about equal odds until the result
	/// differs from both inputs.
	/// </summary>
	private int MakeTypeLevel(int type1, int type2)
	{
		List<int> pointInit = new List<int>(){};
		if (pointInit.Count == 0)
		{
			return type1;
		} else if (pointInit.Count == 1)
		{
			return pointInit[0];
		} else if (pointInit.Count == 2)
		{
			if (type1 == pointInit[0] || type2 == pointInit[0])
			{
				return pointInit[1];
			} else
			{
				return pointInit[0];
			}
		}
		int setType = 0;
		do {
			int random100 = UnityEngine.Random.Range(0, 99);
			setType = random100 < 33 ? 1 : random100 < 66 ? 2 : 3;
		} while (setType == type1 || setType == type2);
		return setType;
	}

	/// <summary>
	/// Adds a second point kind once the path reaches z 75 and a third at z 125, never more than
	/// three. The new kind's target z is set to the current z, so its placement scans begin only
	/// past this row.
	/// </summary>
	private void CheckLevelUp(float z)
	{
		if (pointTypeLevel.Count == 3)
		{
			return;
		}
		if (pointTypeLevel.Count == 2 && z >= 125)
		{
			pointTypeLevel.Add(MakeTypeLevel(pointTypeLevel[0], pointTypeLevel[1]));
			switch (pointTypeLevel[2])
			{
			case 1:
				arrowPointTarget.z = z;
				break;
			case 2:
				holePointTarget.z = z;
				break;
			case 3:
				springPointTarget.z = z;
				break;
			default:
				break;
			}
		} else if (pointTypeLevel.Count == 1 && z >= 75)
		{
			pointTypeLevel.Add(MakeTypeLevel(pointTypeLevel[0]));
			switch (pointTypeLevel[1])
			{
			case 1:
				arrowPointTarget.z = z;
				break;
			case 2:
				holePointTarget.z = z;
				break;
			case 3:
				springPointTarget.z = z;
				break;
			default:
				break;
			}
		}
	}

	/// <summary>
	/// Appends the next path square, sometimes after an extra extent square, and updates the turn
	/// state. A straight square moves z by 1; a LEFT or RIGHT square moves x by 1 in the same row.
	/// Afterwards it may lay out a branch, and it lets CheckCreateArrow act on the new square.
	/// </summary>
	private void CreateLineLand()
	{
		SquareFlag.Direct nextDirect;

		

		SquareFlag lastLine = new SquareFlag();

		if (arrLineLand.Count > 0)
		{
			lastLine = arrLineLand[arrLineLand.Count - 1];
		} else
		{
			// leftRight is 2 in the tutorial, which puts the first square in column 3 to meet the
			// tutorial strip; otherwise it is ±1 with the matching direction.
			int leftRight = menuCtrl.IsPrepareShowTutor ? 2 : UnityEngine.Random.Range(0, 99) < 50 ? 1 : -1;
			lastDirect = menuCtrl.IsPrepareShowTutor ? SquareFlag.Direct.STRAIGHT : leftRight == 1 ? SquareFlag.Direct.RIGHT : SquareFlag.Direct.LEFT;
			lastDirect2 = SquareFlag.Direct.STRAIGHT;

			lineDirectCount = menuCtrl.IsPrepareShowTutor ? 5 : 0;

			lastLine = new SquareFlag() { 
				Center = new Vector3(playerScript.transform.position.x + leftRight, 0.5f, Config.freeRowCount + 0.5f),
				direct = lastDirect
			};
			arrLineLand.Add(lastLine);
		}

		CheckLevelUp(lastLine.Center.z);

		if (groupNumRow <= 0)
		{
			// After the starting group, groups alternate between 1 (30 to 34 straight squares) and
			// 2 (10 to 14).
			groupType = groupType == 1 ? 2 : 1;
			groupNumRow = groupType == 2 ? UnityEngine.Random.Range(10, 15) : UnityEngine.Random.Range(30, 35);
		}

		int direct_straight_percent = 0;
		int direct_same_max = 0;
		int extent_z_1 = 0;
		int extent_z_2 = 0;
		int extent_z_1_percent = 0;
		MakeGroupVariable(ref direct_straight_percent, ref direct_same_max, ref extent_z_1, ref extent_z_2, ref extent_z_1_percent);
		int percentType = UnityEngine.Random.Range(0, 99);

		// One straight square after a turn: go straight, or turn again the way lastDirect2 went,
		// but only when there is a free column on both sides.
		if (lineDirectCount == 1)
		{
			if (lastLine.MinX - 1 > wallLeft && lastLine.MaxX + 1 < wallRight)
			{
				if (lastDirect2 == SquareFlag.Direct.LEFT)
				{
					nextDirect = percentType < direct_straight_percent ? SquareFlag.Direct.STRAIGHT : SquareFlag.Direct.LEFT;
				} else
				{
					nextDirect = percentType < direct_straight_percent ? SquareFlag.Direct.STRAIGHT : SquareFlag.Direct.RIGHT;
				}
			} else
			{
				nextDirect = SquareFlag.Direct.STRAIGHT;
			}
		} else if (lineDirectCount < direct_same_max - 1)
		{
			if (lastDirect == SquareFlag.Direct.LEFT)
			{
				nextDirect = percentType < direct_straight_percent ? SquareFlag.Direct.STRAIGHT : SquareFlag.Direct.LEFT;
			} else if (lastDirect == SquareFlag.Direct.RIGHT)
			{
				nextDirect = percentType < direct_straight_percent ? SquareFlag.Direct.STRAIGHT : SquareFlag.Direct.RIGHT;
			} else
			{
				nextDirect = percentType < direct_straight_percent ? SquareFlag.Direct.STRAIGHT : percentType < direct_straight_percent + (99 - direct_straight_percent) / 2f ? SquareFlag.Direct.RIGHT : SquareFlag.Direct.LEFT;
			}
			// A turn that would cross a wall is turned into straight.
			if (nextDirect == SquareFlag.Direct.LEFT && lastLine.MinX - 1 < wallLeft || (nextDirect == SquareFlag.Direct.RIGHT && lastLine.MaxX + 1 > wallRight))
			{
				nextDirect = SquareFlag.Direct.STRAIGHT;
			}
			if (!isBranch && branchRowCount > 0)
			{
				// After a branch ends, the run is set to its maximum so the next square must turn.
				lineDirectCount = direct_same_max;
				branchRowCount = 0;
			}

		} else
		{
			// The run has reached its limit, so a turn is forced: away from a wall that is next to
			// the path, otherwise 50/50.
			if (lastLine.MinX - 1 <= wallLeft)
			{
				nextDirect = SquareFlag.Direct.RIGHT;
			} else if (lastLine.MaxX + 1 >= wallRight)
			{
				nextDirect = SquareFlag.Direct.LEFT;
			} else
			{
				nextDirect = percentType < 50 ? SquareFlag.Direct.LEFT : SquareFlag.Direct.RIGHT;
			}
			
		}

		// While a branch is open, the next square is steered to meet it. The probe looks one step
		// ahead in the candidate direction and, when it hits a branch square, replaces nextDirect.
		// With no free column on either side, the path goes straight.
		if (isBranch)
		{
			
			if (lastLine.MinX - 1 >= wallLeft && lastLine.MaxX + 1 <= wallRight)
			{
				// The lambda captures the local nextDirect, so its assignment changes the value
				// used below.
				NearBranch setNearBranch = (t, dir) => {
					for (int j = 0; j < arrLineLand_branch.Count; j++)
					{
						if (t == arrLineLand_branch[j].Center)
						{
							nextDirect = dir;
							break;
						}
					}
				};
				if (lastDirect_branch == SquareFlag.Direct.LEFT)
				{
					Vector3 posCheck = lastLine.Center;
					if (nextDirect == SquareFlag.Direct.LEFT)
					{
						posCheck.z += 1;
						setNearBranch(posCheck, SquareFlag.Direct.STRAIGHT);
					} else
					{
						if (nextDirect == SquareFlag.Direct.RIGHT)
						{
							posCheck.x += 1;
						} else if (nextDirect == SquareFlag.Direct.STRAIGHT)
						{
							posCheck.x += 1;
							posCheck.z += 1;
						}
						setNearBranch(posCheck, SquareFlag.Direct.LEFT);
					}
				} else if (lastDirect_branch == SquareFlag.Direct.RIGHT)
				{
					Vector3 posCheck2 = lastLine.Center;
					if (nextDirect == SquareFlag.Direct.RIGHT)
					{
						setNearBranch(posCheck2, SquareFlag.Direct.STRAIGHT);
					} else
					{
						if (nextDirect == SquareFlag.Direct.LEFT)
						{
							posCheck2.x -= 1;
						} else
						{
							posCheck2.x -= 1;
							posCheck2.z += 1;
						}
						setNearBranch(posCheck2, SquareFlag.Direct.RIGHT);
					} 
				}
			} else
			{
				nextDirect = SquareFlag.Direct.STRAIGHT;
			}
		}
		SquareFlag squareNew = new SquareFlag();

		if (nextDirect != SquareFlag.Direct.STRAIGHT && lineDirectCount > 1)
		{
			if (Random.Range(0, 99) < extent_z_1_percent)
			{
				extent = extent_z_1;
			} else
			{
				extent = extent_z_2;
			}
			if (extent > 1)
			{
				Vector3 extentNext = lastLine.Center;
				extentNext.z += 1;
				lastLine = new SquareFlag() {
					Center = extentNext,
					direct = SquareFlag.Direct.STRAIGHT,
				};
				arrLineLand.Add(lastLine);
				CheckCreateCoin(lastLine, false);
			}
		}
		if (nextDirect == SquareFlag.Direct.STRAIGHT)
		{

			lineDirectCount++;

			// A finished branch is cleared here, and the straight run restarts at 1.
			if (!isBranch && arrLineLand_branch.Count > 0)
			{
				
				lineDirectCount = 1;
				arrLineLand_branch.RemoveRange(0, arrLineLand_branch.Count);
			}


			extent = 1;
			groupNumRow--;

			squareNew.Center = new Vector3(lastLine.Center.x, 0.5f, lastLine.Center.z + 1);
			squareNew.IsExtent = false;

		} else if (nextDirect == SquareFlag.Direct.LEFT)
		{
			lineDirectCount = 0;
			squareNew.Center = new Vector3(lastLine.Center.x - 1, 0.5f, lastLine.Center.z);
			squareNew.IsExtent = extent > 1;

		} else
		{
			lineDirectCount = 0;
			squareNew.Center = new Vector3(lastLine.Center.x + 1, 0.5f, lastLine.Center.z);
			squareNew.IsExtent = extent > 1;

		}
		lastDirect2 = lastDirect;
		lastDirect = nextDirect;
		squareNew.direct = nextDirect;
		arrLineLand.Add(squareNew);
		CheckCreateCoin(squareNew, false);
		if (isBranch)
		{
			// The branch ends when the path passes its last square or lands on one of its squares.
			// On a match at index 2 or later, the branch squares from that point on are dropped
			// because the path covers them. The remaining branch squares are then stamped as COIN.
			if (squareNew.MinZ > arrLineLand_branch[arrLineLand_branch.Count - 1].Center.z)
			{
				isBranch = false;
			} else
			{
				// remove equal line in branch
				for (int i = 0; i < arrLineLand_branch.Count; i++)
				{
					SquareFlag branch = arrLineLand_branch[i];
					if (squareNew.Center == branch.Center)
					{
						isBranch = false;
						if (i > 1)
						{
							arrLineLand_branch.RemoveRange(i, arrLineLand_branch.Count - i);
						}
						break;
					}
				}
			}
			if (!isBranch)
			{
				for (int i = 0; i < arrLineLand_branch.Count; i++)
				{

					PushToRowLand(arrLineLand_branch[i], SquareFlag.SquareType.COIN);
				}
				lineDirectCount = 1;
				lastDirect = lastDirect_branch;
				lastDirect2 = lastDirect;
			}
		}
		// A branch heads right when the new square is beside the left wall, otherwise left.
		SquareFlag.Direct directToCheck = squareNew.MinX - 1 <= wallLeft ? SquareFlag.Direct.RIGHT : SquareFlag.Direct.LEFT;
		if (!isBranch && lineDirectCount > 1 && lastDirect2 == SquareFlag.Direct.STRAIGHT)
		{
			if (directToCheck == lastDirect_branch && lastDirect_branch != SquareFlag.Direct.STRAIGHT || lastDirect_branch == SquareFlag.Direct.STRAIGHT)
			{
				if (branchRowCount <= 0 && arrLineLand_branch.Count == 0)
				{
					
					isBranch = UnityEngine.Random.Range(0, 99) < 0;
					if (isBranch)
					{
						// Builds the branch. A horizontal run goes from this square toward
						// directToCheck until it is beside the wall; at 70%, its last square is
						// dropped so the branch climbs one column in. Then come branchRowCount - 1
						// rows upward, with 80% zigzag steps at least two rows apart and none at
						// the end. A run back the other way follows. Its z range is recorded for
						// IsInRegion.
						posBranch = squareNew.Center;
						Vector3 next = squareNew.Center;
						branchRowCount = Random.Range(3, 6);
						do
						{
							
							next.x += directToCheck == SquareFlag.Direct.LEFT ? -1 : 1;
							arrLineLand_branch.Add(new SquareFlag() { Center = next, direct = directToCheck });

						} while (next.x - 1 > wallLeft && next.x + 1 < wallRight);
						zBranchBegin = next.z;
						SquareFlag.Direct nextDirect_branch = directToCheck;
						int countLineStraight = 0;

						isInBranch = false;
						if (arrLineLand_branch.Count > 1 && UnityEngine.Random.Range(0, 99) < 70)
						{
							arrLineLand_branch.RemoveAt(arrLineLand_branch.Count - 1);
							next = arrLineLand_branch[arrLineLand_branch.Count - 1].Center;
							countLineStraight = -1;
							isInBranch = true;

						} else
						{
							nextDirect_branch = directToCheck == SquareFlag.Direct.LEFT ? SquareFlag.Direct.RIGHT : SquareFlag.Direct.LEFT;
						}
						for (int rBranch = 1; rBranch < branchRowCount; rBranch++)
						{
							next.z += 1;
							arrLineLand_branch.Add(new SquareFlag() { Center = next, direct = SquareFlag.Direct.STRAIGHT });
							if (rBranch - 1 > countLineStraight)
							{
								
								if (rBranch < branchRowCount - 2 || (rBranch < branchRowCount - 1 && nextDirect_branch != directToCheck))
								{
									if (UnityEngine.Random.Range(0, 99) < 80)
									{

									
										next.x += nextDirect_branch == SquareFlag.Direct.LEFT ? -1 : 1;
										arrLineLand_branch.Add(new SquareFlag() { Center = next, direct = nextDirect_branch });
										nextDirect_branch = nextDirect_branch == SquareFlag.Direct.LEFT ? SquareFlag.Direct.RIGHT : SquareFlag.Direct.LEFT;
										countLineStraight = rBranch;
									}
								}
							}
						}
						directToCheck = directToCheck == SquareFlag.Direct.LEFT ? SquareFlag.Direct.RIGHT : SquareFlag.Direct.LEFT;
						do
						{

							next.x += directToCheck == SquareFlag.Direct.LEFT ? -1 : 1;
							arrLineLand_branch.Add(new SquareFlag() { Center = next, direct = directToCheck });
						} while (next.x - 1 > wallLeft && next.x + 1 < wallRight);
						zBranchEnded = next.z;
						listBranchRegion.Add(new KeyValuePair<float, float>(zBranchBegin, zBranchEnded));

						lineDirectCount = 0;
						lastDirect_branch = directToCheck;
						lastDirect = directToCheck;
						lastDirect2 = lastDirect;
					}

				}
			}
		}
		CheckCreateArrow(squareNew, lastLine);

	}

	/// <summary>
	/// Takes a flag from the pool and sets it just above the ground; masks keep the given y. A hole
	/// flag whose target is in its own row is the exit cell, and it is marked with CheckedCollide.
	/// </summary>
	private void CreateFlag(Vector3 pos, Vector3 target, PointFlag.PointType type)
	{
		if (type != PointFlag.PointType.MASK)
		{
			pos.y = 0.055f;
		}
		GameObject flag = PoolCtrl.Instance.GetObject(EntityType.PointFlag);
		flag.transform.position = pos;
		PointFlag pointFlag = flag.GetComponent<PointFlag>();
		pointFlag.Prepare(type, target);
		if (type == PointFlag.PointType.HOLE && (int)target.z == (int)pos.z)
		{
			pointFlag.CheckedCollide();
		}
	}

	/// <summary>
	/// Works in two phases: while isInArrow it completes a pending arrow, otherwise it may start
	/// one. A pending arrow whose start lies in a coin run is dropped. At the branch start, it
	/// points across to the side the branch leaves by, one column in when the branch is inset.
	/// Otherwise it completes once the path runs straight again after moving sideways, pointing at
	/// the last square in the direction of the turn before.
	/// </summary>
	private void CheckCreateArrow(SquareFlag pos, SquareFlag last)
	{
		
		if (isInArrow)
		{
			
			if (IsInRegion(listCoinZRegion, arrowPointBegin.z))
			{
				isInArrow = false;
				return;
			}

			if (arrowPointBegin.z == zBranchBegin)
			{
				if (lastDirect_branch == SquareFlag.Direct.LEFT)
				{
					arrowPointTarget = arrowPointBegin;
					arrowPointTarget.x = isInBranch ? wallRight - 1.5f : wallRight - 0.5f;
					PushToRowLand(PointFlag.PointType.ARROW_RIGHT);

				} else
				{
					arrowPointTarget = arrowPointBegin;
					arrowPointTarget.x = isInBranch ? wallLeft + 1.5f : wallLeft + 0.5f;
					PushToRowLand(PointFlag.PointType.ARROW_LEFT);
					
				}
			} else if (lastDirect == SquareFlag.Direct.STRAIGHT)
			{
				if (Mathf.Abs(last.Center.x - arrowPointBegin.x) > 0)
				{
					if (lastDirect2 == SquareFlag.Direct.LEFT)
					{
						arrowPointTarget = last.Center;
						PushToRowLand(PointFlag.PointType.ARROW_LEFT);
					} else if (lastDirect2 == SquareFlag.Direct.RIGHT)
					{
						arrowPointTarget = last.Center;
						PushToRowLand(PointFlag.PointType.ARROW_RIGHT);
					}
				}
			}
			
		} else
		{
			// only 1 arrow every 1 line
			if (last.Center.z - arrowPointTarget.z > 1)
			{
				int percent = 0;
				if (last.Center.z >= 125)
				{
					percent = 0;
				} else if (last.Center.z >= 75)
				{
					percent = 0;
				} else if (last.Center.z >= 25)
				{
					percent = 0;
				}
				if (percent > 0 && InLevel(1))
				{
					isInArrow = !isBranch && lastDirect2 == SquareFlag.Direct.STRAIGHT && lastDirect != SquareFlag.Direct.STRAIGHT && last.Center.z > zBranchEnded || pos.Center == posBranch ? coinCount == 0 : false;
					if (isInArrow)
					{
						if (Random.Range(0, 99) < percent && arrowContinueCount < 2)
						{
							arrowContinueCount++;
							if (pos.Center == posBranch)
							{
								arrowPointBegin = pos.Center;
							} else
							{
								arrowPointBegin = last.Center;
							}
						} else
						{
							isInArrow = false;
							arrowContinueCount = 0;
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Walks the path for hole entries more than 5 rows past the last hole target, outside coin
	/// runs and branches. From an entry, it looks for a straight run of at least 4 squares that
	/// starts 3 or 4 rows ahead. The exit is the run's second square, possibly moved later while
	/// staying below entry z + 5. Once doneAwake is set it yields every few squares, and it always
	/// chains into CheckCreateSpring.
	/// </summary>
	IEnumerator CheckCreateHole()
	{
		for (int i = 0; i >= 0 && i < arrLineLand.Count; i++)
		{
			SquareFlag pos = arrLineLand[i];
			if (pos.Center.z > holePointTarget.z + 5)
			{
				int percent = 0;
				if (pos.Center.z >= 125)
				{
					percent = 0;
				} else if (pos.Center.z >= 75)
				{
					percent = 0;
				} else if (pos.Center.z >= 25)
				{
					percent = 0;
				}
				if (percent > 0 && InLevel(2))
				{
					if (Random.Range(0, 99) < percent)
					{



						if (!IsInRegion(listCoinZRegion, pos.Center.z))
						{
							if (!IsInRegion(listBranchRegion, pos.Center.z))
							{

								holePointBegin = pos.Center;
								int distanceFront = 2;
								int countLineStraight = 0;
								float xBegin = -5;
								int indexBegin = i;
								for (int j = i + 3 ; j < arrLineLand.Count - distanceFront; j++)
								{
									SquareFlag pos2 = arrLineLand[j];
									if (pos2.Center.z >= holePointBegin.z + 3)
									{
										if (countLineStraight == 0)
										{
											if (pos2.Center.z >= holePointBegin.z + 5)
											{
												break;
											}
											countLineStraight = 1;
											xBegin = pos2.Center.x;
											indexBegin = j;
										} else
										{
											if (pos2.Center.x == xBegin)
											{
												countLineStraight++;
											} else
											{
												// 1 + distanceFront + 1 is 4 squares in the same
												// column.
												if (countLineStraight >= 1 + distanceFront + 1)
												{
													int targetIndex = indexBegin + 1;
													if (countLineStraight > 1 + distanceFront + 1)
													{
														int max = targetIndex;
														for (int k = 1; k <= 2 && k <= countLineStraight - 1 + distanceFront + 1; k++)
														{
															if (arrLineLand[targetIndex + k].Center.z < holePointBegin.z + 5)
															{
																max = targetIndex + k;
															}
														}
														if (max > targetIndex)
														{
															targetIndex = UnityEngine.Random.Range(targetIndex, max);
														}

													}
													isInHole = true;
													if (!IsInRegion(listCoinZRegion, arrLineLand[targetIndex].Center.z)
														&& !IsInRegion(listBranchRegion, arrLineLand[targetIndex].Center.z))
													{
														holePointTarget = arrLineLand[targetIndex].Center;
														// CheckPointInRegion must return 1 for the hole to
														// be kept, and it also removes arrows near the hole.
														// On any other result, the scan resumes from the
														// target.
														if (CheckPointInRegion(holePointBegin, holePointTarget) == 1)
														{
															PushToRowLand(PointFlag.PointType.HOLE);
															listHolePoint.Add(new KeyValuePair<Vector3, Vector3>(holePointBegin, holePointTarget));
															// Skips past the exit: i becomes targetIndex + 6,
															// and the loop's increment makes the next square
															// targetIndex + 7.
															i = targetIndex + 5 + distanceFront - 1;
														} else
														{
															i = targetIndex;
															isInHole = false;
														}
														if (doneAwake)
														{
															yield return null;
														}
													} else
													{
														i = targetIndex;
														isInHole = false;
													}
													break;

												}
												countLineStraight = 0;
											}
										}
										if (i % 5 == 0 && doneAwake)
										{
											yield return null;
										}
									}
								}
							}
						}

					}
				}
				if (i % 5 == 0 && doneAwake)
				{
					yield return null;
				}
			}
		}

		StartCoroutine(CheckCreateSpring());
		yield return null;
	}

	/// <summary>
	/// Walks the path for spring spots more than 5 rows past the last spring target, outside coin
	/// runs and branches. It makes room by inserting length empty rows after the launch row, 5 rows
	/// for each of its 1 or 2 springs. It then places each spring 3 rows past its launch, with
	/// PushToRowLand carving the lanes. It ends by calling ShowObject.
	/// </summary>
	IEnumerator CheckCreateSpring()
	{
		for (int i = 0; i >= 0 && i < arrLineLand.Count - 3; i++)
		{
			SquareFlag pos = arrLineLand[i];
			if (pos.Center.z > springPointTarget.z + 5)
			{
				int percent = 0;


				if (pos.Center.z >= 125)
				{
					percent = 0;
				} else if (pos.Center.z >= 75)
				{
					percent = 0;
				} else if (pos.Center.z >= 25)
				{
					percent = 0;
				}
				if (percent > 0 && InLevel(3))
				{
					if (pos.MinZ < arrLandRow.Count - 2)
					{
						if (Random.Range(0, 99) < percent)
						{

							if (!IsInRegion(listCoinZRegion, pos.Center.z))
							{
								if (!IsInRegion(listBranchRegion, pos.Center.z))
								{

									// The first three springs need path cells in the two rows
									// before the launch square in its own column.
									bool blocked = springFirstCount < 3
										&& (arrLandRow[(int)pos.Center.z - 1][(int)(pos.Center.x - wallLeft)].type == SquareFlag.SquareType.NONE
											|| arrLandRow[(int)pos.Center.z - 2][(int)(pos.Center.x - wallLeft)].type == SquareFlag.SquareType.NONE);
									if (!blocked)
									{
										springPointBegin = pos.Center;
										if (springFirstCount >= 3)
										{
											// From the fourth spring on, a launch column whose
											// previous row is occupied moves to one of columns 0
											// to 2, other than its current one.
											if (arrLandRow[(int)springPointBegin.z - 1][(int)(springPointBegin.x - wallLeft)].type != SquareFlag.SquareType.NONE)
											{
												float oldX = springPointBegin.x;
												do 
												{
													springPointBegin.x = UnityEngine.Random.Range(0, 3) + wallLeft + 0.5f;
												} while (springPointBegin.x == oldX);
											}
										}

										springNum = UnityEngine.Random.Range(1, 3);
										int length = 0;
										List<int> listDistance = new List<int>();
										for (int j = 0; j < springNum; j++)
										{
											int springDistance = UnityEngine.Random.Range(2, 2);							
											listDistance.Add(springDistance);
											length += 3 + springDistance;
										}

										isInSpring = true;
										// Result 2 lets the spring go ahead; CheckPointInRegion
										// has already removed the conflicting arrows and holes.
										if (CheckPointInRegion(springPointBegin, springPointBegin) == 2)
										{
											int index = (int)springPointBegin.z;
											// UpdateIndex runs before the insert, so it shifts
											// only the rows that already existed. For example, a
											// single spring launched at row 30 shifts rows 31 and
											// later by 5, then new rows 31 to 35 are inserted.
											UpdateIndex(index, length);
											for (int r = 1; r <= length; r++)
											{
												List<SquareFlag> rowInsert = new List<SquareFlag>();
												Vector3 pos3 = new Vector3(wallLeft + 0.5f, Global.ENEMY_POS_Y, r + index + 0.5f);
												for (int c = 0; c < 4; c++)
												{
													rowInsert.Add(new SquareFlag(){Center = pos3});
													pos3.x += 1;

												}
												arrLandRow.Insert(r + index, rowInsert);
											}
											for (int j = 0; j < springNum; j++)
											{
												springPointTarget = springPointBegin;
												springPointTarget.z = springPointBegin.z + 3;
												arrLandRow[(int)springPointBegin.z][(int)(springPointBegin.x - wallLeft)].SpringDistanceNext = listDistance[j];
												PushToRowLand(PointFlag.PointType.SPRING);
												if (springFirstCount < 3)
												{
													springFirstCount++;
												}
												springPointBegin = springPointTarget;
												springPointBegin.z += listDistance[j];
												if (springFirstCount >= 3)
												{
													float oldX = springPointBegin.x;
													do 
													{
														springPointBegin.x = UnityEngine.Random.Range(0, 3) + wallLeft + 0.5f;
													} while (springPointBegin.x == oldX);
												}
												isInSpring = false;
											
											}
											// Moves the scan past the inserted rows.
											i += length;
										} else
										{
											isInSpring = false;
										}
									}
							
								}
							}

						}
					}
				}
				if (i % 5 == 0 && doneAwake)
				{
					yield return null;
				}
			}
		}
		ShowObject();
		yield return null;
	}

	/// <summary>
	/// Shifts by length every record that lies after row index: the cells of later rows, those of
	/// the last five path squares that lie later, coin and branch ranges starting later, holes
	/// ending later, and arrows starting later.
	/// </summary>
	private void UpdateIndex(int index, int length)
	{
		int pos = index + 1;
		// account for new array
		for (int r = pos; r < arrLandRow.Count; r++)
		{
			for (int c = 0; c < 4; c++)
			{
				arrLandRow[r][c].UpdateIndex(length);
			}
		}

		for (int i = arrLineLand.Count - 5; i < arrLineLand.Count; i++)
		{
			if (arrLineLand[i].Center.z > pos)
			{
				arrLineLand[i].UpdateIndex(length);
			}
		}

		for (int i = 0; i < listCoinZRegion.Count; i++)
		{
			if (listCoinZRegion[i].Key > pos)
			{
				var it = listCoinZRegion[i];
				listCoinZRegion[i] = new KeyValuePair<float, float>(it.Key + length, it.Value + length);
			}
		}

		for (int i = 0; i < listBranchRegion.Count; i++)
		{
			if (listBranchRegion[i].Key > pos)
			{
				var it = listBranchRegion[i]; 
				listBranchRegion[i] = new KeyValuePair<float, float>(it.Key + length, it.Value + length);
			}
		}

		for (int i = 0; i < listHolePoint.Count; i++)
		{
			if (listHolePoint[i].Value.z > pos)
			{
				var it = listHolePoint[i];
				listHolePoint[i] = new KeyValuePair<Vector3, Vector3>(
					it.Key + new Vector3(0, 0, length), it.Value + new Vector3(0, 0, length));
			}
		}

		for (int i = 0; i < listArrowPoint.Count; i++)
		{
			if (listArrowPoint[i].Key.z > pos)
			{
				var it = listArrowPoint[i];
				listArrowPoint[i] = new KeyValuePair<Vector3, Vector3>(
					it.Key + new Vector3(0, 0, length), it.Value + new Vector3(0, 0, length));
			}
		}
	}

	/// <summary>
	/// Scans path squares past the current mask for a new mask start. It needs mask kind 4 enabled
	/// and CheckPointInRegion returning 3; a new mask covers 5 to 14 rows from that square.
	/// </summary>
	private void CheckCreateMask()
	{
		for (int i = (int)maskPointBegin.z + maskLength; i >= 0 && i < arrLineLand.Count - 5; i++)
		{
			SquareFlag pos = arrLineLand[i];
			int percent = 0;
			int start = 0;
			if (pos.Center.z >= 125)
			{
				percent = 3;
				start = 0;
			} else if (pos.Center.z >= 75)
			{
				percent = 2;
				start = 0;
			} else if (pos.Center.z >= 25)
			{
				percent = 1;
				start = 0;
			}
			if (percent > 0 && InLevel(4) && CheckPointInRegion(maskPointBegin, maskPointBegin + new Vector3(0, 0, maskLength)) == 3)
			{
				if (pos.Center.z > maskPointBegin.z + maskLength + 5 && Random.Range(0, 99) < start)
				{
					maskLength = UnityEngine.Random.Range(5, 15);
					maskPointBegin = pos.Center;
					PushToRowLand(PointFlag.PointType.MASK);
				}
			}
		}
	}

	/// <summary>
	/// Removes the listed hole or arrow records. The indices are sorted largest first so each
	/// RemoveAt leaves the remaining indices valid. Flag objects are matched by z and point type,
	/// so every flag of that kind in the same row is destroyed, and the cells' has-flags are
	/// cleared.
	/// </summary>
	private void RemovePoint(List<int> list, PointFlag.PointType type)
	{
		list.Sort(delegate(int u, int v) {
			return v - u;
		});
		GameObject[] arrObject = GameObject.FindGameObjectsWithTag("FlagPoint");
		for (int i = 0; i < list.Count; i++)
		{
			if (type == PointFlag.PointType.HOLE)
			{
				KeyValuePair<Vector3, Vector3> active = listHolePoint[list[i]];
				for (int j = arrObject.Length - 1; j >= 0; j--)
				{
					GameObject item = arrObject[j];
					if (item.transform.position.z == active.Key.z || item.transform.position.z == active.Value.z)
					{
						if (item.GetComponent<PointFlag>().GetPointType() == PointFlag.PointType.HOLE)
						{
							GameObject.DestroyObject(item);

						} 
					}
				}
				arrLandRow[(int)active.Key.z][(int)(active.Key.x - wallLeft)].hasHole = false;
				arrLandRow[(int)active.Value.z][(int)(active.Value.x - wallLeft)].hasHole = false;
				listHolePoint.RemoveAt(list[i]);
			} else if (type == PointFlag.PointType.ARROW_LEFT || type == PointFlag.PointType.ARROW_RIGHT)
			{
				for (int j = arrObject.Length - 1; j >= 0; j--)
				{
					GameObject item = arrObject[j];
					if (item.transform.position.z == listArrowPoint[list[i]].Key.z)
					{
						if (item.GetComponent<PointFlag>().GetPointType() == PointFlag.PointType.ARROW_LEFT || item.GetComponent<PointFlag>().GetPointType() == PointFlag.PointType.ARROW_RIGHT)
						{
							GameObject.DestroyObject(item);

						} 
					}
				}
				arrLandRow[(int)listArrowPoint[list[i]].Key.z][(int)(listArrowPoint[list[i]].Key.x - wallLeft)].hasArrow = false;
				listArrowPoint.RemoveAt(list[i]);
			}
		}
	}

	/// <summary>
	/// Collects conflicts around a candidate region, and Global.CheckPoint turns them into a result
	/// code. Arrows within 5 rows of either end count every time. Holes are checked only while a
	/// spring is in progress, and then only the last matching record. The switch removes records
	/// and clears in-progress flags by result; callers compare the result with their own code (hole
	/// 1, spring 2, mask 3).
	/// </summary>
	private int CheckPointInRegion(Vector3 regionBegin, Vector3 regionEnd)
	{
		bool failedArrow = false;
		bool failedHole = isInHole;
		bool failedSpring = isInSpring;
		bool failedMask = false;
		List<int> removeArrow = new List<int>();
		List<int> removeHole = new List<int>();
		for (int i = 0; i < listArrowPoint.Count; i++)
		{
			var it = listArrowPoint[i];
			if (it.Key.z >= regionBegin.z - 5)
			{
				if (it.Key.z <= regionEnd.z + 5)
				{
					failedArrow = true;
					removeArrow.Add(i);
				}
			}
		}

		if (failedSpring)
		{
			for (int i = listHolePoint.Count - 1; i >= 0; i--)
			{
				var it = listHolePoint[i];
				if ((it.Key.z <= regionBegin.z && it.Value.z >= regionEnd.z) 
					|| (it.Key.z == regionBegin.z || it.Key.z == regionEnd.z || it.Value.z == regionBegin.z || it.Value.z == regionEnd.z)
					|| (it.Key.z >= regionBegin.z - 5 && it.Key.z <= regionEnd.z + 5)
					|| (it.Value.z >= regionBegin.z - 5 && it.Value.z <= regionEnd.z + 5))
				{
					
					failedHole = true;
					removeHole.Add(i);
					break;
				}
			}
		}

		List<bool> lFailed = new List<bool> {
			failedArrow, failedHole, failedSpring, failedMask
		};
		int returnValue = Global.CheckPoint(lFailed);
		switch (returnValue)
		{
		case 0:
			RemovePoint(removeHole, PointFlag.PointType.HOLE);
			isInSpring = false;
			isInHole = false;
			break;
		case 1:
			RemovePoint(removeArrow, PointFlag.PointType.ARROW_LEFT);
			isInSpring = false;
			break;
		case 2:
			RemovePoint(removeArrow, PointFlag.PointType.ARROW_LEFT);
			RemovePoint(removeHole, PointFlag.PointType.HOLE);
			isInHole = false;
			break;
		case 3:
			RemovePoint(removeArrow, PointFlag.PointType.ARROW_LEFT);
			RemovePoint(removeHole, PointFlag.PointType.HOLE);
			isInSpring = false;
			isInHole = false;
			break;
		default:
			break;
			
		}
		return returnValue;
	}

	/// <summary>
	/// Both ends are inclusive, so the (0,0) seed entries match z 0.
	/// </summary>
	private bool IsInRegion(List<KeyValuePair<float, float>> list, float z)
	{
		for (int i = 0; i < list.Count; i++)
		{
			var it = list[i];
			if (z >= it.Key && z <= it.Value)
			{
				return true;
			}
		}
		return false;
	}

	private void MakeCoin(Vector3 pos)
	{
		pos.y = 0.13f;
		GameObject go = PoolCtrl.Instance.GetObject(EntityType.BattleCoin);
		go.transform.position = pos;
	}

	/// <summary>
	/// Lays coin runs along the path. After a run, it waits coinDistance rows from the last
	/// region's end, then marks coinLength squares as coins while stretching that region's end z.
	/// Squares inside the current branch z range are skipped unless they come from the branch. When
	/// a run completes, the next gap is 25 to 29 rows and the next length 6 to 11 squares.
	/// </summary>
	private void CheckCreateCoin(SquareFlag pos, bool isFromBranch)
	{
		if (coinCount == 0)
		{
			if (pos.Center.z - listCoinZRegion[listCoinZRegion.Count - 1].Value < coinDistance)
			{
				return;
			}
		}
		if (coinCount < coinLength)
		{
			float z = pos.Center.z;
			if (!isFromBranch && z >= zBranchBegin && z < zBranchEnded)
			{
				return;
			}

			if (coinCount == 0)
			{
				listCoinZRegion.Add(new KeyValuePair<float, float>(z, z));
				isCoinRegion = pos.Center.z >= 30 && UnityEngine.Random.Range(0, 99) < 0;
				isCoinRegionLine = UnityEngine.Random.Range(0, 99) < 50;
				columnRegionCoin = UnityEngine.Random.Range(0, 3);

			}
			float minZ = listCoinZRegion[listCoinZRegion.Count - 1].Key;
			float maxZ = listCoinZRegion[listCoinZRegion.Count - 1].Value;
			maxZ = z;
			listCoinZRegion[listCoinZRegion.Count - 1] = new KeyValuePair<float, float>(minZ, maxZ);
			if (isCoinRegion && !isCoinRegionLine)
			{
				// In row mode, two adjacent columns get coins; columnRegionCoin is 0 to 2, so the
				// second column is at most 3.
				List<SquareFlag> rowCoin = arrLandRow[(int)pos.Center.z];
				for (int c = 0; c < 4; c++)
				{

					if (c == columnRegionCoin || c == columnRegionCoin + 1)
					{
						rowCoin[c].type = SquareFlag.SquareType.COIN;
					} else
					{
						rowCoin[c].type = SquareFlag.SquareType.LINE;
					}
				}
			} else
			{
				pos.type = SquareFlag.SquareType.COIN;

				PushToRowLand(pos, SquareFlag.SquareType.COIN);
			}

			coinCount++;
			if (coinCount >= coinLength)
			{
				coinCount = 0;
				coinDistance = UnityEngine.Random.Range(25, 30);
				coinLength = UnityEngine.Random.Range(6, 12);
				if (isCoinRegion && isCoinRegionLine)
				{
					// Line mode fills the run's rows at the end: every cell that is not a coin
					// becomes LINE.
					for (int i = (int)maxZ; i >= minZ; i--)
					{
						List<SquareFlag> rowCoin = arrLandRow[i];
						for (int c = 0; c < 4; c++)
						{
							SquareFlag sq = rowCoin[c];
							if (sq.type != SquareFlag.SquareType.COIN)
							{
								arrLandRow[i][c].type = SquareFlag.SquareType.LINE;
							}
						}
					}
				}
				isCoinRegion = false;
			}
		}
	}

	#endregion


	void OnEnable()
	{
		// Paired with OnDisable, so the handler is registered only while this component is
		// enabled.
		EventManager.StartListening ("SUCCESS_TAP_TUTOR", OnTutorTapSuccess);
	}

	void OnDisable()
	{
		EventManager.StopListening ("SUCCESS_TAP_TUTOR", OnTutorTapSuccess);
	}

	/// <summary>
	/// A confirmed tutorial tap steers directly, bypassing the pause and player-state checks in
	/// OnTouchWithCheck.
	/// </summary>
	void OnTutorTapSuccess(EventManager.EventParams eventParams)
	{
		OnTouchWithTrust ();
	}

}
