/*
 * A component that passes matching, adding and completion checks to an injected IConfigRequester
 * and ticks an ActionMgr every frame. Awake starts the ActionMgr before calling the Init hook.
 * SetRequester has to run before Match, Add, IsComplete or GetLConf. Subclasses draw their state
 * through Init, UpdateDisplay and Display.
 */
using UnityEngine;
using System.Collections.Generic;

public class ConfigRequestDisplayer : MonoBehaviour {

    protected IConfigRequester m_CfRequester;
    protected ActionMgr m_ActMgr = new ActionMgr();

	// Use this for initialization
	void Awake ()
    {
        m_ActMgr.Start();
        Init();
	}
	
	// Update is called once per frame
	void Update ()
    {
        m_ActMgr.Update();
	}

    public bool Match(IConfig _conf)
    {
        return m_CfRequester.ConfigMatch(_conf);
    }

    public bool Add(IConfig _conf)
    {
        bool IsValid = m_CfRequester.Add(_conf);
        // Redraws after every attempt, including ones the requester rejects.
        this.UpdateDisplay();
        return IsValid;
    }

    public bool IsComplete()
    {
        return m_CfRequester.RequestComplete();
    }

    public void SetRequester(IConfigRequester _Requester)
    {
        m_CfRequester = _Requester;
    }

    public List<IConfig> GetLConf()
    {
        return m_CfRequester.GetRequest();
    }

    protected virtual void Init() { }
    protected virtual void UpdateDisplay() { }
    public virtual void Display(bool _value) {}
}
