/*
 * Runs a tutorial overlay made of a dimming background, a target frame placed and scaled in local
 * space, a caption, and a finger sprite that slides toward the target. Callers show it with
 * TutorialActive, place the frame with one of the SetTutorialTarget overloads, and register a
 * callback with SetTutorialAction. OnTutorialActionEvent runs that callback, then either advances
 * the stored tutorial step and broadcasts it as a message, or hides the overlay.
 */
using UnityEngine;
using System;
using CYNOVIA.Common.Utils;

public class UITutorial : NormalSingleton<UITutorial>
{
	private GameObject m_Gameobject;
	
	/// <summary>
	/// Caches the component's own GameObject on first access.
	/// </summary>
	public GameObject m_GO
	{
		get
		{
			if(m_Gameobject == null)
			{
				m_Gameobject = gameObject;
			}
			return m_Gameobject;
		}
	}
	
	public GameObject m_TutorialBG;
	public GameObject m_TutorialTarget;
	public UISprite m_TutorialFinger;
	public UILabel m_TutorialLabel;
	public TweenPosition m_TweenPos;
	
	private Action m_TutorialAction;
	private bool m_NextTutorial;
	
	/// <summary>
	/// The overlay starts hidden until a caller turns it on.
	/// </summary>
	protected override void _Awake()
	{
		m_GO.SetActive(false);
		
		TutorialActive(false);
	}
	
	public void TutorialActive(bool p_Active)
	{
		m_GO.SetActive(p_Active);
		
		m_TutorialBG.SetActive(p_Active);
		m_TutorialTarget.SetActive(p_Active);
	}

	/// <summary>
	/// Position and scale are written before SetFingerAlignment runs because it reads them back to
	/// find the frame edge; the frame's localScale is treated as its size.
	/// </summary>
	public void SetTutorialTarget(Vector3 p_Pos, Vector3 p_Size, string p_LabelStr, TutorialTargetAlignment p_Align)
	{
		m_TutorialTarget.transform.localPosition = p_Pos;
		m_TutorialTarget.transform.localScale = p_Size;
		
		SetFingerAlignment(p_Align);
		
		m_TutorialLabel.text = p_LabelStr;
	}
	
	public void SetTutorialTarget(Vector3 p_Pos, Vector3 p_Size, string p_LabelStr, Vector3 p_FingerPos)
	{
		m_TutorialTarget.transform.localPosition = p_Pos;
		m_TutorialTarget.transform.localScale = p_Size;
		
		SetTutorialFinger(p_FingerPos);
		
		m_TutorialLabel.text = p_LabelStr;
	}
	
