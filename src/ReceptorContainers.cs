/*
 * Keeps receptors sorted into named groups, each stored as a list in a dictionary. Registering
 * adds a receptor to a group at most once and creates the group when needed. A receptor may belong
 * to several groups. Validity rolls up from each receptor's IsValide into group checks and then
 * into a check over all groups. Lookups return new lists, so callers can change them without
 * touching the stored groups.
 */
using System.Collections.Generic;
using System;
using System.Linq;
using UnityEngine;

public class ReceptorContainers {
	
	private Dictionary<string, List<ReceptorBase>>	m_DReceptors;

	//-----------------------------------------------//
	public ReceptorContainers() {
		m_DReceptors = new Dictionary<string, List<ReceptorBase>>();
	}

	//-----------------------------------------------//
	public void CreateGroup( string _group ) {
		if( !m_DReceptors.ContainsKey( _group ) ) {
			m_DReceptors.Add( _group, new List<ReceptorBase>() );
		}
	}

	//-----------------------------------------------//
	public void RegisterReceptor( params ReceptorBase[] _aReceptors ) {
		for( int i = 0; i < _aReceptors.Length; i++ ) {
			RegisterReceptor_LL( _aReceptors[i] );
		}
	}
	private void RegisterReceptor_LL( ReceptorBase _receptor ) {
		// Files the receptor under the group named by its own Group property.
		RegisterReceptor( _receptor.Group, _receptor );
	}

	//-----------------------------------------------//
	public void RegisterReceptor( string _group, ReceptorBase _receptor ) {
		if( !m_DReceptors.ContainsKey( _group ) ) {
			m_DReceptors.Add( _group, new List<ReceptorBase>() );
		}
		// Keeps each group free of duplicates, so the same receptor registered twice still counts
		// once.
		if( !m_DReceptors[_group].Contains( _receptor ) ) {
			m_DReceptors[_group].Add( _receptor );
		}
	}

	//-----------------------------------------------//
	public List<ReceptorBase> GetReceptors( string _group ) {
		// Returns a copy, or an empty list for an unknown group.
		List<ReceptorBase> lRcpt = new List<ReceptorBase>();

		if( m_DReceptors.ContainsKey( _group ) ) {
			lRcpt.AddRange( m_DReceptors[_group] );
		}

		return lRcpt;
	}

	//-----------------------------------------------//
	public List<string> ReceptorIsInGroups( ReceptorBase _receptor ) {
		List<string> lgroup = new List<string>();
		
		foreach( string group in m_DReceptors.Keys ) {
			if( m_DReceptors[group].Contains( _receptor ) ) {
				lgroup.Add( group );
			}
		}
		
		return lgroup;
	}

	//-----------------------------------------------//
	public List<string> GetLGroups() {
		return m_DReceptors.Keys.ToList();
	}

	//-----------------------------------------------//
	public void RemoveReceptor( string _group, ReceptorBase _receptor ) {
		if( m_DReceptors.ContainsKey( _group ) && m_DReceptors[_group].Contains( _receptor ) ) {
			m_DReceptors[_group].Remove( _receptor );
		}
	}

	//-----------------------------------------------//
	public void RemoveReceptor( ReceptorBase _receptor ) {
		// Removes the receptor from every group but leaves the groups in place even when they end
		// up empty.
		foreach( List<ReceptorBase> ReceptorLst in m_DReceptors.Values ) {
			if( ReceptorLst.Contains( _receptor ) ) {
				ReceptorLst.Remove( _receptor );
			}
		}
	}

	//-----------------------------------------------//
	public void CleanGroup( string _group ) {
		if( m_DReceptors.ContainsKey( _group ) ) {
			m_DReceptors[_group].Clear();
		}
	}

	//-----------------------------------------------//
	public void RemoveGroup( string _group ) {
		CleanGroup( _group );
		if( m_DReceptors.ContainsKey( _group ) ) {
			m_DReceptors.Remove( _group );
		}
	}

	//-----------------------------------------------//
	public void ClearAll() {
		// Works on a copy of the keys, because removing groups while walking the dictionary's own
		// keys would break the enumeration.
		List<string> LstGp = GetLGroups();
		
		for( int i = 0; i < LstGp.Count; i++ ) {
			RemoveGroup( LstGp[i] );
		}
		
		m_DReceptors.Clear();
	}

	//-----------------------------------------------//
	public bool GroupIsValid( string _group ) {
		bool bValid = false;
		
		if( m_DReceptors.ContainsKey( _group ) ) {
			// An empty group is never valid, even though no member fails.
			bValid = ( m_DReceptors[_group].Count > 0 );
			foreach( ReceptorBase Receptor in m_DReceptors[_group] ) {
				if( !Receptor.IsValide() ) {
					bValid = false;
					break;
				}
			}
		}
		
		return bValid;
	}

	//-----------------------------------------------//
	public bool AllIsValid() {
		bool bValid = false;
		
		// An empty container is invalid. A container where any group is empty is also invalid, for
		// example group A with two valid receptors and group B empty gives false.
		if( !IsEmpty() ) {
			bValid = true;
			
			List<string> LstGp = GetLGroups();
			for( int i = 0; i < LstGp.Count; i++ ) {
				if( !GroupIsValid( LstGp[i] ) ) {
					bValid = false;
					break;
				}
			}
		}
		
		return bValid;
	}

	//-----------------------------------------------//
	private void RemoveNullReference(string _Gp) {
		if( m_DReceptors.ContainsKey( _Gp ) ) {
			// Unity's overloaded == treats destroyed objects as null, so this also drops receptors
			// that have been destroyed.
			m_DReceptors[_Gp].RemoveAll( Rcpt =>
                {
                    if (Rcpt == null)
                        return true;
                    return false;
                } );
		}
	}
	private void RemoveNullReference() {
		// Only the lists change here, not the dictionary, so walking its keys stays valid.
		foreach( string gp in m_DReceptors.Keys ) {
			RemoveNullReference( gp );
		}
	}

	//-----------------------------------------------//
	public bool IsEmpty() {
		return CountReceptors() == 0;
	}

	//-----------------------------------------------//
	public int CountReceptors() {
		int nbReceptor = 0;

		foreach( string gp in m_DReceptors.Keys ) {
			nbReceptor += m_DReceptors[gp].Count;
		}

		return nbReceptor;
	}
}
