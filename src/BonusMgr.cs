using UnityEngine;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Places star bonuses on free puzzle pieces. Pieces marked as occupied are never offered as free.
/// </summary>
public class BonusMgr : MonoBehaviour
{
	private Puzzle m_Pzl;
	
	public PuzzleBonus m_PzlBonusPrefab;
	
	private List<PuzzleBonus> m_LBonus = new List<PuzzleBonus>();
	private List<PuzzlePiece> m_LPieceOccupied = new List<PuzzlePiece>();
	
	public float m_Timer = 10.0f;
	private float m_TimeStamp;
	
	// Taille minimal du puzzle pour mettre du bonus
	private int m_PuzzleMinSize = 15;
	
	public void AddOccupied( PuzzlePiece _pce)
	{
		m_LPieceOccupied.Add( _pce);
	}
	
	public void SetPuzzle( Puzzle _plz)
	{
		// Old bonuses and occupied marks belong to the previous puzzle, so they are cleared before
		// the new one is set.
		ClearAllBonus();
		m_LPieceOccupied.Clear();
		
		m_TimeStamp = Time.time;
		m_Pzl = _plz;
		
		// Puzzles with 15 pieces or fewer get no bonus.
		if (m_Pzl.LPieces.Count > m_PuzzleMinSize)
			InitializeBonus();
	}
	
	void InitializeBonus()
	{
		// compter les cases libres
		List<PuzzlePiece> LFree = GetFreeLPieces( 0, true);
		
		// max nombre de bonus possibles : semi aléatoire. pour l'instant
		// Evalution du nombre de bonus à poser : termes faux par exemple.
		// le nombre d'étoiles dispo : various. le nbr de tuiles faux. le nbr de tuiles de sud ? Moitié aléa moitié calculé
		int maxBonus = LFree.Count - m_PuzzleMinSize;
		maxBonus /= UnityEngine.Random.Range(3,6);
		// Pour le dernier monstre on ne peut pas se permettre de ne pas avoir de bonus
		if (LFree.Count == m_Pzl.LPieces.Count)
			maxBonus = Mathf.Max(1,maxBonus);

		if ( maxBonus > 0)
		{
			// Retrouver le nbr d'étoile moyen par bonus
			int nbrStarAvrg = (LFree.Count-15)/maxBonus;
			// Creation des bonus
			for ( int i=0; i<maxBonus; i++)
			{
				// dans le cas des parties trop culottée on retire pas tant que creation sans prb
				int index = UnityEngine.Random.Range(0,LFree.Count);
				// CreateBonus picks its own piece, and does nothing once no free piece without a
				// bonus is left.
				CreateBonus(nbrStarAvrg);
				LFree.RemoveAt(index);
			}
		}
	}
	
	public bool IsABonus( PuzzlePiece _pzl)
	{
		bool isBonus = false;
		for ( int i=0; i<m_LBonus.Count; i++)
		{
			if (m_LBonus[i].m_PzlPce == _pzl)
			{
				isBonus = true;
				break;
			}
		}
		return isBonus;
	}
	
	void ClearAllBonus()
	{
		for ( int i=0; i<m_LBonus.Count; i++)
		{
			Destroy(m_LBonus[i].gameObject);
		}
		m_LBonus.Clear();
	}
	
	void Start()
	{
		m_Pzl = FindObjectOfType(typeof(Puzzle)) as Puzzle;
		m_TimeStamp = Time.time;
	}

	
	public PuzzlePiece GetFreePieces( int _maxsize = 0, bool _includeBonus = true)
	{
		// recup la liste
		List<PuzzlePiece> LResult = GetFreeLPieces(_maxsize, _includeBonus);
		
		// Picks from the lowest 90% of free pieces by value. For example, 10 pieces gives an index
		// from 0 to 8.
		PuzzlePiece destination = LResult[ Random.Range(0, (int)((float)LResult.Count*0.9f))];
		return destination;
	}
	
	public int CountFreePiece( int _maxsize = 0, bool _includeBonus = true)
	{
		return GetFreeLPieces(_maxsize, _includeBonus).Count;
	}
	
	public List<PuzzlePiece> GetFreeLPieces( int _maxsize = 0, bool _includeBonus = true)
	{
		// The result is then filtered, so it must not be a list the puzzle keeps.
		List<PuzzlePiece> LResult = m_Pzl.GetFreePiece();

		if (!_includeBonus)
		{
			for ( int i=0; i<m_LBonus.Count; i++)
				LResult.Remove(m_LBonus[i].m_PzlPce);
		}

		if ( _maxsize > 0)
		{
			// A maximum size of zero means no value limit.
			LResult.RemoveAll( delegate(PuzzlePiece p){return p.Value > _maxsize;});
		}
		
		// Retirer les cases déjà occupées
		LResult = LResult.Except(m_LPieceOccupied).ToList();

		// Sorted by ascending value, so callers can choose low or high values by index.
		LResult.Sort( delegate(PuzzlePiece a, PuzzlePiece b) {
			if (a.Value < b.Value)
				return -1;
			if (a.Value > b.Value)
				return 1;
			return 0;
		});

		return LResult;
	
	}
	
	void InitBonus( PuzzleBonus _bonus)
	{
		_bonus.m_BonuMgr = this;
		_bonus.m_Pzl = m_Pzl;
		
		// La piece.
		List<PuzzlePiece> LResult = GetFreeLPieces(0, false);

		// Takes from the top 20% of free pieces by value. The clamp handles very small lists.
		int index = UnityEngine.Random.Range( (int)((float)LResult.Count * 0.8f), LResult.Count); 
		index = Mathf.Clamp( index, 0, LResult.Count-1);
		
		_bonus.m_PzlPce = LResult[index];
	}

	// Pour utilisation interne dynamique pour les monstres.
	public void CreateBonus( PuzzlePiece _plzP, int _stars = -1)
	{
		GameObject go = (GameObject) Instantiate(m_PzlBonusPrefab.gameObject);
		PuzzleBonus bonus = go.GetComponent<PuzzleBonus>();
		m_LBonus.Add( bonus);
		
		bonus.m_BonuMgr = this;
		bonus.m_Pzl = m_Pzl;
		
		// La piece.
		bonus.m_PzlPce = _plzP;
	
		// The default of -1 stars is passed through as is. PuzzleBonus gives it its meaning.
		bonus.m_NbrSubBonus = _stars;
	}
	

	// Pour utilisation interne dynamique pour les monstres.
	public void CreateBonus( int _nbrStars = -1)
	{
		if ( CountFreePiece(0,false) > 0)
		{
			GameObject go = (GameObject) Instantiate(m_PzlBonusPrefab.gameObject);
			PuzzleBonus bonus = go.GetComponent<PuzzleBonus>();
			m_LBonus.Add( bonus);

			InitBonus( bonus);

			bonus.m_NbrSubBonus = _nbrStars;
		}
	}
	
	/// <summary>
	/// Only removes the bonus from the list; the bonus object is not destroyed here.
	/// </summary>
	public void RemoveBonus( PuzzleBonus _bonus)
	{
		m_LBonus.Remove( _bonus);
	}

	// Update is called once per frame
	void Update () 
	{
	}
}
