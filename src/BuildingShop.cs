/*
 * A shop that trades items dropped on it: each dropped object whose name matches the input item
 * uses up one unit of the required quantity, and when that reaches zero, Do spawns the output
 * items and resets the request from m_InputModel. Start registers the shop with BuildingManager,
 * first clearing the list when its first entry is null. UpdateGraphic shows input and output icons
 * and quantities on the four sibling objects under the shop's parent.
 */
using UnityEngine;
using System;

public class BuildingShop : BuildingBase 
{
	public EconomicData m_Input = new EconomicData( 1, string.Empty );
	public EconomicData m_Output = new EconomicData( 1, string.Empty );
	public EconomicData m_InputModel = new EconomicData( 1, string.Empty );
	
	void Start()
	{
		if( BuildingManager.Instance.m_LShop.Count!=0 && BuildingManager.Instance.m_LShop[0]==null)
			BuildingManager.Instance.m_LShop.Clear();
		BuildingManager.Instance.m_LShop.Add( this );	

		if( m_LIcon.Count == 0 )
			Fill();
		Init();
	}

	virtual public void Init()
	{

	}
	
	public void UpdateGraphic()
	{
		if( m_LIcon.Count == 0 )
			Fill();
		
		// Nothing is drawn until both items are set.
		if( m_Input.m_Object == string.Empty || m_Output.m_Object == string.Empty )
			return;
		
		if( !m_LIcon.ContainsKey( m_Input.m_Object ) ){
			Debug.Log("Error : "+m_Input.m_Object);
		}
		if( !m_LIcon.ContainsKey( m_Output.m_Object ) ){
			Debug.Log("Error : "+m_Output.m_Object);
		}
		
		Material MatFrom = (Material)Resources.Load( m_LIcon[ m_Input.m_Object ] );
		Material MatTo = (Material)Resources.Load( m_LIcon[ m_Output.m_Object ] );
		
		transform.parent.FindChild( "Type_From" ).GetComponent<Renderer>().material = MatFrom;
		transform.parent.FindChild( "Type_To" ).GetComponent<Renderer>().material = MatTo;
		
		transform.parent.FindChild( "Val_From" ).GetComponent<TextMesh>().text = m_Input.m_Quantity.ToString();
		transform.parent.FindChild( "Val_To" ).GetComponent<TextMesh>().text = m_Output.m_Quantity.ToString();
	}

	public override void OnUserPay( GameObject g )
	{
		string localName = g.name.Replace( "(Clone)" , String.Empty );
		// Example: input quantity 3; the first two matching drops play the coin sound, the third
		// reaches 0 and runs Do.
		if( m_Input.m_Quantity>0 && localName == m_Input.m_Object )
		{
			m_Input.m_Quantity--;
			Destroy( g );
			if( m_Input.m_Quantity<=0 )
			{
				// Called through BuildingManager's current selection, which is how
				// Accessoire.OnTouchUp reaches this method.
				BuildingManager.Instance.CurrentSelected.Do();
			}else{
				this.PlaySound("Sound/moneyDrop");
			}
			UpdateGraphic();
		}
	}

	override public void Do()
	{
		// m_LPrefab maps the output item to a resource path; m_Output.m_Quantity copies spawn at
		// the shop on z 0.
		string FileName = m_LPrefab[ m_Output.m_Object ];
		for( int i=0; i<m_Output.m_Quantity; ++i )
		{
			GameObject.Instantiate( (GameObject)Resources.Load( FileName ) , new Vector3( transform.position.x , transform.position.y , 0.0f ) , Quaternion.identity );
		}
		this.PlaySound("Sound/CaisseEnregistreuse");
		// Resets the request from the model, redraws, then lets subclasses pick a new trade in
		// Init.
		m_Input.m_Object = m_InputModel.m_Object;
		m_Input.m_Quantity = m_InputModel.m_Quantity;
		UpdateGraphic();
		Init();
    }
}
