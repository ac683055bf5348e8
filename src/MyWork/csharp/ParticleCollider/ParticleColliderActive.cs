/*
 * Keeps a collider off each time the object is enabled, until the particle's start delay plus half
 * its duration has passed; with a delay of 0.2 s and a duration of 1 s, it turns on after 0.7 s.
 */
using UnityEngine;

public class ParticleColliderActive : MonoBehaviour
{
	public Collider m_Collider;
    public ParticleSystem m_Particle;
    public float m_ActiveTime;

    private float m_Timer;

    private void Awake()
    {
		m_Collider.enabled = false;
		m_Timer = 0;
        m_ActiveTime = m_Particle.startDelay + (m_Particle.duration * 0.5f);
    }

    private void OnEnable()
    {
		m_Collider.enabled = false;
		m_Timer = 0;
        m_ActiveTime = m_Particle.startDelay + (m_Particle.duration * 0.5f);
    }

    void Update()
    {
		if(!m_Collider.enabled)
		{
			m_Timer += Time.deltaTime;
			if(m_Timer >= m_ActiveTime)
			{
				m_Collider.enabled = true;
			}
		}
    }
}
