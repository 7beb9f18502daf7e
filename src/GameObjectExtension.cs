/*
 * GameObject extension helpers: destroying all children, testing for a component type, collecting
 * configs from IConfigurable components, and computing world bounds of renderers or colliders over
 * a hierarchy. Each bounds method starts from the object's own bounds, or from a zero-size box at
 * its position. A recursive private helper then grows that box with Encapsulate.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public static class GameObjectExtension {
	
    public static void ClearAllChild(this GameObject _go)
	{
		// Children are first copied to a list, because destroying them while iterating the
		// transform would change the enumeration.
		List<GameObject> l_go = new List<GameObject>();
		foreach(Transform t in _go.transform)
		{
			l_go.Add(t.gameObject);
		}
		for(int i = 0; i < l_go.Count;i++)
		{
			// DestroyImmediate removes each child at once rather than at the end of the frame, so
			// the object has no children on return.
			Object.DestroyImmediate(l_go[i]);
		}
	}
	
	public static bool IsTypeOf<T> (this GameObject _go) where T : MonoBehaviour
	 {
		 return (_go.GetComponent<T>() != null);
	 }
	
	/// <summary>
	/// Returns one config per IConfigurable component, in GetComponents order, or an empty list if
	/// there are none.
	/// </summary>
	public static List<IConfig> GetConfigs(this GameObject _go)
	{
		List<IConfig> _retval = new List<IConfig>();
		
		List<MonoBehaviour> l_cp = _go.GetComponents<MonoBehaviour>().ToList();
		foreach(MonoBehaviour cp in l_cp)
		{
			if(cp is IConfigurable)
			  _retval.Add(((IConfigurable)cp).GetConfig());
		}
		return _retval;
	}
	/// <summary>
	/// Returns the first config, or null when the object has no IConfigurable component.
	/// </summary>
	public static IConfig GetConfig(this GameObject _go)
	{
		List<IConfig> _retval = GetConfigs(_go);
		
		if(_retval.Count > 0)
			return _retval[0];
		
		return null;
	}

	public static List<IConfigurable> GetConfigurables(this GameObject _go)
	{
		List<IConfigurable> _retval = new List<IConfigurable>();
		
		List<MonoBehaviour> l_cp = _go.GetComponents<MonoBehaviour>().ToList();
		foreach(MonoBehaviour cp in l_cp)
		{
			if(cp is IConfigurable)
			  _retval.Add((IConfigurable)cp);
		}
		return _retval;
	}
	public static IConfigurable GetConfigurable(this GameObject _go)
	{
		List<IConfigurable> _retval = GetConfigurables(_go);
		
		if(_retval.Count > 0)
			return _retval[0];
		
		return null;
	}

	public static Bounds BoundsRender(this GameObject _go, bool _recurs = true)
	{

		// Fallback when there is no renderer: a zero-size box at the object's position.
		Bounds _bd = new Bounds(_go.transform.position, Vector3.zero);
		
		if(_go.GetComponent<Renderer>() != null)
		{
			_bd = _go.GetComponent<Renderer>().bounds;
		}
		
		if(_recurs)
			BoundsRender_LL(ref _bd, _go, _recurs);
		
		return _bd;
	}
	private static void BoundsRender_LL(ref Bounds _bd, GameObject _go, bool _recurs = true)
	{
		if(_go.GetComponent<Renderer>() != null)
		{
			Bounds _newBd = _go.GetComponent<Renderer>().bounds;
			
			// A zero size marks the box as still empty, so the first real bounds replace it rather
			// than stretching it to the pivot. For example, a seed at the origin plus child bounds
			// centred at (5,0,0) with size 2 gives centre (5,0,0).
			if(_bd.size == Vector3.zero)
			{
				_bd.size = _newBd.size;
				_bd.center = _newBd.center;
			}
			else
				_bd.Encapsulate(_newBd);
		}
		
		if(_recurs)
		{
			foreach(Transform tr in _go.transform)
			{
				BoundsRender_LL(ref _bd, tr.gameObject, _recurs);
			}
		}
	}
	
	
	/// <summary>
	/// Same procedure as BoundsRender, using Collider bounds.
	/// </summary>
	public static Bounds BoundsCollider(this GameObject _go, bool _recurs = true)
	{
		Bounds _bd = new Bounds(_go.transform.position, Vector3.zero);
		
		if(_go.GetComponent<Collider>() != null)
		{
			_bd = _go.GetComponent<Collider>().bounds;
		}
		
		if(_recurs)
			BoundsCollider_LL(ref _bd, _go, _recurs);
		
		return _bd;
	}
	private static void BoundsCollider_LL(ref Bounds _bd, GameObject _go, bool _recurs = true)
	{
		if(_go.GetComponent<Collider>() != null)
		{
			Bounds _newBd = _go.GetComponent<Collider>().bounds;
			
			if(_bd.size == Vector3.zero)
			{
				_bd.size = _newBd.size;
				_bd.center = _newBd.center;
			}
			else
				_bd.Encapsulate(_newBd);
		}
		
		if(_recurs)
		{
			foreach(Transform tr in _go.transform)
			{
				BoundsCollider_LL(ref _bd, tr.gameObject, _recurs);
			}
		}
	}
	
}
