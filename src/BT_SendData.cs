/*
 * On click, sends knowledge data through GameMgr's sender in the production version, and through a
 * local FTPSendKnowledgeData otherwise. It gives the same press pulse as the other buttons.
 */
using UnityEngine;

public class BT_SendData : MonoBehaviour {

	FTPSendKnowledgeData Sender = new FTPSendKnowledgeData ();

    void FixedUpdate()
    {
        Vector3 NewScale = transform.localScale * 0.9f + Vector3.one * 0.1f;
        transform.localScale = NewScale;
    }

    void OnMouseDown()
    {
        transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);

		if( PrefMgr.IsProdVersion() )
		{
        	GameMgr.m_Instance.m_KnowledgeDataSender.SendData();
		}
		else
		{
			Sender.SendData();
		}
    }
}
