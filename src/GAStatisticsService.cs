using UnityEngine;

using GameAnalyticsSDK;
using GameAnalyticsSDK.Events;



/// <summary>
/// Gestion analytics avec GameAnalytics
/// </summary>
public class GAStatisticsService : StatisticService
{
	// autorisations mobile app generator
	bool m_SendGameAnalytics = true;

	/// <summary>
	/// Progression metrics are split on ':' into at most three tiers.
	/// </summary>
	char[] splitChar = new char[] { ':' };

	public GAStatisticsService()
	{
	}
	
	public bool IsSupported()
	{
		return true;
	}
	
	public void Init()
	{
	}
	
	public void NotifyGamePlay()
	{
	}
	
	public void NotifyGameQuit()
	{
	}
	
	/// <summary>
	/// The group is ignored; every metric goes out as a design event.
	/// </summary>
	public void NotifyCustomMetric( string _Metric, string _Group)
	{
		// Nothing is sent from the Unity editor, so test sessions stay out of the analytics data.
		if ((m_SendGameAnalytics == false) || Application.isEditor)
			return;

		// Pour l'instant tout en design
		GA_Design.NewEvent( _Metric);
	}
	
	/// <summary>
	/// "Design" sends a valued design event. "ProgressionStart", "ProgressionComplete" and
	/// "ProgressionFail" send progression events. Any other group is dropped silently.
	/// </summary>
	public void NotifyCustomMetricValue( string _Metric, string _Group, float _Value)
	{
		if ((m_SendGameAnalytics == false) || Application.isEditor)
			return;

		// Pour l'instant tout en design
		if (_Group == "Design")
		{
			// Message classique
			GA_Design.NewEvent( _Metric, _Value);
		}
		else
		{
			// Pour l'instant juste pour Progression

			// Métric par défaut est chapitre/tuile/niv
			string[] Words = _Metric.Split( splitChar, 3, System.StringSplitOptions.RemoveEmptyEntries);

			// récupérer le type progression
			if (_Group == "ProgressionStart")
				SendEventProgression( GAProgressionStatus.Start, Words, _Value);

			// récupérer le type progression
			if (_Group == "ProgressionComplete")
				SendEventProgression( GAProgressionStatus.Complete, Words, _Value);

			// récupérer le type progression
			if (_Group == "ProgressionFail")
				SendEventProgression( GAProgressionStatus.Fail, Words, _Value);
		}
	}

	//method for sending out a game design event specific for in-app purchases
	public void NotifyBuyEvent(string currency, int amount, string itemId) 
	{
		if ((m_SendGameAnalytics == false) || Application.isEditor)
			return;

		string itemType = "Buy";
		string cartType = "InApp";
		// The amount goes through unchanged, and every purchase is tagged with item type "Buy" and
		// cart type "InApp".
		GA_Business.NewEvent(currency, amount, itemType, itemId, cartType);
	}

	void SendEventProgression( GAProgressionStatus _Status, string[] Words, float _Value)
	{
		if ((m_SendGameAnalytics == false) || Application.isEditor)
			return;

		// Only one to three tiers are sent, and empty parts are removed first. For example, "a::b"
		// becomes two tiers, and an empty metric sends nothing.
		switch (Words.Length)
		{
			case 1:
                // The score is rounded to an int because progression events take an integer score.
                // For example, 2.5 rounds to 2 under banker's rounding.
                GA_Progression.NewEvent(_Status, Words[0], Mathf.RoundToInt(_Value));
				break;
			case 2:
                GA_Progression.NewEvent(_Status, Words[0], Words[1], Mathf.RoundToInt(_Value));
				break;
			case 3:
                GA_Progression.NewEvent(_Status, Words[0], Words[1], Words[2], Mathf.RoundToInt(_Value));
				break;
		}
	}
}
