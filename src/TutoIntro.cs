/*
 * Runs the intro tutorial as numbered steps on the StepManager beside it. Start either goes
 * straight to the finished state, step 15, or begins at step 0. Each Update runs the block
 * matching CurrentMode, and each block advances through SetMode or WaitAndSet once the scene's
 * blocks and helper objects meet its condition. Step 14 switches to music, saves the slot's
 * tutorial flag and reports the win, and step 15 keeps the nooms hopping. A spoken hint can repeat
 * every 10 s after a step has lasted 5 s.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class TutoIntro : MonoBehaviour
{
#pragma warning disable 0649
	public static float StartTime;

	public List<GameObject> TutoDone;
	public GameObject m_TXTPlay;
	public GameObject m_Toolbox;

	private StepManager StepM;
	public float lastTick;
	public GameObject leftLimit;
	AudioSource soundAmbiance;

	[SerializeField]
	TutoClicFirstNoom tutoClicFirstNoom;

	public static TutoIntro Instance = null;

	void Start()
	{
		Instance = this;

		StepM = GetComponent<StepManager>();

		StartTime = Time.time;
		// A slot that already finished the tutorial shows one random TutoDone object (index 0 to
		// Count-1) and skips to step 15.
		if (GameMgr.m_Instance.m_SlotMgr.CurrentSlot_IsTutoDone()) {
			int rand = UnityEngine.Random.Range(0, TutoDone.Count);
			TutoDone [rand].SetActive (true);
			StepM.SetMode (15);
			SoundMgr.PlayMusic ("Sound/boucleGen", 0.6f);
		}
		else {
			// The looping ambience is kept so that step 14 can pause it when the music starts.
			soundAmbiance = SoundMgr.PlaySoundOnCam ("Sound/Ambiance/ambiance", 0.3f, true); 
			SoundMgr.PlaySoundOnCam ("Sound/bzoing2", 0.4f);
			m_TXTPlay.SetActive (true);

			StepM.SetMode (0);
		}
	}

	public void ClearText()
	{
		FadeOutAlpha[] fadeOutObjects = GameObject.FindObjectsOfType<FadeOutAlpha>();
		foreach (FadeOutAlpha fadeOut in fadeOutObjects)
		{
			fadeOut.Go();
		}
	}

	void Update()
	{
		float CurrentStep = Time.time - StartTime;

		// These are found once per frame, and steps 6, 9 and 11 advance only when the relevant
		// list is empty.
		TutoOneEatOne[] t = GameObject.FindObjectsOfType<TutoOneEatOne>();
		TutoSlice[] ts = GameObject.FindObjectsOfType<TutoSlice>();

		if (StepM.CurrentMode == 0) {
            StepM.WaitAndSet (3, 1);
		}

		if (StepM.CurrentMode == 1) {
			SoundMgr.PlaySoundOnCam ("Sound/chuteLongueRebond", 0.4f);
			tutoClicFirstNoom.Activate ();

			StepM.SetMode (2);
		}

        if (StepM.CurrentMode == 2) {
			StepM.WaitAndSet (2.1f, 3);
		}
			
        if (StepM.CurrentMode == 3) {
			makeJumpingNoom ();
			StepM.WaitAndSet (15, 4);
		}
		if (StepM.CurrentMode == 4) {
			SoundMgr.PlaySoundOnCam ("Sound/INTNUM_wistle_down_02", 0.4f);

			StepM.SetMode (5);
		}
        if (StepM.CurrentMode == 5) {
			StepM.WaitAndSet (0.4f, 6);
		}
        if (StepM.CurrentMode == 6) {
			makeJumpingNoom ();
			if (countBlocks (2) != 0 && t.Length == 0) {
				StepM.WaitAndSet (2, 7);
			}
		}
        if (StepM.CurrentMode == 7) {
			SoundMgr.PlaySoundOnCam ("Sound/INTNUM_wistle_down_02", 0.4f);

			StepM.SetMode (8);
		}
        if (StepM.CurrentMode == 8) {
			StepM.WaitAndSet (0.5f, 9);
		}

        // Once askMode holds 10, this block stops running, and with it the sound.
        if (StepM.CurrentMode == 9 && countBlocks (4) != 0 && t.Length == 0 && StepManager.askMode != 10) {
			SoundMgr.PlaySoundOnCam ("Sound/bzoing2", 0.4f);
			StepM.WaitAndSet (1.5f, 10);
		}
        if (StepM.CurrentMode == 10 && countAllBlocks () >= 2) {
			StepM.WaitAndSet (0.3f, 11);
		}
        if (StepM.CurrentMode == 11 && (countBlocksMinOf (2) != 0 && ts.Length == 0)) {
			StepM.WaitAndSet (2, 12);
		}
        if (StepM.CurrentMode == 12) {
			m_Toolbox.SetActive (true);
            GoalBiggerZone.Instance.autorepop = false;
            GoalBiggerZone.Instance.LaunchAnimationGoIn();
			StepM.SetMode (13);
		}
        if (StepM.CurrentMode == 13) {
			// Step 13 ends when any block reaches a value of 10 or when no block is left.
			if (countBlocksMinOf(10) > 0 || countAllBlocks() == 0) {
				GoalBiggerZone.Instance.LaunchAnimationGoOut();
				StepM.WaitAndSet (1, 14);
			}
		}
		if (StepM.CurrentMode == 14) {
			soundAmbiance.Pause ();
			SoundMgr.PlayMusic ("Sound/boucleGen", 1);
			if (leftLimit != null) {
				leftLimit.SetActive (false);
			}
			// It is called once here, so only a single randomly chosen noom is pushed left.
			makeLeavingNooms ();
			StepM.SetMode (15);

			GameMgr.m_Instance.m_SlotMgr.CurrentSlot_SetTutoDone (true);
			GameMgr.m_Instance.m_AnalyticsMgr.WinCurrentLevel();
		}
		if (StepM.CurrentMode == 15) {
			makeDancingNooms ();
		}


		// Once a step has lasted more than 5 s, the time beyond that is cut into 10 s slots, and a
		// hint plays when the slot number differs from lastTick; 27 s gives (27 - 5) / 10 = 2.2,
		// which is slot 2. lastTick is not reset between steps.
		float xxTime = Time.time - StepM.StartModeTime;
		if (xxTime > 5) {
			xxTime -= 5;
			if (xxTime >= 0) {
				xxTime /= 10;
				xxTime = (int)xxTime;
				if (lastTick != xxTime) {
					lastTick = xxTime;
					string xxV = getCurrentVoice ();
					if (xxV != string.Empty) {
						SoundMgr.PlaySoundOnCam (xxV, 0.4f);
					}
				}
			}
		}
	}

	/// <summary>
	/// Returns a hint path only while the asked step is the current one: steps 6 and 9 need a
	/// TutoOneEatOne to exist, and steps 10 and 11 need a TutoSlice. Otherwise it returns empty,
	/// which the caller skips.
	/// </summary>
	public string getCurrentVoice()
	{
		string lang = NbrSoundMgr.GetPrimaryLang (PrefMgr.GetCurrentLanguage ());
		string final = "Sound/Numbers/" + lang + "/WORDS/";
		if (StepManager.askMode != StepManager.Instance.CurrentMode) {
			return string.Empty;
		}

		if (StepManager.askMode == 6 || StepManager.askMode == 9) {
			TutoOneEatOne[] xx = GameObject.FindObjectsOfType<TutoOneEatOne>();
			if (xx.Length > 0) {
				final += "THE NOOM IS HUNGRY";
			}
			else {
				final = string.Empty;
			}
		} else if (StepManager.askMode == 10 || StepManager.askMode == 11) {
			TutoSlice[] xx = GameObject.FindObjectsOfType<TutoSlice>();
			if (xx.Length > 0) {
				final += "SLICE THE NOOM WITH YOUR FINGER";
			} else {
				final = string.Empty;
			}
		}
		else {
			return string.Empty;
		}
		return final;
	}

    public static int countAllBlocks()
    {
        return countBlocksMinOf(0);
    }

	/// <summary>
	/// Counts items whose m_Value is at least val; countAllBlocks passes 0, while countBlocks needs
	/// an exact match.
	/// </summary>
	public static int countBlocksMinOf(int val)
	{
		List<BT_TetriBlock_Item> temp = GameObject.FindObjectsOfType<BT_TetriBlock_Item>().ToList();
		int inter = temp.Where(x => x.m_Value >= val).ToList().Count;
		return inter;
	}

	public static int countBlocks(int val)
	{
		List<BT_TetriBlock_Item> temp = GameObject.FindObjectsOfType<BT_TetriBlock_Item>().ToList();
		int inter = temp.Where(x => x.m_Value == val).ToList().Count;
		return inter;
	}

	void makeJumpingNoom()
	{
		// Random.Range(0, 30) on ints gives 0 to 29, so about one call in 30 tries a hop.
		if (UnityEngine.Random.Range(0, 30) == 0) {
			List<BT_TetriBlock_Item> temp = GameObject.FindObjectsOfType<BT_TetriBlock_Item>().ToList();
			if (temp.Count > 0) {
				Rigidbody r = temp [temp.Count-1].GetComponent<Rigidbody> ();
				// Only the last item in the found list can hop, and only while it sits below y
				// -4.48 and isn't kinematic.
				if (r.transform.position.y < -4.48f && !r.isKinematic) {
					r.AddForce (new Vector3 (UnityEngine.Random.Range (-25, 25), UnityEngine.Random.Range (150, 200), 0));
					SoundMgr.PlaySoundOnCam ("Sound/TouchUp", 0.1f);
				}
			}
		}
	}

	void makeDancingNooms()
	{
		if (UnityEngine.Random.Range(0, 30) == 0) {
			List<BT_TetriBlock_Item> temp = GameObject.FindObjectsOfType<BT_TetriBlock_Item>().ToList();
			if (temp.Count > 0) {
				Rigidbody r = temp [UnityEngine.Random.Range (0, temp.Count)].GetComponent<Rigidbody> ();
				// Picks a random item and pushes it only if it is nearly still, moving under 0.9
				// units per second.
				if (r.velocity.magnitude < 0.9f && !r.isKinematic) {
					r.AddForce (new Vector3 (UnityEngine.Random.Range (-5, 5), UnityEngine.Random.Range (150, 200), 0));
					SoundMgr.PlaySoundOnCam ("Sound/TouchUp", 0.1f);
				}
			}
		}
	}

	void makeLeavingNooms()
	{
		List<BT_TetriBlock_Item> temp = GameObject.FindObjectsOfType<BT_TetriBlock_Item>().ToList();
		if (temp.Count > 0) {
			Rigidbody r = temp [UnityEngine.Random.Range (0, temp.Count)].GetComponent<Rigidbody> ();
			if (r.velocity.magnitude < 0.9f && !r.isKinematic) {
				r.AddForce (new Vector3 (-850, UnityEngine.Random.Range (80, 100), 0));
			}
			// The position is read at call time, so this removes only a noom already past x -6.
			if (r.transform.position.x < -6) {
				Destroy (r.gameObject);
			}
		}
	}
}
