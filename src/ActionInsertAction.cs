/*
 * Wraps an action built by a factory delegate: on the first step the factory is called and its
 * result started, then each step forwards to that action's Update_LL until it returns false, and
 * ending the wrapper calls the inner EndAction. Abort builds the inner action if needed so it can
 * abort it.
 */
using UnityEngine;
using System.Security.Cryptography;

public class ActionInsertAction : ActionDelegate
{
	ActionBase m_ActToCreate;

	public event ActDel m_Func;
	public delegate ActionBase ActDel();

	private bool m_Started = false;

	public ActionInsertAction(ActDel _func)
	{
        m_Aborted = false;
		m_Func = _func;

        StartActionEvent += delegate {};

        DoActionEvent += delegate {
            if (!m_Started)
            {
                // The factory must return an action; a null result throws on the next line.
                m_ActToCreate = m_Func();
                m_Started = true;
                m_ActToCreate.StartAction();
            }
            return m_ActToCreate != null && m_ActToCreate.Update_LL();
        };

        EndActionEvent += delegate {
            if (m_ActToCreate != null)
                m_ActToCreate.EndAction();
        };
	}

	#region Implementation
    public override void Abort()
    {
        m_Started = true;
        if (m_ActToCreate == null)
        {
            m_ActToCreate = m_Func();
        }
        m_ActToCreate.Abort();
        // Dropped once aborted, so the do and end hooks that the base abort fires leave it alone.
        m_ActToCreate = null;
        base.Abort();
    }
	#endregion
}
