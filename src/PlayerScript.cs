/*
 * Drives the player cube, which rolls one cell per step across the board. The first TurnDirect
 * call from IDLE starts the TurnOver coroutine. Each step of that coroutine lands the cube,
 * applies the queued direction, starts one roll, slide or jump from the Action helpers, and waits
 * for it to end. Trigger contacts with flags switch on hole, arrow and spring modes, which change
 * the next moves. Update fades the cube back in after a hole and calls Fall once the cube crosses
 * a wall; Fall and Dead each stop every coroutine, which ends the step loop.
 */
using UnityEngine;
using System.Collections;
using UtilsAction;

public class PlayerScript : MonoBehaviour {

	public enum Direct { STRAIGHT, LEFT, RIGHT }
	public enum State { IDLE, GOING, FALL, OVER, DEAD} //DEAD = HIT OBSTACLE
	/// <summary>
	/// Two unit axes count as parallel when the absolute value of their dot product exceeds this,
	/// that is, when they lie within about 3.6 degrees of each other.
	/// </summary>
	private const float PRECISION = 0.998f;
	public MenuBattleCtrl menuBattleCtrl;
	public PlayGame playGame;
	private Material material;
	private bool isInHole = false;
	private bool isInArrow = false;
	private bool isInSpring = false;
	private float timeFadeIn = 0;
	private float speedFallDown;
	private int scoreSpeedUp = 0;
	private Vector2 scorePosition;
	private Vector3 springTarget = Vector3.zero;
	private Vector3 holeTarget = Vector3.zero;
	private Vector3 arrowTarget = Vector3.zero;
	private Direct nextDirect;

	public static float posZ;
	public int score {get; private set;}
	public int coin {get; private set;}
	public State state {get; private set;}
	public Direct direct {get; private set;}
	/// <summary>
	/// Seconds per step. It drops by 0.005 at scores 10, 20, 30 and so on, and is held at 0.19,
	/// which it reaches near score 60.
	/// </summary>
	private float speedRotate = 0.22f;

	/// <summary>
	/// Each move sets this to the cell the cube will end on, with y 0.
	/// </summary>
	public Vector3 lastCell = Vector3.one; //Z -> left, right, forward

	private Vector3 ScaledExtents = new Vector3(0.5f, 0.5f, 0.5f);

	public float MinZ {get { return transform.position.z - ScaledExtents.z; }}
	public float MinX {get {return transform.position.x - ScaledExtents.x; }}
	public float MaxX {get {return transform.position.x + ScaledExtents.x; }}

	bool isTransparent = false;

	/// <summary>
	/// From IDLE the call starts the game and ignores newDirect, so the first step uses nextDirect
	/// as it stands. Later calls only queue a direction, TurnOver applies it at its next step, and
	/// the last call wins.
	/// </summary>
	public void TurnDirect(Direct newDirect) {
		if (state == State.IDLE) {
			state = State.GOING;
			StartCoroutine(TurnOver());
			menuBattleCtrl.OnStartMoveHero();
		} else {
			nextDirect = newDirect;
		}
	}

	public void Jump() {
		isInSpring = true;
	}

	public void Fall() {
		if (state == State.GOING) {
			state = State.FALL;
			StopAllCoroutines();
			GameSound.PlaySoundEffect(AudioCtrl.Instance.die);
		}
	}

	public void Dead() {
		// Only a cube with alpha above 0.9 can die, so contacts made while faded for a hole do
		// nothing.
		if (state == State.GOING && GetAlPha() > 0.9f) {
			state = State.DEAD;
			StopAllCoroutines();
			SetAlpha(1);
			GameSound.PlaySoundEffect(AudioCtrl.Instance.impact);
			GetComponent<HeroModelCtrl>().OnContact();
		}
	}

	void Start () {
		material = GetComponent<HeroModelCtrl>().GetMaterial();
		SetAlpha(1);
		score = 0;
	}

	bool preGetScore = false;

