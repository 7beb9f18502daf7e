/*
 * Speech bubble that shows the items of a ConfigRequester and greys out those already met. Create
 * instantiates the prefab, wraps the matcher and requested configs in a ConfigRequester, and
 * builds one display object per config through the factory selected by the display type. Init
 * registers the four display factories and queues an elastic scale-in of the bubble from 0 to 1
 * over 0.5 s.
 */
using UnityEngine;
using System.Collections.Generic;


/// <summary>
/// Bubble request.
/// 
/// Affiche une bulle contenant des Num selon la configuration
/// </summary>
public class BubbleRequest : ConfigRequestDisplayer
{
	private NumDisplayType m_CurrentType;
	
	private Dictionary<NumDisplayType, FactoryRegister<GameObject>> m_DisplayType = new Dictionary<NumDisplayType, FactoryRegister<GameObject>>();
	
	[SerializeField]
	private GameObject m_Content;
	
	[SerializeField]
	private GameObject m_Bubble;

	protected override void Init ()
	{
		m_DisplayType.Add( NumDisplayType.MINI, new FactoryRDisplayMini() );
		m_DisplayType.Add( NumDisplayType.HEAD, new FactoryRDisplayHead() );
		m_DisplayType.Add( NumDisplayType.WRITE, new FactoryRDisplayWrite() );
		m_DisplayType.Add( NumDisplayType.FULLROD, new FactoryRDisplayFullRod() );
		
		// Changement d'échelle
		m_Bubble.transform.localScale = Vector3.zero;
		ActionInterpolate ActInt = new ActionInterpolate( InterpolateFct.Equations.ElasticEaseOut, 0, 1, 0.5f);
		ActInt.m_UpdateValue += delegate() {
			float scale = ActInt.GetValue();
			m_Bubble.transform.localScale = new Vector3(scale,scale,scale);
		};
		m_ActMgr.Add(ActInt);
	}
	
	static public BubbleRequest Create( NumDisplayType _displaytpe, IMatcherConfig _matcher, params IConfig[] _request)
	{
		GameObject bubbleRequestPrefab = Resources.Load<GameObject>("Prefab/BubbleRequest");
		GameObject bubbleReq = (GameObject) Instantiate( bubbleRequestPrefab);
		
		BubbleRequest br = bubbleReq.GetComponent<BubbleRequest>();
		ConfigRequester request = new ConfigRequester( _matcher, _request);
		br.m_CurrentType = _displaytpe;
		br.SetRequester( request);
		br.ComputeDisplay();
		
		return br;
	}

	protected override void UpdateDisplay ()
	{
		// Update de l'affichage.
		List<bool> LRes = m_CfRequester.GetResult();
		// Children are paired with results by position, so child order has to follow the order in
		// which ComputeDisplay created the items, and the result list needs an entry for every
		// child.
		int i=0;
		foreach ( Transform t in m_Content.transform)
		{
			if (LRes[i])
            {
				Renderer[] LRend = t.GetComponentsInChildren<Renderer>();
				for ( int j=0;j<LRend.Length;j++)
				{
					LRend[j].material.color = new Color(0,0,0,0.5f);
				}
			}
			i++;
		}
	}

	private void ComputeDisplay()
	{
		List<IConfig> requestConfigs = m_CfRequester.GetRequest();
		
		for ( int i=0; i<requestConfigs.Count; i++)
		{
			// The factory dictionary is filled only in Init, so Init must have run before this
			// lookup.
			GameObject newRequestItem = m_DisplayType[m_CurrentType].FindOrInstantiate(requestConfigs[i]);
			newRequestItem.transform.parent = m_Content.transform;
			newRequestItem.transform.localPosition = Vector3.zero;
			newRequestItem.transform.localScale = Vector3.one;
		}
		
		// Recaler les items
		int currentItemCount = m_Content.transform.childCount;
		int currentCounter = 0;
		
		foreach (Transform t in m_Content.transform)
		{
			// The layout counts every child of the content, not only the new ones. Example with 3
			// children: c = 0, 1, 2 give x = -0.9, 0.1 and 1.1, which is a step of 1 unit per
			// item.
			t.transform.localPosition = new Vector3((float) (-currentItemCount*0.6f+currentCounter)/2.0f + (float) currentCounter*0.5f,0,0);
			currentCounter++;
		}
	}	
}
