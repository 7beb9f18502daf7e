/*
 * Runs a step-by-step number tutorial for a Dragon. ConfigureTutor fills a set of parallel
 * per-step lists (display mode, timer, problem values, start delegate, reset flag), and all of
 * them are indexed by m_CurrentStep. GetNextRequest serves the current step's value lists one at a
 * time as NumConfig requests. AnswerIsComplete counts answers, checks the step timer and any wrong
 * input, then moves up a step or repeats it. After m_RewardTreshold completed rounds it builds a
 * progression reward that unlocks a map or a slot, and it pauses the tutor until that reward's
 * event fires.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class DragonTutor
{
    /// <summary>
    /// Builds a step's starting Reward; GetInitialCondition hands its LRewards to the Dragon as the
    /// initial condition.
    /// </summary>
    private delegate Reward RewardDel();
    private float m_TimeLastReward = 0.0f;
    /// <summary>
    /// Every m_Step* list gets one entry per step, and CreateStep appends to all of them together,
    /// so index i in each list describes step i.
    /// </summary>
    private List<NumDisplayType> m_StepDisplayType = new List<NumDisplayType>();
    /// <summary>
    /// Number of problems (value lists) a step asks before it counts as one completed round; for
    /// explicit-list steps it is the list count.
    /// </summary>
    private List<int> m_StepTreshold = new List<int>();
    /// <summary>
    /// Per-answer time limit in seconds; a value of zero or below, such as -1, turns the check off
    /// in AnswerIsComplete.
    /// </summary>
    private List<float> m_StepTimer = new List<float>();

    /// <summary>
    /// How many numbers each problem of the step holds; -1 marks a step whose values were given
    /// explicitly and are never regenerated.
    /// </summary>
    private List<int> m_StepNbr = new List<int>();
    /// <summary>
    /// Inclusive bounds for randomly rolled values; both are -1 for explicit-list steps.
    /// </summary>
    private List<int> m_StepValueMin = new List<int>();
    private List<int> m_StepValueMax = new List<int>();

    /// <summary>
    /// Index of the next problem inside the current step's value lists; it goes back to 0 whenever
    /// a round ends or the step changes.
    /// </summary>
    private int m_Count;
    private int m_CurrentStep = 0;

    private List<RewardDel> m_StepReward = new List<RewardDel>();
    private List<RewardDel> m_StartReward = new List<RewardDel>();
    /// <summary>
    /// When false, a failed round keeps the current initial condition instead of re-running the
    /// start delegate.
    /// </summary>
    private List<bool> m_ResetStart = new List<bool>();
    /// <summary>
    /// Indexed as [step][problem][value]: each problem is the list of numbers one request shows.
    /// </summary>
    private List<List<List<int>>> m_StepLValues = new List<List<List<int>>>();
    private Dragon m_Dragon = null;

    private bool m_IsActive = false;
    /// <summary>
    /// Completed rounds needed before GetGenericReward runs; starts at 2 and becomes 3 once the
    /// slot index checked is 10.
    /// </summary>
    private int m_RewardTreshold = 2;
    /// <summary>
    /// Rounds completed since the last granted reward.
    /// </summary>
    private int m_CountPbSolved = 0;
    /// <summary>
    /// Cleared by a wrong input or a missed timer; AnswerIsComplete uses it to decide whether the
    /// round promotes the step.
    /// </summary>
    private bool m_CurrentStepIsValid = true;

    public DragonTutor(RewardBk _RwdBk, Dragon _dg)
    {
        m_Dragon = _dg;
        // Every step is built here, so each per-step list has its full length before any accessor
        // reads m_CurrentStep.
        ConfigureTutor();
    }

    public int CurrentStep
    {
        get {
            return m_CurrentStep;
        }
    }

    public bool IsActive
    {
        get {
            return m_IsActive;
        }
    }
        

    /// <summary>
    /// Defines every step in order. The arguments read as display type, start delegate, problems
    /// per round, timer, numbers per problem, then a single value or a min and max, then step
    /// reward and reset flag.
    /// </summary>
    void ConfigureTutor()
    {
        CreateStep(NumDisplayType.FULLROD, RewardGenerator.RewardTutor_1, 1, -1, 1, 1);
        // With an int in the seventh position this resolves to the min/max overload: one problem
        // of one number rolled between 2 and 2, so the value is 2.
        CreateStep(NumDisplayType.FULLROD, GenerateInitinialConditions, 1, -1, 1, 2, 2);
        List<List<int>> toSee = new List<List<int>>();
        toSee.Add(new List<int>{3});
        toSee.Add(new List<int>{4});
        // Explicit-list step: toSee gives two problems, showing 3 and then 4, with no time limit.
        CreateStep(NumDisplayType.FULLROD, GenerateInitinialConditions, -1, toSee);
        toSee = new List<List<int>>();
        toSee.Add(new List<int>{1});
        toSee.Add(new List<int>{5});
        toSee.Add(new List<int>{3});
        CreateStep(NumDisplayType.FULLROD, GenerateInitinialConditions, -1, toSee);

        CreateStep(NumDisplayType.FULLROD, RewardGenerator.RewardTutor_3x1, 1, -1, 3, 1 );
        toSee = new List<List<int>>();
        toSee.Add(new List<int>{5});
        toSee.Add(new List<int>{4});
        toSee.Add(new List<int>{3});
        toSee.Add(new List<int>{2});
        // 70 is this step's per-answer time limit in seconds.
        CreateStep(NumDisplayType.FULLROD, GenerateInitinialConditions, 70, toSee);
        CreateStep(NumDisplayType.FULLROD, RewardGenerator.RewardTutor_TutoEatingWith2, 1, -1, 1, 2);
        CreateStep(NumDisplayType.FULLROD, RewardGenerator.RewardTutor_TutoEatingWith4, 1, -1, 1, 4);
        CreateStep(NumDisplayType.FULLROD, RewardGenerator.RewardTutor_7x1, 1, -1, 1, 7);
        CreateStep(NumDisplayType.FULLROD, RewardGenerator.RewardTutor_TutoSliceWith2, 1, -1, 2, 1);
        CreateStep(NumDisplayType.FULLROD, RewardGenerator.RewardTutor_8x1, 1, -1, 1, 8);
        CreateStep(NumDisplayType.FULLROD, RewardGenerator.RewardTutor_TutoSliceWith9, 1, -1, 3, 3);
        // Reads as one problem of three numbers, each rolled from 1 to 2, with no step reward and
        // no reset of the start condition after a failed round.
        CreateStep(NumDisplayType.FULLROD, RewardGenerator.RewardTutor_Pipe, 1, -1, 3, 1, 2, null, false);
        CreateStep(NumDisplayType.FULLROD, null, 1, -1, 1, 3, 4, null, false);
        CreateStep(NumDisplayType.FULLROD, null, 1, -1, 1, 2, 4, null, false);
        CreateStep(NumDisplayType.FULLROD, RewardGenerator.RewardTutor_FaceRodPipeU, 1, -1, 1, 3, 9, null, false);
        CreateStep(NumDisplayType.HEAD, null, 1, 70, 1, 3, 9, null, false);
        CreateStep(NumDisplayType.HEAD, null, 1, -1, 2, 7, 9, null, false);
        CreateStep(NumDisplayType.OSMOSE, RewardGenerator.RewardTutor_Translator, 2, 80, 1 , 1, 3, null, false);
        CreateStep(NumDisplayType.WRITE, null, 2, -1, 1, 1, 9, null, false);
        // With null in the seventh position the single-value overload applies: one number, fixed
        // at 10.
        CreateStep(NumDisplayType.HEAD, null, 1, -1, 1, 10, null, false);
        CreateStep(NumDisplayType.OSMOSE, null, 2, -1, 1 , 1, 9, null, false);


        CreateStep(NumDisplayType.WRITE, null, 1, -1, 1, 10, null, false);                //X1-10

        CreateStep(NumDisplayType.HEAD, null, 1, -1, 3, 1, 4, null, false);               //X3-1-4
        CreateStep(NumDisplayType.HEAD, null, 1, -1, 1, 20, null, false);               //X1-20
        CreateStep(NumDisplayType.OSMOSE, null, 2, -1, 1, 20, null, false);             //X1-20
        CreateStep(NumDisplayType.HEAD, null, 2, -1, 3, 1, 9, null, false);               //X3-1-9
        CreateStep(NumDisplayType.HEAD, null, 1, -1, 1, 30, null, false);               //X1-30
        CreateStep(NumDisplayType.OSMOSE, null, 1, -1, 1, 20, 30, null, false);       //X1-20-30
        CreateStep(NumDisplayType.HEAD, RewardGenerator.RewardTutor_FaceRodPipeD, 2, -1, 1, 10, 99, null, false);     //X1-10-99
        CreateStep(NumDisplayType.OSMOSE, null, 2, 100, 1, 11, 99, null, false);      //X1-11-99
        CreateStep(NumDisplayType.HEAD, null, 2, -1, 1, 100, null, false);            //X1-100
        CreateStep(NumDisplayType.OSMOSE, null, 2, -1, 1, 100, null, false);            //X1-100
        CreateStep(NumDisplayType.HEAD, RewardGenerator.RewardTutor_FaceRodPipeC, 2, -1, 1, 100, 999, null, false);        //X1-100-999
        CreateStep(NumDisplayType.HEAD, null, 2, -1, 2, 10, 99, null, false);     //X2-10-99
        CreateStep(NumDisplayType.OSMOSE, null, 2, -1, 1, 100, 999, null, false);   //X1-100-999
        CreateStep(NumDisplayType.WRITE, null, 2, 150, 1, 100, 999, null, false);   //X1-100-999
        CreateStep(NumDisplayType.OSMOSE, null, 2, -1, 1, 1000, null, false);            //X1-1000
        CreateStep(NumDisplayType.WRITE, RewardGenerator.RewardTutor_FinalReward, 2, -1, 1, 1000, null, false);       //X1-1000
    }

    /// <summary>
    /// Explicit-value overload: the problem count comes from the list, and the -1 entries for
    /// number count and range stop ComputeNumValues from overwriting these values.
    /// </summary>
    void CreateStep(NumDisplayType _displayType, RewardDel _rewardStart, float _Timer, List<List<int>> _lValues, bool _resetStartReward = true)
    {
        m_StepDisplayType.Add(_displayType);
        m_ResetStart.Add(_resetStartReward);
        m_StartReward.Add(_rewardStart);
        m_StepTreshold.Add(_lValues.Count);
        m_StepTimer.Add(_Timer);
        m_StepLValues.Add(_lValues);
        m_StepNbr.Add(-1);
        m_StepValueMin.Add(-1);
        m_StepValueMax.Add(-1);
        m_StepReward.Add(null);
    }

    /// <summary>
    /// Fixed-value overload: it passes _value as both bounds, so every rolled number equals _value.
    /// </summary>
    void CreateStep(NumDisplayType _displayType, RewardDel _rewardStart, int _CountToValid, float _Timer, int _Nbr, int _value, RewardDel _reward = null, bool _resetStartReward = true)
    {
        CreateStep(_displayType, _rewardStart, _CountToValid, _Timer, _Nbr, _value, _value, _reward, _resetStartReward);
    }

    void CreateStep(NumDisplayType _displayType, RewardDel _rewardStart, int _CountToValid, float _Timer, int _Nbr, int _min, int _max, RewardDel _reward = null, bool _resetStartReward = true)
    {
        m_StepDisplayType.Add(_displayType);
        m_ResetStart.Add(_resetStartReward);
        m_StartReward.Add(_rewardStart);
        m_StepTreshold.Add(_CountToValid);
        m_StepTimer.Add(_Timer);
        m_StepNbr.Add(_Nbr);
        m_StepValueMin.Add(_min);
		m_StepValueMax.Add(_max);
        m_StepReward.Add(_reward);
        m_StepLValues.Add(null);
        // Rolls the new step's values right away, so GetNextRequest has data even if the step has
        // no start delegate.
        ComputeNumValues(m_StepLValues.Count - 1);
    }

    /// <summary>
    /// For generated steps, replaces the values with m_StepTreshold lists of m_StepNbr numbers
    /// each. Random.Range with int arguments excludes its upper bound, hence the +1 that makes the
    /// max inclusive. Example: threshold 2, count 3, range 7..9 gives two lists such as {7,9,8} and
    /// {8,8,7}. Explicit-list steps (count -1) are left untouched.
    /// </summary>
    private void ComputeNumValues(int _step)
    {
        if (m_StepNbr[_step] != -1) {
            List<List<int>> lValues = new List<List<int>>();
            for (int idX = 0; idX < m_StepTreshold[_step]; ++idX) {
                List<int> lTemp = new List<int>();
                for (int idValue = 0; idValue < m_StepNbr[_step]; ++idValue) {
                    lTemp.Add(UnityEngine.Random.Range(m_StepValueMin[_step], m_StepValueMax[_step] + 1));
                }
                lValues.Add(lTemp);
            }
            m_StepLValues[_step] = lValues;
        }
    }

    public void Active(bool _value)
    {
        m_IsActive = _value;
        if (_value) {
            // Re-activating restarts the answer timer, so time spent inactive does not count
            // against the step.
            m_TimeLastReward = Time.time;
        }
    }

    void Upgrade()
    {
        m_CurrentStepIsValid = true;
        // Clamped so the last step repeats instead of indexing past the lists.
        m_CurrentStep = Mathf.Min(m_CurrentStep + 1, m_StepTreshold.Count - 1);
      
        m_TimeLastReward = Time.time;
        m_Count = 0;
    }

    void Downgrade()
    {
        // Clamped at step 0.
        m_CurrentStep = Mathf.Max(m_CurrentStep - 1, 0);
        m_TimeLastReward = Time.time;
        m_Count = 0;
    }

    public NumDisplayType GetCurrnetDisplyType()
    {
        return m_StepDisplayType[m_CurrentStep];
    }


    /// <summary>
    /// GetNextRequest_LL returns null, so the request is built from the current problem's values;
    /// this relies on m_Count being below the problem count, which AnswerIsComplete keeps by
    /// resetting it.
    /// </summary>
    public List<IConfig> GetNextRequest()
    {
        var lResult = GetNextRequest_LL();
        if (lResult == null) {
            lResult = GetNumsLConfig(m_StepLValues[m_CurrentStep][m_Count]);
        }
        return lResult;
    }

    List<IConfig> GetNextRequest_LL()
    {
        return null;
    }

    /// <summary>
    /// Builds one NumConfig. For HEAD and FULLROD values of 10 or more, it keeps only the leading
    /// digit and zero-fills the rest: 47 gives Value 4, FullValue 40, TenPower 1, and 350 gives
    /// Value 3, FullValue 300, TenPower 2. Other display types and values below 10 keep the value
    /// whole; for example, OSMOSE 47 gives Value 47, FullValue 47, TenPower 1.
    /// </summary>
    IConfig GetNumsConfig_LL( int _value)
    {
        IConfig lNumConfig = null;
        int valueToUse = _value;
        int _dozen = valueToUse;

        if (GetCurrnetDisplyType() == NumDisplayType.HEAD || GetCurrnetDisplyType() == NumDisplayType.FULLROD) {
            if (valueToUse >= 10) {
                string displayBase = valueToUse.ToString();
                string displayFull = displayBase[0] + "";
                for (int i = 1; i < displayBase.Length; ++i) {
                    displayFull += "0";
                }
                valueToUse = int.Parse(displayFull);
                _dozen = int.Parse(displayFull[0] + "");
            }
            
        }

        lNumConfig = (new NumConfig()).SetAttributes("Value", _dozen, "FullValue", valueToUse, "NumT", 0, "TenPower", valueToUse.ToString().Length - 1);
        return lNumConfig;
    }

    List<IConfig> GetNumsLConfig( List<int> _values)
    {
        List<IConfig> lResult = new List<IConfig>();
        for (int i = 0; i < _values.Count; i++ ) {
            lResult.Add(GetNumsConfig_LL(_values[i]));
        }
        return lResult;
    }

    /// <summary>
    /// Draws _numb values with the int form of Random.Range, which excludes _max.
    /// </summary>
    List<IConfig> GetRandomNumsConfig ( int _numb, int _min, int _max) {
        List<IConfig> lResult = new List<IConfig>();
        for (int i = 0; i < _numb; i++) {
            lResult.Add(GetNumsConfig_LL(UnityEngine.Random.Range(_min, _max)));
        }
        return lResult;
    }


    /// <summary>
    /// Start delegate for several early steps. It re-rolls the current step's values (explicit
    /// lists stay as they are), then flattens every problem's numbers into one Reward. The initial
    /// condition therefore holds exactly the numbers the following requests ask for; for example,
    /// the {1},{5},{3} step yields NumConfigs for 1, 5 and 3.
    /// </summary>
    Reward GenerateInitinialConditions()
    {
        ComputeNumValues(m_CurrentStep);
        List<IConfig> lResult = new List<IConfig>();
        List<List<int>> lValues = m_StepLValues[m_CurrentStep];
        for (int id = 0; id < lValues.Count; id++) {
            for (int j = 0; j < lValues[id].Count; j++ ) {
                lResult.Add(GetNumsConfig_LL(lValues[id][j]));
            }
        }
        Reward lReward = new Reward(lResult);
        return lReward;
    }

    /// <summary>
    /// Jumps straight to a step, clears the answer and round counts, restarts the timer, then seeds
    /// the Dragon; a step without a start delegate sends an empty list.
    /// </summary>
    public void SetCurrentStep(int _step)
    {
        m_CurrentStep = _step;
        m_Count = 0;
        m_CountPbSolved = 0;
        m_TimeLastReward = Time.time;
        m_Dragon.CreateInitialCondition(GetInitialCondition());
    }

    public void ReceiveWrongInput()
    {
        // A wrong input only counts while the tutor is active and ScPreSchool.m_DebugZoom is 0.
        if (m_IsActive && ScPreSchool.m_DebugZoom == 0) {
            m_CurrentStepIsValid = false;
        }
    }

    /// <summary>
    /// Called once per finished answer; it returns a reward only when one is granted, otherwise
    /// null.
    /// </summary>
    public Reward AnswerIsComplete()
    {
        Reward lReward = null;
        m_Count++;
        if (m_StepTimer[m_CurrentStep] > 0.0f) {
            // The timer measures each answer separately, because m_TimeLastReward is reset at the
            // end of every call, and the &= keeps a round invalid once it fails. Example: with a
            // 70 s timer, an answer given 80 s after the previous one invalidates the round.
            m_CurrentStepIsValid &= ((Time.time - m_TimeLastReward) < m_StepTimer[m_CurrentStep]);
        }
        // A round ends when every problem of the step has been answered.
        if (m_Count >= m_StepLValues[m_CurrentStep].Count) {
            m_CountPbSolved++;
            if (m_CountPbSolved >= m_RewardTreshold) {
                lReward = GetGenericReward();
                // If GetGenericReward gives null, m_CountPbSolved is not reset, so the next
                // finished round tries again.
                if (lReward != null) {
                    // Runs once the reward's event fires. It re-enables the tutor, asks for a new
                    // request, and re-seeds the step if that step has a start delegate; by then
                    // the step has already been upgraded.
                    lReward.m_Event += () =>
                    {
                        Active(true);
                        m_Dragon.CreateRequest();
                        if (m_StartReward[m_CurrentStep] != null) {
                            m_Dragon.CreateInitialCondition(GetInitialCondition());
                        }
                    };
                    m_CountPbSolved = 0;
                    // Deactivating here makes the IsActive checks below skip seeding, so the
                    // initial condition waits for the reward event.
                    Active(false);
                }
            } 

            if (m_CurrentStepIsValid) {
                // A valid round advances the step before seeding. While the tutor is active, the
                // Dragon then receives the new step's starting numbers if that step has a start
                // delegate.
                Upgrade();
                if (IsActive) {
                    if (m_StartReward[m_CurrentStep] != null) {
                        m_Dragon.CreateInitialCondition(GetInitialCondition());
                    } 
                }
            } else {
                // Invalid round: the same step repeats from its first problem with validity
                // restored, and it is re-seeded only if its reset flag is set.
                m_CurrentStepIsValid = true;
                m_Count = 0;
                if (IsActive) {
                    if (m_ResetStart[m_CurrentStep]) {
                        if (m_StartReward[m_CurrentStep] != null) {
                            m_Dragon.CreateInitialCondition(GetInitialCondition());
                        }
                    }
                }
            }
        }
        m_TimeLastReward = Time.time;
        return lReward;
    }


    /// <summary>
    /// RecupereLesReward_DOnneEnUnObjet
    /// </summary>
    Reward GetGenericReward()
    {
        // The first locked progression slot in list order decides the reward through its m_Index;
        // with no locked slot the index is 0.
        var maxUnlockIndex = ProgressionDisplayer.m_LSlot.FindAll(x => { return x.m_IsLocked == true; });
        int iUnlockToCheck = maxUnlockIndex.Count > 0 ? maxUnlockIndex[0].m_Index : 0 ; 
        Reward lResult = null;
        var map = m_Dragon.m_MainMap.GetBT(MaptoUnlock(iUnlockToCheck));
        // A still-locked map tied to this index is unlocked first. Otherwise, if a locked slot
        // exists, the slot is unlocked through an accessory reward; with nothing locked the result
        // is null.
        if (map != null && map.IsLocked) {
            lResult = UnlockMap(iUnlockToCheck);
        } else {
            if (maxUnlockIndex.Count > 0)
                lResult = AccessoireRwd(iUnlockToCheck);
        }
        // Runs even when no reward was built.
        SetRewardThresholProgression(iUnlockToCheck);
        return lResult;
    }

    /// <summary>
    /// Only index 10 changes the threshold, to 3; every other index keeps the current value.
    /// </summary>
    void SetRewardThresholProgression(int _idx)
    {
        int val = 0;
        switch (_idx) {
            case 10:
                val = 3;
                break;
            default:
                val = m_RewardTreshold;
                break;
        }
        m_RewardTreshold = val;
    }

    /// <summary>
    /// Only indices 0, 4, 7 and 10 have a map name; any other index returns an empty string.
    /// </summary>
    string MaptoUnlock(int _idx )
    {
        string mapName = string.Empty;
        switch (_idx) {
            case 0 :
                mapName = "PS_3";
                break;
            case 4 :
                mapName = "chateau";
                break;
            case 7 :
                mapName = "PS_1";
                break;
            case 10 :
                mapName = "PS_4";
                break;
        }
        return mapName;
    }

    Reward UnlockMap(int _idx)
    {
        // The unlock runs as the reward's event, not when the reward is built.
        Reward lResult = new Reward(()=>{ MapUnlocker.UnloclMap(MaptoUnlock(_idx)); });;
        return lResult;
    }

    Reward AccessoireRwd(int _idx)
    {
        // Shows an "AnimUnlock" prop as a unique instance, then unlocks slot _idx when the
        // reward's event fires.
        Reward lResult = new Reward( new List<IConfig>(){
            (new PropsConfig()).SetAttributes("RootObject", string.Empty, "PrefabName", "AnimUnlock", "UniqueInstance", true)
        });
        lResult.m_Event += () =>
        {
            ProgressionDisplayer.Instance.Unlock(_idx);
        };
        return lResult;
    }

    public void Update()
    {
        if (!m_IsActive) {
            return;
        }
    }
       

    /// <summary>
    /// Debug text: the step, answers against the problem count and, when active, elapsed seconds
    /// against the step timer.
    /// </summary>
    public override string ToString()
    {
        string sResult = string.Empty;
        sResult += "Current Step : " + m_CurrentStep + "\n";
        sResult += "Count : " + m_Count + "/" + m_StepTreshold[m_CurrentStep].ToString() + "\n";
        if (m_IsActive) {
            sResult += "Current Timer : " + (Time.time - m_TimeLastReward).ToString("000") + "/" + m_StepTimer[m_CurrentStep].ToString() + "\n";
        }
        return sResult;
    }


    /// <summary>
    /// Invoking the start delegate can re-roll values, as GenerateInitinialConditions does, so each
    /// call may change the step's problems.
    /// </summary>
    public List<IConfig> GetInitialCondition()
    {
        List<IConfig> lResult = new List<IConfig>();
        if (m_StartReward[m_CurrentStep] != null) {

            lResult = m_StartReward[m_CurrentStep]().LRewards;
        }



        return lResult;
    }
}
