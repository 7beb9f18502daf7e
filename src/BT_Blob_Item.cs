using UnityEngine;
using System.Collections.Generic;


public class BT_Blob_Item : BT_Generic_Item {

	
	public int m_CoeffX = 1;
	public int m_CoeffY = 1;
	


	public List<SelectedCutPoint> m_LSelectedCutPoint = new List<SelectedCutPoint>();
	
	public int GetSlicedColumn()
	{
		//Si pas blob, pas de split vertical possible
		if( m_CoeffX==1 && m_CoeffY==1)
			return -1;
		// The column index j runs from 0 to m_CoeffY, hence m_CoeffY+1 slots. Two selected points
		// on the same column mark a vertical cut, and the first column to reach two wins.
		int[] _NbColumn = new int[m_CoeffY+1];
		foreach(SelectedCutPoint curCut in m_LSelectedCutPoint)
		{						
			string[] _tab =curCut.m_Name.Split('_');						
			// Assumes every cut point name has the form "Cut_i_j", as built in CreateCutPointBlob;
			// any other name fails here.
			int _iColumn = int.Parse(_tab[2]);			
			_NbColumn[_iColumn]++;
			if(_NbColumn[_iColumn]==2)			
				return _iColumn;					
		}
		return -1;
	}
	
	//idem
	public int GetSlicedRow()
	{
		if(m_CoeffX==1 && m_CoeffY==1)
			return -1;
		// Counts how many selected cut points share each row index, read from the second field of
		// a "Cut_i_j" name; the first row reached by two cut points is the one to slice along. The
		// array has m_CoeffX+1 slots because the row index i runs from 0 to m_CoeffX.
		int[] _NbRow = new int[m_CoeffX+1];
		foreach(SelectedCutPoint curCut in m_LSelectedCutPoint)
		{			
			string[] _tab =curCut.m_Name.Split('_');
			int _iRow = int.Parse(_tab[1]);
			_NbRow[_iRow]++;
			if(_NbRow[_iRow]==2)			
				return _iRow;					
		}
		return -1;
	}

		
	public override void OnSimpleTouchDown ()
	{		
	}
	
	
	
	
	public override void OnDoubleTouchDown ()
	{
		if( m_Value == 10)
		{
			// Merging ten blocks of 10^m_TenPow into one block of the next power stops at power 3.
			// For example, ten tens at power 1 become a single unit at power 2.
			if(m_TenPow+1>3)
				return;
			
			//On reconstitue les orientoirs
			DestroyJoint_Down();
			DestroyJoint_Up();
			
			
			
			NumSceneDirectoryServices.m_Instance.m_ActionMgr.Add( new Act_CreateNumb(1, transform.position, m_TenPow+1) );
			Destroy(false);
		}
		else
		{
			if(m_TenPow-1<0)
				return;
				
			
			//On reconstitue les orientoirs
			DestroyJoint_Down();
			DestroyJoint_Up();
				
			// Breaks a block of value v at power p into v blocks, each worth ten of power p-1,
			// laid out one unit apart along x. For example, 3 at power 2 gives three blocks of 10
			// at power 1.
			for( int i=0; i<m_Value ; i++)
				NumSceneDirectoryServices.m_Instance.m_ActionMgr.Add( new Act_CreateNumb(10, transform.position+new Vector3(i,0,0), m_TenPow-1) );
			Destroy(false);
		}
	}
	
	
	
					
	public void CreateCutPointBlob()
	{
		GameObject _GO = new GameObject("CutPointList");		
		GameObject _Root= gameObject;
		
		_GO.transform.position = transform.position;
		_GO.transform.parent = _Root.transform;			
		
		float _deltaX = m_CoeffX/2f;
		float _deltaY = m_CoeffY/2f;


		 
		
		// Only the border points of the (m_CoeffX+1) x (m_CoeffY+1) lattice are created, centred
		// on the block. For example, a 2x3 blob gives points at x from -1 to 1 and y from -1.5 to
		// 1.5.
		for( int i=0; i<m_CoeffX+1 ; i++)
		{			
			for( int j=0; j<m_CoeffY+1 ; j++)
			{
				//only outlier
				if(j==0 || j==m_CoeffY ||i==0 || i==m_CoeffX )
				{
					GameObject _GOs = new GameObject("Cut_"+i+"_"+j);
					_GOs.transform.parent = _GO.transform;			
					_GOs.transform.position =  transform.position + new Vector3(i-_deltaX, j-_deltaY,0.0f);
				}
			}
		}
	}
	
