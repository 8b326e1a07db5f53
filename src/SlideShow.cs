/*
 * Cycles through a list of textures, advancing CurrentTexture by one index every delay seconds and
 * wrapping to the first after the last.
 */
using UnityEngine;
using System.Collections.Generic;

public class SlideShow : MonoBehaviour {
	public Texture2D CurrentTexture
	{
		get { return m_aoTextures[m_iOffset]; }
	}

	private List<Texture2D> m_aoTextures;
	private int m_iParts;
	private int m_iOffset;
	private float m_fDelay;
	private float m_fTimer;

	void Awake()
	{
		m_iParts = 1;
		m_iOffset = 0;
		m_fDelay = 2.0f;
		m_fTimer = 0.0f;
	}
	
	public void setSlideShow(List<Texture2D> _aoTextures, float _fDelay)
	{
		m_aoTextures = _aoTextures;
		m_iOffset = 0;
		m_iParts = _aoTextures.Count;
		m_fDelay = _fDelay;
		m_fTimer = 0.0f;
	}
	
	void Update () {
		m_fTimer += Time.deltaTime;
		if (m_fTimer > m_fDelay)
		{
		    m_fTimer -= m_fDelay;
			// The modulo wraps the index, so with 3 textures the offset runs 0, 1, 2, 0.
			m_iOffset = (m_iOffset + 1) % m_iParts;
		}
	}
}