	void Update () {
		
		// If alpha is still below 1 after the hole has ended, the cube waits 0.075 s, then snaps x
		// to the hole target and forces full alpha.
		if (!isInHole && GetAlPha() < 1) {
			timeFadeIn += Time.deltaTime;
			if (timeFadeIn > 0.075f) {
				transform.position = new Vector3(holeTarget.x, transform.position.y, transform.position.z);
				timeFadeIn = 0;
				SetAlpha(1);
			}
		}


		if (state == State.FALL) {
			// The drop per frame eases toward 8 by 1% of the gap each frame; starting from 0 it is
			// 0.08, then about 0.159.
			speedFallDown = Mathf.Lerp(speedFallDown, 8, 0.01f);
			transform.position -= new Vector3( 0, speedFallDown, 0);
		} else {
			if (!isInHole) {
				// With extents of 0.5, MaxX <= wallLeft + 0.5 reduces to x <= wallLeft, so the
				// cube falls once its centre reaches either wall line.
				if (MaxX <= Global.wallLeft + 0.5f || MinX >= Global.wallRight - 0.5f) {
					Fall();
				}
			}
		}
	}

	void LateUpdate() {
		posZ = transform.position.z;
	}

	void OnTriggerEnter(Collider other)
	{
		if (other.tag == "Enemy") {
			if (!isInHole){ //in hole can not die
				Dead();
			}
		} else if (other.tag == "Coin") {
			coin++;
			menuBattleCtrl.OnCoinChanged(coin);
			PoolCtrl.Instance.ReleaseObject(other.gameObject);
			GameSound.PlaySoundEffect(AudioCtrl.Instance.earnCoin);
		} else if (other.tag == "FlagPoint") {
			if (!other.GetComponent<PointFlag>().IsCollided()) {
				PointFlag flagPoint = other.GetComponent<PointFlag>();
				flagPoint.CheckedCollide();
				OnFlagCollide(flagPoint.GetPointType(), flagPoint.GetBeginPoint(), flagPoint.GetTargetPoint());
			}
		}
	}

	/// <summary>
	/// Each target's y is set to the cube's own y, so a target differs from the cube only in x and
	/// z. For the arrows, TurnDirect(STRAIGHT) starts the game if the cube is still IDLE; while
	/// GOING, both calls only queue, and the turn queued last wins.
	/// </summary>
	void OnFlagCollide(PointFlag.PointType type, Vector3 begin, Vector3 target) {
		switch (type) {
			case PointFlag.PointType.ARROW_LEFT: 
				isInArrow = true; 
				this.arrowTarget = target;
				arrowTarget.y = transform.position.y;
				TurnDirect(Direct.STRAIGHT);
				TurnDirect(Direct.LEFT);
				break;
			case PointFlag.PointType.ARROW_RIGHT: 
				isInArrow = true; 
				this.arrowTarget = target;
				arrowTarget.y = transform.position.y;
				TurnDirect(Direct.STRAIGHT);
				TurnDirect(Direct.RIGHT); 
				break;
			case PointFlag.PointType.HOLE: 
				isInHole = true; 
				this.holeTarget = target;
				holeTarget.y = transform.position.y;
				FadeOutHole();
				TurnDirect(Direct.STRAIGHT);
				break;
			case PointFlag.PointType.SPRING: 
				TurnDirect(Direct.STRAIGHT);
				isInSpring = true; 
				this.springTarget = target;
				springTarget.y = transform.position.y;
				break;
		}
	}

	private float GetAlPha() {
		return material.GetFloat("_Alpha");
	}

	private void SetAlpha(float alpha) {
		material.SetFloat("_Alpha", alpha);
	}

	private void FadeOutHole() {
		GetComponent<HeroModelCtrl>().FadeOut(0.15f);
		isTransparent = true;
	}

	private void FadeInHole() {
		GetComponent<HeroModelCtrl>().FadeIn(0.15f);
		isTransparent = false;
	}

	private void OutHole() {
		Vector3 pos = transform.position;
		pos.x = holeTarget.x;
		transform.position = pos;
		FadeInHole();
		TurnDirect(Direct.STRAIGHT);
	}

	private void OutArrow() {
		isInArrow = false;
		arrowTarget = Vector3.zero;
	}

	private void OutSpring() {
		isInSpring = false;
	}