	/// <summary>
	/// Puts the finger on the middle of the chosen edge and slides it 30 units inward. Example:
	/// target at (100,50) with scale (200,80) and Left gives a finger at (0,50), a start of
	/// (-30,50) and a rotation of -90. An enum value not listed leaves position, start and rotation
	/// all at zero.
	/// </summary>
	private void SetFingerAlignment(TutorialTargetAlignment p_Align)
	{
		Vector3 _Pos = Vector3.zero;
		Vector3 _FromPos = Vector3.zero;
		Vector3 _Rot = Vector3.zero;
		
		switch(p_Align)
		{
			case TutorialTargetAlignment.Left:
					_Pos = new Vector3(m_TutorialTarget.transform.localPosition.x - (m_TutorialTarget.transform.localScale.x * 0.5f), m_TutorialTarget.transform.localPosition.y, 0f);
					_FromPos = _Pos + new Vector3(-30f, 0, 0);
					_Rot = new Vector3(0, 0, -90);
					m_TutorialFinger.flip = UIBasicSprite.Flip.Nothing;
				break;
			
			case TutorialTargetAlignment.Right:
					_Pos = new Vector3(m_TutorialTarget.transform.localPosition.x + (m_TutorialTarget.transform.localScale.x * 0.5f), m_TutorialTarget.transform.localPosition.y, 0f);
					_FromPos = _Pos + new Vector3(30f, 0, 0);
					_Rot = new Vector3(0, 0, 90);
					m_TutorialFinger.flip = UIBasicSprite.Flip.Horizontally;
				break;
			
			case TutorialTargetAlignment.Up:
					_Pos = new Vector3(m_TutorialTarget.transform.localPosition.x, m_TutorialTarget.transform.localPosition.y + (m_TutorialTarget.transform.localScale.y * 0.5f), 0f);
					_FromPos = _Pos + new Vector3(0, 30f, 0);
					_Rot = new Vector3(0, 0, 180);
					m_TutorialFinger.flip = UIBasicSprite.Flip.Nothing;
				break;
			
			case TutorialTargetAlignment.Down:
					_Pos = new Vector3(m_TutorialTarget.transform.localPosition.x, m_TutorialTarget.transform.localPosition.y - (m_TutorialTarget.transform.localScale.y * 0.5f), 0f);
					_FromPos = _Pos + new Vector3(0, -30f, 0);
					_Rot = Vector3.zero;
					m_TutorialFinger.flip = UIBasicSprite.Flip.Nothing;
				break;
		}
		
		m_TutorialFinger.cachedTransform.localPosition = _Pos;
		m_TutorialFinger.cachedTransform.localEulerAngles = _Rot;
		m_TweenPos.to = _Pos;
		m_TweenPos.from = _FromPos;
		
		// Rewinding before playing restarts the slide from _FromPos on every call, even if an
		// earlier slide is still running.
		m_TweenPos.ResetToBeginning();
		m_TweenPos.PlayForward();
	}

	/// <summary>
	/// A finger at a free position always comes in from the left, with the same rotation and
	/// 30-unit offset as the Left alignment.
	/// </summary>
	public void SetTutorialFinger(Vector3 p_pos)
	{
		Vector3 _Pos = Vector3.zero;
		Vector3 _FromPos = Vector3.zero;
		Vector3 _Rot = Vector3.zero;
		
		_Pos = p_pos;
		_FromPos = _Pos + new Vector3(-30f, 0, 0);
		_Rot = new Vector3(0, 0, -90);
		m_TutorialFinger.flip = UIBasicSprite.Flip.Nothing;

		m_TutorialFinger.cachedTransform.localPosition = _Pos;
		m_TutorialFinger.cachedTransform.localEulerAngles = _Rot;
		m_TweenPos.to = _Pos;
		m_TweenPos.from = _FromPos;
		
		m_TweenPos.ResetToBeginning();
		m_TweenPos.PlayForward();
	}


    /// <summary>
    /// With p_Next left false, the next action event closes the overlay instead of advancing a
    /// step.
    /// </summary>
    public void SetTutorialAction(Action p_Action, bool p_Next = false)
	{
		m_TutorialAction = p_Action;
		m_NextTutorial = p_Next;
	}
	
	public void OnTutorialActionEvent()
	{
		if(m_TutorialAction != null)
		{
			m_TutorialAction();
		}
		
		if(m_NextTutorial)
		{
            // Once "TutoralComplete" is positive and the state has reached 44, the state is no
            // longer raised, so the same step number is sent again.
            if(game_local_data.get_local_data_int("TutoralComplete") <= 0 || game_local_data.get_local_data_int("TutorialState") < 44)
            {
                game_local_data.set_local_data_int("TutorialState", game_local_data.get_local_data_int("TutorialState") + 1);
            }
            
			// The stored step number is cast straight to a message id, so each step selects its
			// own message.
			DontDestroySingleton<CYNOVIA.Common.Utils.MessageManager>.instance.SendMsg((CYNOVIA.Common.Utils.e_message_manager)game_local_data.get_local_data_int("TutorialState"), null, null);
			// Clearing the flag makes a second event without a new SetTutorialAction hide the
			// overlay; the stored action is kept and runs again then.
			m_NextTutorial = false;
		}
		else
		{
			TutorialActive(false);
		}
	}
}
