/*
 * Shows a target sum in a bubble. Init parses a goal string such as "3", "2+h4" or "1+2+3" into
 * one to three numbers. Each number is written into a text slot or replaced by a loaded picture
 * prefab, and the sum is read aloud through NbrSoundMgr. Update replays the background's
 * AnimationScript every three seconds, and Tilt runs a two-step scale bounce through the shared
 * action manager. Start registers the static Instance and clears the display with an empty goal,
 * so Init needs the Head2 and Head3 child layouts to be present.
 */
using UnityEngine;

public class BubbleGoalScript : MonoBehaviour
{
	public GameObject m_BG;
	/// <summary>
	/// Set in Start, so the bubble started last replaces any earlier one.
	/// </summary>
	public static BubbleGoalScript Instance = null;
	/// <summary>
	/// Time of the last background replay; Update replays once more than three seconds have passed
	/// since it.
	/// </summary>
	public float m_LastTick;
	public string m_Goal = string.Empty;
	private void Update()
	{
		// With m_LastTick at 10.0, the replay fires on the first frame after 13.0, and the next
		// window is measured from that frame.
		if(Time.time - m_LastTick > 3.0f)
		{
			m_LastTick = Time.time;
			// If the background has no AnimationScript in its children, the tick still advances
			// but nothing plays.
			if(m_BG && m_BG.GetComponentInChildren<AnimationScript>())
			{
				m_BG.GetComponentInChildren<AnimationScript>().Play();
			}
		}
	}
	private void Start()
	{
		Instance = this;
		Init(string.Empty);
	}
	public void Tilt()
	{
		// Moving the tick back five seconds, more than the three-second period, makes the next
		// Update replay the background at once, alongside the bounce.
		m_LastTick = Time.time - 5.0f;
		ActionSerie ActS = new ActionSerie();
		float MaxScale = 1.0f;
		float EndScale = 1.5f;
		// First half of the bounce grows the scale from 1 to 1.5 over 1 second. The second action,
		// added after it to the same ActionSerie, shrinks it back to 1.
		ActionInterpolateVec3 ActIntV2 = new ActionInterpolateVec3(
			InterpolateFct.Equations.BounceEaseOut, 
			new Vector3(MaxScale, MaxScale, MaxScale), 
			new Vector3(EndScale, EndScale, EndScale), 1.0f, null);
		// Each update writes the interpolated value straight onto localScale, replacing any other
		// scaling while the tween runs.
		ActIntV2.m_UpdateValue += () => 
		{
			this.transform.localScale = ActIntV2.GetValue();
		};
		ActS.AddAction(ActIntV2);
		ActionInterpolateVec3 ActIntV3 = new ActionInterpolateVec3(
			InterpolateFct.Equations.QuadEaseOut, 
			new Vector3(EndScale, EndScale, EndScale), 
			new Vector3(MaxScale, MaxScale, MaxScale), 1.0f, null);
		ActIntV3.m_UpdateValue += () => 
		{
			this.transform.localScale = ActIntV3.GetValue();
		};
		ActS.AddAction(ActIntV3);
		// The serie only runs once it is handed to the shared manager, so
		// NumSceneDirectoryServices.m_Instance must already exist.
		NumSceneDirectoryServices.m_Instance.m_ActionMgr.Add(ActS);
	}
	/// <summary>
	/// Each call first destroys spawned pictures and hides every number and plus sign in both
	/// layouts. A new goal therefore replaces the previous one completely.
	/// </summary>
	public void Init(string _goal = "")
	{
		m_Goal = _goal;
		bool activate = false;
		transform.FindChild("Head2").FindChild("H1").gameObject.ClearAllChild();
		transform.FindChild("Head2").FindChild("H2").gameObject.ClearAllChild();
		transform.FindChild("Head2").FindChild("H1").GetComponent<Renderer>().enabled = false;
		transform.FindChild("Head2").FindChild("H2").GetComponent<Renderer>().enabled = false;
		transform.FindChild("Head2").FindChild("Plus").GetComponent<Renderer>().enabled = false;

		transform.FindChild("Head3").FindChild("H1").gameObject.ClearAllChild();
		transform.FindChild("Head3").FindChild("H2").gameObject.ClearAllChild();
		transform.FindChild("Head3").FindChild("H3").gameObject.ClearAllChild();
		transform.FindChild("Head3").FindChild("H1").GetComponent<Renderer>().enabled = false;
		transform.FindChild("Head3").FindChild("H2").GetComponent<Renderer>().enabled = false;
		transform.FindChild("Head3").FindChild("H3").GetComponent<Renderer>().enabled = false;
		transform.FindChild("Head3").FindChild("Plus1").GetComponent<Renderer>().enabled = false;
		transform.FindChild("Head3").FindChild("Plus2").GetComponent<Renderer>().enabled = false;

		if(_goal != string.Empty)
		{
			activate = true;
		}
		// The background shows only for a non-empty goal.
		m_BG.gameObject.SetActive(activate);

		// Splitting an empty goal gives one empty part, so the one-part branch returns after the
		// clearing. Four or more parts match no branch and leave an empty bubble with the
		// background shown.
		string[] goal_split = _goal.Split('+');
		if (goal_split.Length == 1)
		{
			if(goal_split[0] == string.Empty) return;
			string goal_1 = goal_split[0];
			bool picture_1 = false;
			// Any 'h' in a part is removed and switches that number to picture mode, e.g. "h4"
			// becomes 4 shown as a picture. int.Parse throws a FormatException if the rest is not
			// an integer.
			if(goal_split[0].Contains("h"))
			{
				goal_1 = goal_1.Replace("h", string.Empty);
				picture_1 = true;
			}
			// A single number goes in the middle slot H2 of the three-slot layout.
			ShowHead("Head3", int.Parse(goal_1), "H2", picture_1);

			// The spoken text is the stripped number, so "h4" is read as "4".
			NbrSoundMgr.PlayNumberSentence(new System.Collections.Generic.List<string>() { goal_1 }, NbrSoundMgr.Option.BASE);
		}
		if (goal_split.Length == 2)
		{
			string goal_1 = goal_split[0];
			string goal_2 = goal_split[1];
			bool picture_1 = false;
			bool picture_2 = false;
			if(goal_split[0].Contains("h"))
			{
				goal_1 = goal_1.Replace("h", string.Empty);
				picture_1 = true;
			}
			if(goal_split[1].Contains("h"))
			{
				goal_2 = goal_2.Replace("h", string.Empty);
				picture_2 = true;
			}
			// Two parts, e.g. "2+h3", put text 2 in H1 and the picture for 3 in H2, show the plus
			// sign and speak "2", "PLUS", "3".
			ShowHead("Head2", int.Parse(goal_1), "H1", picture_1);
			ShowHead("Head2", int.Parse(goal_2), "H2", picture_2);
			transform.FindChild("Head2").FindChild("Plus").GetComponent<Renderer>().enabled = true;
			NbrSoundMgr.PlayNumberSentence(new System.Collections.Generic.List<string>() { goal_1, "PLUS", goal_2 }, NbrSoundMgr.Option.BASE);
		}
		if (goal_split.Length == 3)
		{
			string goal_1 = goal_split[0];
			string goal_2 = goal_split[1];
			string goal_3 = goal_split[2];
			bool picture_1 = false;
			bool picture_2 = false;
			bool picture_3 = false;
			if(goal_split[0].Contains("h"))
			{
				goal_1 = goal_1.Replace("h", string.Empty);
				picture_1 = true;
			}
			if(goal_split[1].Contains("h"))
			{
				goal_2 = goal_2.Replace("h", string.Empty);
				picture_2 = true;
			}
			if(goal_split[2].Contains("h"))
			{
				goal_3 = goal_3.Replace("h", string.Empty);
				picture_3 = true;
			}
			// Three parts use all three Head3 slots and both plus signs.
			ShowHead("Head3", int.Parse(goal_1), "H1", picture_1);
			ShowHead("Head3", int.Parse(goal_2), "H2", picture_2);
			ShowHead("Head3", int.Parse(goal_3), "H3", picture_3);
			transform.FindChild("Head3").FindChild("Plus1").GetComponent<Renderer>().enabled = true;
			transform.FindChild("Head3").FindChild("Plus2").GetComponent<Renderer>().enabled = true;
			NbrSoundMgr.PlayNumberSentence(new System.Collections.Generic.List<string>() { goal_1, "PLUS", goal_2,"PLUS", goal_3 }, NbrSoundMgr.Option.BASE);
		}
	}
	/// <summary>
	/// The slot text is set even in picture mode, then its renderer is hidden so only the spawned
	/// prefab shows. n=4 loads "TeteCarre/4". Parenting the copy to the slot lets the next Init's
	/// ClearAllChild remove it.
	/// </summary>
	private void ShowHead(string s,int n, string h, bool isPicture)
	{
		transform.FindChild(s).FindChild(h).GetComponent<TextMesh>().text = n.ToString();
		transform.FindChild(s).FindChild(h).GetComponent<Renderer>().enabled = !isPicture;
		if(isPicture)
		{
			GameObject pref = (GameObject)Resources.Load("TeteCarre/" + n);
			Vector3 pos = transform.FindChild(s).FindChild(h).transform.position;

			GameObject goHead = (GameObject)UnityEngine.Object.Instantiate(pref, pos, Quaternion.identity);
			goHead.transform.parent = transform.FindChild(s).FindChild(h).transform;
		}
	}
}
