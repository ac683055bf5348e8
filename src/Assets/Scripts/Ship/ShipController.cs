/*
 * Moves the player ship horizontally toward the first finger's touch point and tilts a child
 * object toward the direction of travel. PlayMove switches the per-frame update on or off, and
 * Update acts only in the PlayerMove state. OnEnable computes the world-space bounds min and max
 * from the camera viewport or the background scale, and Move clamps the ship inside them.
 * TouchMove writes the x target and the fixed height m_ShipHeight back to the transform every
 * frame, then MoveRoll uses the x change since the last frame to choose the tilt.
 */
using UnityEngine;

public class ShipController : MonoBehaviour
{
	private bool m_IsMove;
	public float m_MoveSpeed;
	private Transform m_Trans;
	private Ship m_Ship;

	public Ship Ship
	{
		set{ m_Ship = value; }
	}

	private bool _IsTouch = false;
	private float _LastXpos = 0f;
	private readonly Vector2 VIEW_PORT_LEFT_BOTTOM = new Vector2(0f,0f);
	private readonly Vector2 VIEW_PORT_RIGHT_TOP = new Vector2(1f,1f);
	private Vector2 min;
	private Vector2 max;
	private Transform m_BackGround;

	private Vector2 _TempVector2 = Vector2.zero;

	public Transform m_RollObj;
	public float m_RollAngle = 60f;
	private float m_RollSpeed = 10f;

	private ShipMoveState m_MoveState;

	private Transform m_TargetTrans;

	public ShipMoveState MoveState
	{
		set{ m_MoveState = value; }
	}

	public Transform TargetTrans
	{
		set{ m_TargetTrans = value; }
	}

	void Awake()
	{
		// Speed starts at zero, so the ship does not follow touches until SetMoveSpeed gives it a
		// positive value.
		m_MoveSpeed = 0f;
		m_BackGround = FindObjectOfType<HS_Background> ().transform;
		m_ShipHeight = -6f;
		m_Trans = transform;
	}

	void OnEnable ()
	{
		if (CYNOVIA.Common.Utils.NormalSingleton<InGameManager>.instance != null) {
			if (CYNOVIA.Common.Utils.NormalSingleton<InGameManager>.instance.m_ScaleToFit) {
				// With scale-to-fit the bounds are the camera's visible area, because viewport
				// points (0,0) and (1,1) map to the bottom-left and top-right corners.
				min = Camera.main.ViewportToWorldPoint (VIEW_PORT_LEFT_BOTTOM);
				max = Camera.main.ViewportToWorldPoint (VIEW_PORT_RIGHT_TOP);
			} else {
				Vector2 v = m_BackGround.localScale;
				// Otherwise the background's scale is treated as its size centered on the origin:
				// a scale of (10, 20) gives min (-5, -10) and max (5, 10).
				min = v * -0.5f;
				max = v * 0.5f;
			}
		} else {
			Vector2 v = m_BackGround.localScale;
			min = v * -0.5f;
			max = v * 0.5f;
		}

		m_RollObj.localRotation = Quaternion.identity;
	}

	public void SetMoveSpeed (float p_Speed)
	{
		m_MoveSpeed = p_Speed;
	}

	public void PlayMove (bool p_Move)
	{
		m_IsMove = p_Move;
		// Resetting the target x to the current position keeps the ship from jumping to a stale
		// target when movement resumes.
		vec = m_Trans.position;
		xPos = vec.x;
		if (!p_Move) {
			v_Dir = 0f;
			m_RollObj.localRotation = Quaternion.identity;
		}
	}

	private Vector3 m_DirVec = Vector3.zero;
	private Vector3 vec = Vector3.zero;

	// Update is called once per frame
	void Update () {
		if (m_IsMove) {
			ShipMove (m_MoveState);
		}
	}

	private void ShipMove (ShipMoveState p_ShipMoveState)
	{
		switch (p_ShipMoveState) {
		case ShipMoveState.PlayerMove:
			TouchMove ();
			MoveRoll (v_Dir);
			break;
		}
	}

