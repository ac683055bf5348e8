/*
 * Plays a pooled UI particle effect. EffectStart places the object and plays every child
 * ParticleSystem. Unless m_Loop is set, it also starts a timer that hands the object back to
 * UILobbyEffectPoolManager once the longest particle has ended. m_EffectStart marks a run in
 * progress: a disable mid-run stops the timer, and the next enable releases the object at once.
 */
using CYNOVIA.Common.Utils;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIEffectSystem : MonoBehaviour
{
	private Transform m_Transform;

	private GameObject m_Gameobject;

	private ParticleSystem[] m_ParticleArr;

	private bool m_EffectStart;

	public bool m_Loop;

	private float m_Time;

	private IEnumerator m_EffectCheckRoutine;

	public Transform m_Trans
	{
		get
		{
			if (this.m_Transform == null)
			{
				this.m_Transform = base.transform;
			}
			return this.m_Transform;
		}
		set
		{
			this.m_Transform = value;
		}
	}

	public GameObject m_GO
	{
		get
		{
			if (this.m_Gameobject == null)
			{
				this.m_Gameobject = base.gameObject;
			}
			return this.m_Gameobject;
		}
		set
		{
			this.m_Gameobject = value;
		}
	}

	private void Awake()
	{
		this.m_ParticleArr = base.GetComponentsInChildren<ParticleSystem>();
	}

	private void OnEnable()
	{
		// An effect switched off before its timer finished is returned to the pool here instead.
		if (this.m_EffectStart)
		{
			this.DisableEffect();
		}
		this.m_EffectStart = false;
	}

	private void OnDisable()
	{
		if (this.m_EffectStart && this.m_EffectCheckRoutine != null)
		{
			base.StopCoroutine(this.m_EffectCheckRoutine);
			this.m_EffectCheckRoutine = null;
		}
	}

	public void EffectStart(Transform p_Parent, bool p_AddParent)
	{
		if (p_AddParent)
		{
			// A parented effect follows p_Parent; otherwise only the world position is copied
			// once.
			this.m_Trans.parent = p_Parent;
			this.m_Trans.localPosition = Vector3.zero;
		}
		else
		{
			this.m_Trans.position = p_Parent.position;
		}
		for (int i = 0; i < this.m_ParticleArr.Length; i++)
		{
			this.m_ParticleArr[i].Play();
		}
		this.m_EffectStart = true;
		if (!this.m_Loop)
		{
			this.EffectTimeCheck(this.GetEffectAllTime());
		}
	}

	public void EffectStart(Vector3 p_Vec)
	{
		this.m_Trans.position = p_Vec;
		for (int i = 0; i < this.m_ParticleArr.Length; i++)
		{
			this.m_ParticleArr[i].Play();
		}
		this.m_EffectStart = true;
		if (!this.m_Loop)
		{
			this.EffectTimeCheck(this.GetEffectAllTime());
		}
	}

	public float GetEffectAllTime()
	{
		float num = 0f;
		for (int i = 0; i < this.m_ParticleArr.Length; i++)
		{
			// Per system this sums duration, start delay and start lifetime, e.g. 2 + 0.5 + 1 =
			// 3.5 s. m_Time is never reset, so the result is the largest total this instance has
			// seen.
			num = this.m_ParticleArr[i].main.duration + this.m_ParticleArr[i].main.startDelayMultiplier + this.m_ParticleArr[i].main.startLifetimeMultiplier;
			if (num > this.m_Time)
			{
				this.m_Time = num;
			}
		}
		return this.m_Time;
	}

	private void EffectTimeCheck(float p_Time)
	{
		// Stops an earlier timer so a restart does not release the object twice.
		if (this.m_EffectCheckRoutine != null)
		{
			base.StopCoroutine(this.m_EffectCheckRoutine);
			this.m_EffectCheckRoutine = null;
		}
		this.m_EffectCheckRoutine = this._EffectTimeCheck(p_Time);
		base.StartCoroutine(this.m_EffectCheckRoutine);
	}

	private IEnumerator _EffectTimeCheck(float p_Time)
	{
		yield return Yielders.Get(p_Time);
		this.m_EffectStart = false;
		this.DisableEffect();
		yield break;
	}

	private void DisableEffect()
	{
		NormalSingleton<UILobbyEffectPoolManager>.instance.Relese_Pool_Object(this.m_GO.name, this);
	}
}
