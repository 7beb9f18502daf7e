/*
 * Common base for stroke primitives; the defaults give zero length and zero points until a
 * subclass overrides them.
 */
using UnityEngine;

public class KoStrokeBase
{
	public KoStrokeBase()
	{
	}
	
	public virtual float GetLength()
	{
		return 0f;
	}
	
	public virtual Vector2 GetCenter()
	{
		return Vector2.zero;
	}
	
	public virtual Vector2 GetEnd1()
	{
		return Vector2.zero;
	}
	
	public virtual Vector2 GetEnd2()
	{
		return Vector2.zero;
	}
	
	/// <summary>
	/// Index 1 gives the first end; any other index gives the second.
	/// </summary>
	public virtual Vector2 GetEnd(int i)
	{
		if (i==1)
		{
			return GetEnd1();
		}
		return GetEnd2();
	}
}