	private int m_FingerID = -1;
	private Vector2 m_PreTouchMoveVec = Vector2.zero;

	private float m_MoveMinDistance = 0.2f;

	/**
	 * 터치시 움직임을 조작한다.
	 */
	private void TouchMove ()
	{
		if (Input.touchCount > 0) {

			// Touches over the UI camera are ignored, so pressing buttons does not steer the ship.
			if (UICamera.Raycast (Input.mousePosition))
				return;

			for (int i = 0; i < Input.touches.Length; i++) {
				Touch t = Input.GetTouch (i);
				// Only the finger with id 0 steers the ship; other fingers are ignored.
				if (t.fingerId == 0) {
					if (t.phase == TouchPhase.Began) {
						_IsTouch = true;
						vec = m_Trans.position;
						xPos = vec.x;
					} else if (t.phase == TouchPhase.Stationary || t.phase == TouchPhase.Moved) {
						// xPos is eased toward the touch x and clamped, and v_Dir records how far
						// the touch point moved in x since the previous frame, which decides the
						// tilt sign in MoveRoll.
						vec = Camera.main.ScreenToWorldPoint (t.position);
						xPos = Move (vec);

						v_Dir = vec.x - m_Prepos.x;
					} else if (t.phase == TouchPhase.Ended) {
						vec = m_Trans.position;
						_IsTouch = false;
					}
				}
			}
		}
		m_DirVec = transform.position;
		m_DirVec.x = xPos;
		m_DirVec.y = m_ShipHeight;
		m_Trans.position = m_DirVec;
		// Storing vec here makes the next frame's v_Dir relative to this frame's touch or ship
		// position.
		m_Prepos = vec;
	}

	public float m_ShipHeight;
	private float v_Dir;
	private Vector3 m_Prepos;

	private float Move (Vector2 movevec)
	{
		Vector2 pos = (Vector2)m_Trans.position;
		// Lerp with t = deltaTime * speed covers a fraction of the remaining gap each frame; at
		// speed 10 and 60 fps t is about 0.17.
		pos.x = Mathf.Lerp (pos.x, movevec.x, Time.deltaTime * m_MoveSpeed);
		// Half the ship's x scale is removed from each side so its edge, not its center, stops at
		// the bounds: bounds -5 to 5 with scale 1 clamp x to -4.5 to 4.5.
		pos.x = Mathf.Clamp (pos.x, min.x + transform.localScale.x * 0.5f, max.x - transform.localScale.x * 0.5f);

		return pos.x;
	}

	private float xPos;
	private Touch m_Touch;

	private void Move (float moveX)
	{
		Vector2 pos = (Vector2)transform.position;
		v_Dir = Mathf.Lerp (moveX, 0f, Time.deltaTime * m_MoveSpeed);

		pos.x += v_Dir;
		pos.x = Mathf.Clamp (pos.x, min.x + transform.localScale.x * 0.5f, max.x - transform.localScale.x * 0.5f);

		transform.position = pos;
	}

	private float m_CurrMoveDistance;
	private float v_Angle = 0f;

	private void MoveRoll (float p_x)
	{
		v_Angle = 0f;
		// Tilt applies only while a touch is held: a positive x change gives -m_RollAngle, a
		// negative one gives +m_RollAngle, and no change or no touch targets zero.
		if (_IsTouch) {
			if (p_x > 0f) {
				v_Angle = -m_RollAngle;
			} else if (p_x < 0f) {
				v_Angle = m_RollAngle;
			}
		} else {
			v_Angle = 0f;
		}
		// Slerp moves the roll object a fraction deltaTime * m_RollSpeed of the way toward the
		// target angle each frame, so the tilt eases in and out.
		m_RollObj.localRotation = Quaternion.Slerp (Quaternion.Euler (m_RollObj.localEulerAngles), Quaternion.Euler (new Vector3 (0, v_Angle, 0))
		, Time.deltaTime * m_RollSpeed);
	}
}