	public override void ManualStart()
	{		
		m_NumType = NumFactory.NumType.BLOB;
		
		// When m_RlMgr already exists, setup has already run, so the texture, collider, rules and
		// cut points are not built a second time.
		if(m_RlMgr)
			return;
		
			
		
		GetComponentInChildren<Blob_TextureMaker>().Setup(m_CoeffX, m_CoeffY);
		
		BoxCollider _Collider = (BoxCollider)GetComponent<Collider>();
		_Collider.size = new Vector3(m_CoeffX,  m_CoeffY, 1f);
		
		m_RlMgr =  gameObject.AddComponent<RlMgr>();
		
		
		m_RlMgr.Add(new RlBlob(),-1);
		m_RlMgr.Add( new RlDragNDrop(),-1);
		
		
		StartPosition = transform.position;
		
		ApplyRoot(null);
			
		CreateCutPointBlob();
	}
	
	
	
	
	
	
	
	public override void SetPhysic(bool _b)
	{
		
		
		
		GetComponent<Rigidbody>().useGravity = _b;
		BoxCollider _Collider = (BoxCollider)GetComponent<Rigidbody>().GetComponent<Collider>();
		
		
		Vector3 _size =  _Collider.size;
		
		
		
		
		if(_b)
		{
			_Collider.center = m_ColliderCenter;
			//pour que les collider physique soient à l'arriere des collider de separation			
			_size.z=1;
		}
		else
		{	
			//On retient a parti de quelle position il a été desactivé et on reprend sa position telle quelle
			//meme si cela empeche d'avoir une resolution infini au niveau des skinnmesh
			//car sinon on serait obligé de changer la taille des collider physique a chaque frame, ce qui est idiot
			if(_size.z != 0)
				{
					m_ColliderCenter = _Collider.center;	
					
				}
			
			//besoin pour que les newton deviennent inerte aux collisions
			Vector3 _Temp = _Collider.center;
			// Moving the center back by 2 and flattening z takes this collider out of the depth
			// used by the other physics colliders.
			_Temp.z=  _Temp.z-2;
			
			
			_Collider.center =  _Temp;
					
			
			
			_size.z=0;	
			
		}
		
		
		_Collider.size = _size;
	}
	
	
	
	
	
	
	public void Slice(int firstpart)
	{
		BT_Generic_Item _GI = this;		
		if(_GI.m_Value <=1)
			return;
			
		BT_TetriBlock_Item _otherOut=null;
		BT_TetriBlock_Item _otherIn=null;
		BT_Generic_Item _dragged=null;
			


				
		_dragged = finddragged(_GI);
		if(_dragged != null)
			_dragged.OnTouchUp();
			
				
		//Search other omine, we don't know who start at array relation
		if(GetComponent<CustomFixedJoint>() &&  GetComponent<CustomFixedJoint>().connectedBody)
			_otherOut = GetComponent<CustomFixedJoint>().connectedBody.GetComponent<BT_TetriBlock_Item>();
			
		if(_GI.m_JoinedFrom)
			_otherIn = 	_GI.m_JoinedFrom.GetComponent<BT_TetriBlock_Item>();

	
		// Slice 1 2 3 4  , on slice on 3 (piece de 1)
		int _secondpart = _GI.m_Value - firstpart ;
		
		// Places the new pieces starting from the bottom unit of a vertical stack of m_Value units
		// centred on this block. For example, with a value of 4 the offset is -1.5.
		Vector3 _offset =gameObject.transform.position+new Vector3(0,-(_GI.m_Value/2f)+.5f,0);
		
		
			
		
		List<int> _tab = new List<int>();
		_tab.Add(firstpart);
		_tab.Add(_secondpart);
		
		// The joints on both sides are passed along so the new pieces can be re-attached where
		// this block was, and only after that is this block destroyed.
		NumSceneDirectoryServices.m_Instance.m_ActionMgr.Add( new Act_CreateNumbList(_tab,_offset, _otherOut, _otherIn, _GI.m_TenPow, false));	

		_GI.Destroy(false);
	
		
		
	}
	
	
	
	
	public override List<BT_Generic_Item> GetItmRecursivlyUP()
	{
		
		//Dans le cas du GetItmRecursivlyUP qui remonte vers le haut la notion de connectedBody n'existe plus
		BT_Generic_Item _BTUp = null;
		if(m_JoinedFrom!=null)
			 _BTUp = m_JoinedFrom.GetComponent<BT_Generic_Item>();
		
		
		List<BT_Generic_Item> _tab = new List<BT_Generic_Item>();
		_tab.Add(this);
		
		if(_BTUp!=null)
			_tab.AddRange( _BTUp.GetItmRecursivlyUP() );
		
		return _tab;
	}
	
	
	
