using System;
using UnityEngine;

/// <summary>
/// Wraps a function so that it runs at most once per frame, on the first Value read in that frame.
/// Later reads in the same frame return the cached result. m_LastFrame starts at -1 so the first
/// read always calls the function.
/// </summary>
public class PerFrameFuncCache<T>
{

	private Func<T> m_Proxied;
	public PerFrameFuncCache(Func<T> _A)
	{
		m_Proxied = _A;
	}

	private T m_Cached;
	private int m_LastFrame = -1;

	public T Value
	{
		get
		{
			if(m_LastFrame != Time.frameCount)
			{
				m_Cached = m_Proxied();
				m_LastFrame = Time.frameCount;
			}
			return m_Cached;
			
		}
	}
}
