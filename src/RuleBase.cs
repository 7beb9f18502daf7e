/// <summary>
/// base class for all rules
/// </summary>
public class RuleBase
{
	/// <summary>
	/// Set by RuleMgr when the rule is registered; null before that.
	/// </summary>
	protected RuleMgr m_RuleMgr = null;

	public void SetRuleMgr(RuleMgr _ruleMgr)
	{
		m_RuleMgr = _ruleMgr;
	}

	/// <summary>
	/// Start the rule treatment and return true to keep the rule as current.
	/// </summary>
	public virtual bool Start(MultiTouchMgr2 _touchMgr){ return false; }
	
	/// <summary>
	/// update the treatment if the rule is current and return false if the rule abort itself.
	/// </summary>
	public virtual bool Update(MultiTouchMgr2 _touchMgr){return false;}
	
	/// <summary>
	/// end the treatment and return false.
	/// </summary>
	public virtual bool End(MultiTouchMgr2 _touchMgr){return false;}

	/// <summary>
	/// allow you to clear your rule if something go wrong.
	/// </summary>
	public virtual void Abort(){}
}