	//Remplace en partie le base
	//sauf l'absence de BT_TetriBlock_Item\basis
	public override int SetPhysic_ChainDown(bool _b, int Nb=0 )
	{		
		SetPhysic(_b);
		
		CustomFixedJoint _cj =gameObject.GetComponent<CustomFixedJoint>();
		if( _cj!=null)
			if(_cj.connectedBody !=null )
			{		
				
				BT_Generic_Item _b2 =  _cj.connectedBody.GetComponent<BT_Generic_Item>();
				
				
				// Recurses down the joint chain, so Nb ends up as the chain length below this
				// block. A joint left with no body is removed at once.
				_b2.SetPhysic_ChainDown(_b,  Nb+1);
								
				//ATTENTION ici
				//la SWF_Animation release aussi quand elle a le focus
				FlashManager.m_Instance.ShowOnTop(_b2.GetComponentInChildren<SWF_Animation>() );
				Nb++;
			}
			else
				DestroyImmediate(_cj);
		
		return Nb;
	}		
	 //Method explicite, depuis le haut
	 //meme si kase prise sur le haut en fait
	//Remplace en partie le base
	//sauf l'absence de BT_TetriBlock_Item\basis
	public override int SetPhysic_ChainUp(bool _b, int Nb=0 ) 
	{		
		
								
		SetPhysic(_b);
								
		
		if( m_JoinedFrom!=null)
		{
			BT_Generic_Item _b2 =  m_JoinedFrom.GetComponent<BT_Generic_Item>();
				_b2.SetPhysic_ChainUp(_b, Nb+1);
								
				//ATTENTION ici
				//la SWF_Animation release aussi quand elle a le focus
				FlashManager.m_Instance.ShowOnTop( _b2.GetComponentInChildren<SWF_Animation>() );
				Nb++;
		}
		
		return Nb;
	}		
	
	
	
	
	
	
	//cote down vue comme hiebrachie
	public override List<BT_Generic_Item> GetItmRecursivlyDOWN()
	{
				
				
		BT_Generic_Item _BTDown = null;
		CustomFixedJoint _FixedJoint =   GetComponent<CustomFixedJoint>();
		
		if(_FixedJoint && _FixedJoint.connectedBody)
		 _BTDown =   _FixedJoint.connectedBody.GetComponent<BT_Generic_Item>();
		
		List<BT_Generic_Item> _tab = new List<BT_Generic_Item>();
		_tab.Add(this);
		
		if( _BTDown!=null)
		{
			List<BT_Generic_Item> _tBelow =  _BTDown.GetItmRecursivlyDOWN();
			
			_tab.AddRange( _tBelow);	
			
		}
		
		return _tab;
	}
	
	
	
	public override void CustomUpdate()
	{
		
	}	
		
}