	IEnumerator TurnOver() {
		while (state == State.GOING) {

			OnLand();

			// While the tutorial is shown nothing moves; the loop still lands, scores and waits
			// speedRotate.
			float time = speedRotate;
			if (!playGame.menuCtrl.IsShowingTutor) {
				
				bool firstOutHole = false;

				// A point is earned per change of direction, not per cell. The flag is paid out by
				// the next UpdateScore call, which comes after a side roll ends or at the next
				// landing.
				if (direct != nextDirect) {
					//update score before next direct
					preGetScore = true;
				}
					
				direct = nextDirect;

				// Hole mode ends when z reaches the target z. One cell before that, while the cube
				// is still transparent, OutHole snaps x to the target and fades the cube in.
				if (isInHole) {
					if (transform.position.z >= holeTarget.z) {
						isInHole = false;
						firstOutHole = true;
					} else if (transform.position.z >= holeTarget.z - 1 && isTransparent) {
						OutHole();
					}
				}
				//Speed up
				if (score > 0 && speedRotate > 0.19f) {
					if (score == scoreSpeedUp + 10) {
						scoreSpeedUp = score;
						speedRotate -= 0.005f;
						if (speedRotate <= 0.19f) {
							speedRotate = 0.19f;
						}
					}
				}
				time = speedRotate;
				Vector3 point = Vector3.zero;
				switch (direct) {
				case Direct.STRAIGHT:
					if (ForwardPoint(ref point)) {
						if (isInHole) {
							time = 0.11f;
							StartCoroutine(Action.RotateAround(transform, point, Vector3.right, 90, time));
							GameSound.PlaySoundEffect(AudioCtrl.Instance.teleport);
							lastCell = new Vector3(holeTarget.x, 0, holeTarget.z); 
						} else if (isInSpring) {
							// The jump ends 3 cells ahead, as lastCell shows, and is passed width
							// / time = 3 / 0.44 ≈ 6.82. OutSpring follows it in the sequence and
							// clears spring mode.
							int width = 3;
							time = 0.44f;
							StartCoroutine(Action.Sequence(new Jump(transform, Vector3.forward, width, 2, width/time), new Function(OutSpring)));
							GameSound.PlaySoundEffect(AudioCtrl.Instance.jump);
							lastCell = new Vector3(transform.position.x, 0, transform.position.z + width); 
						} else {
							StartCoroutine(Action.RotateAround(transform, point, Vector3.right, 90, time));
							lastCell = new Vector3(transform.position.x, 0, transform.position.z + 1); 
						}
					}
					break;
				case Direct.LEFT:
					if (LeftPoint(ref point)) {
						if (isInArrow) {
							// The slide length is the x gap to the arrow target, rounded and at
							// least 1, at 0.11 s per cell; for example, x 2 with target -1 gives 3
							// cells in 0.33 s.
							float distance = transform.position.x - arrowTarget.x;
							int dis = Mathf.RoundToInt(distance);
							if (dis < 1) {
								dis = 1;
							}
							time = 0.11f * dis; 
							StartCoroutine(Action.RunAction(new MoveTo(transform, transform.position + Vector3.left * dis, time, false, Vector3.left)));
							GameSound.PlaySoundEffect(AudioCtrl.Instance.slide);
							lastCell = new Vector3(transform.position.x - dis, 0, transform.position.z); 
						} else if (isInSpring) {
							int width = 3;
							time = 0.44f;
							StartCoroutine(Action.Sequence(new Jump(transform, Vector3.left, width, 2, width/time), new Function(OutSpring)));
							GameSound.PlaySoundEffect(AudioCtrl.Instance.jump);
							lastCell = new Vector3(transform.position.x - width, 0, transform.position.z); 
						}  else {
							StartCoroutine(Action.Sequence(new RotateAround(transform, point, Vector3.forward, 90, time), new Function(UpdateScore)));
							lastCell = new Vector3(transform.position.x - 1, 0, transform.position.z); 
						}
					}
					break;
				case Direct.RIGHT:
					if (RightPoint(ref point)) {
						if (isInArrow) {
							float distance = arrowTarget.x - transform.position.x;
							int dis = Mathf.RoundToInt(distance);
							if (dis < 1) {
								dis = 1;
							}
							time = 0.11f * dis; 
							StartCoroutine(Action.RunAction(new MoveTo(transform, transform.position + Vector3.right * dis, time, false, Vector3.right)));
							GameSound.PlaySoundEffect(AudioCtrl.Instance.slide);
							lastCell = new Vector3(transform.position.x + dis, 0, transform.position.z); 
						} else if (isInSpring) {
							int width = 3;
							time = 0.44f;
							StartCoroutine(Action.Sequence(new Jump(transform, Vector3.right, width, 2, width/time), new Function(OutSpring)));
							GameSound.PlaySoundEffect(AudioCtrl.Instance.jump);
							lastCell = new Vector3(transform.position.x + width, 0, transform.position.z);
						}  else {
							StartCoroutine(Action.Sequence(new RotateAround(transform, point, Vector3.forward, -90, time), new Function(UpdateScore)));
							lastCell = new Vector3(transform.position.x + 1, 0, transform.position.z); 
						}
					}
					break;
				}
			} 

			// The wait equals the chosen move's time, so the next step starts as the move ends.
			// Fall or Dead stop both this loop and the move.
			yield return new WaitForSeconds(time);
		}
	}
		
