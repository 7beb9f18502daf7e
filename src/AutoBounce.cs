/*
 * Pulses this object's scale once per second while the picture view is not zoomed. Each pulse
 * queues a two-step series on the shared action manager: grow from the scale captured at Start to
 * 1.75 times that scale over 0.5 s, then shrink back over 0.5 s.
 */
using UnityEngine;
using System.Collections.Generic;

	public class AutoBounce: MonoBehaviour {
		float LastPopTime = 0;
		List<ActionBase> m_LAction = new List<ActionBase>();
		float DeltaPop = 1.0f;
		Vector3 oriScale = Vector3.zero;

		// Use this for initialization
		void Start () {
			// Captured once, so every pulse starts from and returns to the scene scale rather than
			// a scale left mid-animation.
			oriScale = transform.localScale;
		}

		void OnMouseDown () {
		}

		void Update() {
			if (!BT_ShowPicture.Instance.IsZoomed) {
				// With DeltaPop at 1 s and two 0.5 s steps, a new pulse is queued about when the
				// previous one ends.
				if (LastPopTime + DeltaPop < Time.time) {
					LastPopTime = Time.time;
					ScaleMe(transform, oriScale, oriScale * 1.75f, 0.5f, InterpolateFct.Equations.QuadEaseIn, InterpolateFct.Equations.QuadEaseOut);
				}
			}
		}

		public void ScaleMe(Transform t, Vector3 pos1, Vector3 pos2, float dur, InterpolateFct.Equations eq, InterpolateFct.Equations eq2)
		{
			ActionInterpolateVec3 ActIntV = new ActionInterpolateVec3(eq, pos1, pos2, dur);
			ActIntV.m_UpdateValue += ()=>{
				t.transform.localScale = ActIntV.GetValue();
			};

			ActionInterpolateVec3 ActIntV2 = new ActionInterpolateVec3(eq2, pos2, pos1, dur);
			ActIntV2.m_UpdateValue += ()=>{
				t.transform.localScale = ActIntV2.GetValue();
			};

			// The series runs the grow step first and the shrink step second, so the object ends
			// each pulse back at pos1.
			ActionSerie Act = new ActionSerie();
			Act.AddAction(ActIntV);
			Act.AddAction(ActIntV2);
			
			NumSceneDirectoryServices.m_Instance.m_ActionMgr.Add(Act);
			m_LAction.Add(Act);
		}
	}