	private void OnLand() {
		playGame.OnPlayerFullContact();
		UpdateScore();
	}

	/// <summary>
	/// Pays out at most one point per flag. The point also ends arrow mode and queues straight.
	/// </summary>
	private void UpdateScore() {
		if (preGetScore) { //get score
			preGetScore = false;
			score++;
			menuBattleCtrl.OnScoreChanged(score);
			if (isInArrow) {
				OutArrow();
				TurnDirect(Direct.STRAIGHT);
			}
		}
	}

	/// <summary>
	/// Finds which local axis lies along world forward and returns that local axis (forward, right
	/// or up), not the world direction, so the caller can pick the matching extent.
	/// </summary>
	bool Forward(ref Vector3 dir) {
		int result;
		result = Parallel(transform.forward, Vector3.forward);
		if (result != 0) {
			dir = Vector3.forward;
			return true;
		}
		result = Parallel(transform.right, Vector3.forward);
		if (result != 0) {
			dir = Vector3.right;
			return true;
		}
		result = Parallel(transform.up, Vector3.forward);
		if (result != 0) {
			dir = Vector3.up;
			return true;
		}
		return false;
	}

	bool Right(ref Vector3 dir) {
		int result;
		result = Parallel(transform.forward, Vector3.right);
		if (result != 0) {
			dir = Vector3.forward;
			return true;
		}
		result = Parallel(transform.right, Vector3.right);
		if (result != 0) {
			dir = Vector3.right;
			return true;
		}
		result = Parallel(transform.up, Vector3.right);
		if (result != 0) {
			dir = Vector3.up;
			return true;
		}
		return false;
	}

	/// <summary>
	/// The roll pivot is the front edge on the plane y 0: the centre plus the extent along the
	/// aligned axis, which is 0.5 here. For example, a centre at (2, 0.5, 7) gives (2, 0, 7.5).
	/// </summary>
	bool ForwardPoint(ref Vector3 point) {
		Vector3 dir = Vector3.zero; 
		if (Forward(ref dir)) {
			Vector3 ext = ScaledExtents;
			float cast = dir.x * ext.x + dir.y * ext.y + dir.z * ext.z;
			point = transform.position + Vector3.forward * cast;
			point.y = 0;
			return true;
		}
		return false;
	}

	bool BackwardPoint(ref Vector3 point) {
		Vector3 dir = Vector3.zero; 
		if (Forward(ref dir)) {
			Vector3 ext = ScaledExtents;
			float cast = dir.x * ext.x + dir.y * ext.y + dir.z * ext.z;
			point = transform.position - Vector3.forward * cast;
			point.y = 0;
			return true;
		}
		return false;
	}

	bool RightPoint(ref Vector3 point) {
		Vector3 dir = Vector3.zero; 
		if (Right(ref dir)) {
			Vector3 ext = ScaledExtents;
			float cast = dir.x * ext.x + dir.y * ext.y + dir.z * ext.z;
			point = transform.position + Vector3.right * cast;
			point.y = 0;
			return true;
		}
		return false;
	}

	bool LeftPoint(ref Vector3 point) {
		Vector3 dir = Vector3.zero; 
		if (Right(ref dir)) {
			Vector3 ext = ScaledExtents;
			float cast = dir.x * ext.x + dir.y * ext.y + dir.z * ext.z;
			point = transform.position - Vector3.right * cast;
			point.y = 0;
			return true;
		}
		return false;
	}

	int Parallel(Vector3 a, Vector3 b) {
		float dot = Vector3.Dot(a, b);
		if (Mathf.Abs(dot) > PRECISION) {
			return dot < 0 ? -1 : 1;
		}
		return 0;
	}
}
