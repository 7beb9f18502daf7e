/*
 * Builds game rewards as lists of IConfig objects in two ways. Constructing an instance stores the
 * given RewardBk and registers a fixed set of rewards in it at once through GenerateBk. Each
 * private Reward_* helper fills a content config list and passes it to RegisterReward, which adds
 * the value config and files the reward in the book. The public static RewardTutor_* methods
 * instead return a new, unregistered Reward on each call, so the caller owns each result. Several
 * helpers draw from UnityEngine.Random, so their output can differ between calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class RewardGenerator
{
    /// <summary>
    /// Book that receives every registered reward. It is set once by the constructor before
    /// GenerateBk runs.
    /// </summary>
    RewardBk m_RwdBk;

    static Action te;

    #region Bk generation

    public RewardGenerator(RewardBk _Rwd)
    {
        // The book must be assigned before GenerateBk, because every Reward_* helper reaches it
        // through RegisterReward.
        m_RwdBk = _Rwd;
        GenerateBk();
    }

    /// <summary>
    /// Wraps one reward in two lists. _value and _nType go into their own NumConfig list under
    /// FullValue and NumT, while _lConfReward carries the content configs. Both lists go to the
    /// two-argument Reward constructor, and the result is added to m_RwdBk. An empty _lConfReward,
    /// as Reward_Template passes, still registers a reward that carries only its value.
    /// </summary>
    void RegisterReward(int _value, NumFactory.NumType _nType, List<IConfig> _lConfReward)
    {
        List<IConfig> l_Config = new List<IConfig>();
        l_Config.Add(new NumConfig().SetAttributes("FullValue", _value, "NumT", _nType));
        Reward toRegister = new Reward(l_Config, _lConfReward);
        m_RwdBk.RegisterReward(toRegister);
    }

    void GenerateBk()
    {

        // Rewards are registered in call order with values 1, 2 and 5, all of type BLOC. Both
        // toolbox rewards target ToolBoxRight without merging and differ only in their tool name.
        Reward_1_1(1, NumFactory.NumType.BLOC);
        Reward_ToolBoxRight(2, NumFactory.NumType.BLOC, false, "PipeRodDestructor");
        Reward_ToolBoxRight(5, NumFactory.NumType.BLOC, false, "Block");
    }

    /// <summary>
    /// Registers a reward that has a value and a type but no content configs.
    /// </summary>
    void Reward_Template(int _Value, NumFactory.NumType _type)
    {
        List<IConfig> l_Config = new List<IConfig>();
        RegisterReward(_Value, _type, l_Config);
    }

    /// <summary>
    /// Registers a single movable prop whose prefab name comes from the caller.
    /// </summary>
    void Reward_Movable(int _Value, NumFactory.NumType _type, string _PrefabName)
    {
        List<IConfig> l_Config = new List<IConfig>();

        l_Config.Add(new MovablePropsConfig().SetAttributes(
                                "PrefabName", _PrefabName));

        RegisterReward(_Value, _type, l_Config);
    }

    /// <summary>
    /// Adds three brick props, each picked independently, so the same shape can appear more than
    /// once. The int overload of Random.Range excludes its maximum, so the names run from
    /// brique_00_Props to brique_08_Props.
    /// </summary>
    void Reward_Brick(int _Value, NumFactory.NumType _type)
    {
        List<IConfig> l_Config = new List<IConfig>();

        string randomShape = "brique_0" + UnityEngine.Random.Range(0,9) + "_Props";
        l_Config.Add(new MovablePropsConfig().SetAttributes(
                                "PrefabName", randomShape));

        randomShape = "brique_0" + UnityEngine.Random.Range(0, 9) + "_Props";
        l_Config.Add(new MovablePropsConfig().SetAttributes(
                                "PrefabName", randomShape));

        randomShape = "brique_0" + UnityEngine.Random.Range(0, 9) + "_Props";
        l_Config.Add(new MovablePropsConfig().SetAttributes(
                                "PrefabName", randomShape));

        RegisterReward(_Value, _type, l_Config);
    }

    /// <summary>
    /// The inner NumConfig always uses BLOC, Value 3 and height 5, whatever _type is. _type reaches
    /// only the outer value config, through RegisterReward.
    /// </summary>
    void Reward_1_1(int _Value, NumFactory.NumType _type)
    {
        List<IConfig> l_Config = new List<IConfig>();
        l_Config.Add(new NumConfig().SetAttributes(
                        "Position", new Vector3(0.0f, 5.0f, 0.0f),
                        "Value", 3, "NumT", NumFactory.NumType.BLOC));
        l_Config.Add(new PropsConfig().SetAttributes("RootObject", string.Empty, "PrefabName", "TutoSlice", "UniqueInstance", true));

        RegisterReward(_Value, _type, l_Config);
    }

    /// <summary>
    /// Registers the Bombe prop with an empty RootObject.
    /// </summary>
    void Reward_Bombe(int _Value, NumFactory.NumType _type)
    {
        List<IConfig> l_Config = new List<IConfig>();

        l_Config.Add(new PropsConfig().SetAttributes(
                                "RootObject", string.Empty,
                                "PrefabName", "Bombe"));

        RegisterReward(_Value, _type, l_Config);
    }

    /// <summary>
    /// Builds the same config as Reward_ToolBoxRight, except that the caller supplies the toolbox
    /// name. _tools is copied into a new list, so later changes to the caller's array don't reach
    /// the config.
    /// </summary>
    void Reward_ToolBox(string toolBoxName, int _Value, NumFactory.NumType _type, bool _merge, params string[] _tools)
    {
        List<IConfig> l_Config = new List<IConfig>();

        List<string> lToolToActivate = new List<string>();
        lToolToActivate.AddRange(_tools.ToList());

        // Four LBouchonState flags: the first is false and the other three are true.
        // Reward_ToolBoxRight uses the same fixed pattern.
        List<bool> lBouchon = new List<bool>();
        lBouchon.Add(false);
        lBouchon.Add(true);
        lBouchon.Add(true);
        lBouchon.Add(true);
        l_Config.Add(new ToolBoxConfig().SetAttributes(
                                "ToolBoxName", toolBoxName,
                                "LTool", lToolToActivate,
                                "MergeTool", _merge,
                                "LBouchonState", lBouchon));

        RegisterReward(_Value, _type, l_Config);
    }

    void Reward_ToolBoxRight(int _Value, NumFactory.NumType _type, bool _merge, params string[] _tools)
    {
        List<IConfig> l_Config = new List<IConfig>();

        List<string> lToolToActivate = new List<string>();
        lToolToActivate.AddRange(_tools.ToList());

        List<bool> lBouchon = new List<bool>();
        lBouchon.Add(false);
        lBouchon.Add(true);
        lBouchon.Add(true);
        lBouchon.Add(true);
        l_Config.Add(new ToolBoxConfig().SetAttributes(
                                "ToolBoxName", "ToolBoxRight",
                                "LTool", lToolToActivate,
                                "MergeTool", _merge,
                                "LBouchonState", lBouchon));

        RegisterReward(_Value, _type, l_Config);
    }

    /// <summary>
    /// Targets ToolBoxLeft with the single tool PipeRod. Unlike the other toolbox helpers, it sets
    /// neither MergeTool nor LBouchonState.
    /// </summary>
    void Reward_PipeRod(int _Value, NumFactory.NumType _type)
    {
        List<IConfig> l_Config = new List<IConfig>();

        List<string> lToolToActivate = new List<string>();
        lToolToActivate.Add("PipeRod");
        l_Config.Add(new ToolBoxConfig().SetAttributes(
                                "ToolBoxName", "ToolBoxLeft",
                                "LTool", lToolToActivate));

        RegisterReward(_Value, _type, l_Config);
    }

    /// <summary>
    /// The sound name is passed through unchanged as the Sound attribute.
    /// </summary>
    void Reward_Gramophone(int _Value, NumFactory.NumType _type, string _soundName)
    {
        List<IConfig> l_Config = new List<IConfig>();

        l_Config.Add(new GramonPhoneConfig().SetAttributes(
                                "Sound", _soundName));

        RegisterReward(_Value, _type, l_Config);
    }

    void Reward_Accessoire(int _Value, NumFactory.NumType _type, string _PrefabName)
    {
        List<IConfig> l_Config = new List<IConfig>();

        l_Config.Add(new AccessoireConfig().SetAttributes(
                                "PrefabName", _PrefabName));

        RegisterReward(_Value, _type, l_Config);
    }

    /// <summary>
    /// The prefab is fixed as CameraVideo; only the video name varies.
    /// </summary>
    void Reward_Video(int _Value, NumFactory.NumType _type, string _MovieName)
    {
        List<IConfig> l_Config = new List<IConfig>();

        l_Config.Add(new CameraVideoConfig().SetAttributes(
                                    "PrefabName", "CameraVideo",
                                    "VideoName", _MovieName));

        RegisterReward(_Value, _type, l_Config);
    }

    #endregion

    #region RewardCollection

    #region SchoolingMode
    /// <summary>
    /// Picks one reward kind from a draw of 0 to 9. A draw of 0–1 (20%) gives an accessory from
    /// accessoires, 2–3 (20%) a number accessory from numaccessoires, 4 (10%) a track from the
    /// sound list, and 5–9 (50%) a base accessory named by randomShape. Each branch then draws
    /// again to pick its item, and the result holds exactly one config.
    /// </summary>
    public static Reward RewardTutor_RandomAccessoires()
    {
        string[] accessoires = { "Bonnet04", "Bonnet05", "Bonnet02", "Pacman" };
        // This name is built on every call, before the branch is known, so it takes a random draw
        // each time. Range(1, 14) gives 1 to 13 and ToString("00") pads it, so a draw of 7 becomes
        // brique_07_Movable.
        string randomShape = "brique_" + UnityEngine.Random.Range(1, 14).ToString("00") + "_Movable";
        string[] numaccessoires = { "Chaussette Verte", "Chaussette Rouge", "Couronne", "Diademe", "Zorro", "Medaille" };

        List<IConfig> configReward = new List<IConfig>();
        int random = UnityEngine.Random.Range(0, 10);
        switch (random)
        {
            case 0:
            case 1:
                configReward.Add(new AccessoireConfig().SetAttributes("PrefabName", accessoires[UnityEngine.Random.Range(0, accessoires.Length)] ));
                break;
            case 2:
            case 3:
                configReward.Add(new AccessoireNumsConfig().SetAttributes("PrefabName", numaccessoires[UnityEngine.Random.Range(0, numaccessoires.Length)]));
                break;
            case 4:
                List<String> lName = new List<string>();
                lName.Add("Sound/Ambiance/funnymonkey-a-mp3");
                lName.Add("Sound/Ambiance/Journey-m");
                lName.Add("Sound/Ambiance/Transience-m");
                lName.Add("Sound/Ambiance/Take10-m");
                lName.Add("Sound/Ambiance/bensound-littleidea2");

                // The index runs from 0 to Count-1 because the int Range excludes its maximum.
                int rand = UnityEngine.Random.Range(0,lName.Count);
                configReward.Add(new GramonPhoneConfig().SetAttributes("Sound", lName[rand]));
                break;

            default:
                configReward.Add(new AccessoireBaseConfig().SetAttributes("PrefabName", randomShape));
                break;
        }
        return new Reward(configReward);
    }

    /// <summary>
    /// Two value-1 BLOC numbers at the same position, plus the TutoOneEatOne prop marked as a
    /// unique instance.
    /// </summary>
    public static Reward RewardTutor_TutoEatingWith2()
    {
        return new Reward(new List<IConfig>
        {
            new NumConfig().SetAttributes("Position", new Vector3(0.0f, 5.0f, 0.0f), "Value", 1, "NumT", NumFactory.NumType.BLOC),
            new NumConfig().SetAttributes("Position", new Vector3(0.0f, 5.0f, 0.0f), "Value", 1, "NumT", NumFactory.NumType.BLOC),
            new PropsConfig().SetAttributes("RootObject", string.Empty, "PrefabName", "TutoOneEatOne", "UniqueInstance", true)
        });
    }

    public static Reward RewardTutor_TutoEatingWith4()
    {
        List<IConfig> lConf = new List<IConfig>();
        // Four identical value-1 numbers, added before the prop so that the prop config comes
        // last, as in the two-number variant.
        for(int i =0; i < 4; ++i)
        {
            lConf.Add(new NumConfig().SetAttributes("Position", new Vector3(0.0f, 5.0f, 0.0f), "Value", 1, "NumT", NumFactory.NumType.BLOC));
        }
        lConf.Add(new PropsConfig().SetAttributes("RootObject", string.Empty, "PrefabName", "TutoOneEatOne", "UniqueInstance", true));
        return new Reward(lConf);
    }

    /// <summary>
    /// Each slice tutorial pairs one number of value N with a TutoSliceConfig whose RequestedNum
    /// equals N. Here N is 2 with SliceHeight 1; the later variants use 6 with 3 and 9 with 6.
    /// These attributes are passed as strings, not ints.
    /// </summary>
    public static Reward RewardTutor_TutoSliceWith2()
    {
        return new Reward(new List<IConfig>
        {
            new NumConfig().SetAttributes("Position", new Vector3(0.0f, 5.0f, 0.0f), "Value", 2, "NumT", NumFactory.NumType.BLOC),
            new TutoSliceConfig().SetAttributes("SliceHeight", "1", "RequestedNum", "2")
        });
    }

    public static Reward RewardTutor_TutoSliceWith6()
    {
        return new Reward(new List<IConfig>
        {
            new NumConfig().SetAttributes("Position", new Vector3(0.0f, 5.0f, 0.0f), "Value", 6, "NumT", NumFactory.NumType.BLOC),
            new TutoSliceConfig().SetAttributes("SliceHeight", "3", "RequestedNum", "6")
        });
    }

    public static Reward RewardTutor_TutoSliceWith9()
    {
        return new Reward(new List<IConfig>
        {
            new NumConfig().SetAttributes("Position", new Vector3(0.0f, 5.0f, 0.0f), "Value", 9, "NumT", NumFactory.NumType.BLOC),
            new TutoSliceConfig().SetAttributes("SliceHeight", "6", "RequestedNum", "9")
        });
    }

    /// <summary>
    /// Each of these methods returns separate value-1 numbers at the same position. 1_1 yields two,
    /// 4x1 four, 7x1 seven and 8x1 eight.
    /// </summary>
    public static Reward RewardTutor_1_1()
    {
        List<IConfig> toSend = new List<IConfig>()
        {
            new NumConfig().SetAttributes("Position", new Vector3(0.0f, 5.0f, 0.0f), "Value", 1, "NumT", NumFactory.NumType.BLOC),
            new NumConfig().SetAttributes("Position", new Vector3(0.0f, 5.0f, 0.0f), "Value", 1, "NumT", NumFactory.NumType.BLOC)
        };

        return new Reward(toSend);
    }

    /// <summary>
    /// Three value-1 numbers plus a PreSchoolConfig with Zoom 1.
    /// </summary>
    public static Reward RewardTutor_3x1()
    {
        List<IConfig> toSend = new List<IConfig>()
        {
            new NumConfig().SetAttributes("Position", new Vector3(0.0f, 5.0f, 0.0f), "Value", 1, "NumT", NumFactory.NumType.BLOC),
            new NumConfig().SetAttributes("Position", new Vector3(0.0f, 5.0f, 0.0f), "Value", 1, "NumT", NumFactory.NumType.BLOC),
            new NumConfig().SetAttributes("Position", new Vector3(0.0f, 5.0f, 0.0f), "Value", 1, "NumT", NumFactory.NumType.BLOC),
            new PreSchoolConfig().SetAttributes("Zoom", 1)
        };

        Reward r = new Reward(toSend);
        // Runs whenever the reward invokes m_Event. Because NumConfig.m_AllowMoveOnly is static,
        // clearing it affects every NumConfig, not just these three.
        r.m_Event += () => { NumConfig.m_AllowMoveOnly = false; } ;

        return r;
    }

    public static Reward RewardTutor_4x1()
    {
        List<IConfig> toSend = new List<IConfig>()
        {
            new NumConfig().SetAttributes("Position", new Vector3(0.0f, 5.0f, 0.0f), "Value", 1, "NumT", NumFactory.NumType.BLOC),
            new NumConfig().SetAttributes("Position", new Vector3(0.0f, 5.0f, 0.0f), "Value", 1, "NumT", NumFactory.NumType.BLOC),
            new NumConfig().SetAttributes("Position", new Vector3(0.0f, 5.0f, 0.0f), "Value", 1, "NumT", NumFactory.NumType.BLOC),
            new NumConfig().SetAttributes("Position", new Vector3(0.0f, 5.0f, 0.0f), "Value", 1, "NumT", NumFactory.NumType.BLOC)
        };

        return new Reward(toSend);
    }

    public static Reward RewardTutor_7x1()
    {
        List<IConfig> toSend = new List<IConfig>()
        {
            new NumConfig().SetAttributes("Position", new Vector3(0.0f, 5.0f, 0.0f), "Value", 1, "NumT", NumFactory.NumType.BLOC),
            new NumConfig().SetAttributes("Position", new Vector3(0.0f, 5.0f, 0.0f), "Value", 1, "NumT", NumFactory.NumType.BLOC),
            new NumConfig().SetAttributes("Position", new Vector3(0.0f, 5.0f, 0.0f), "Value", 1, "NumT", NumFactory.NumType.BLOC),
            new NumConfig().SetAttributes("Position", new Vector3(0.0f, 5.0f, 0.0f), "Value", 1, "NumT", NumFactory.NumType.BLOC),
            new NumConfig().SetAttributes("Position", new Vector3(0.0f, 5.0f, 0.0f), "Value", 1, "NumT", NumFactory.NumType.BLOC),
            new NumConfig().SetAttributes("Position", new Vector3(0.0f, 5.0f, 0.0f), "Value", 1, "NumT", NumFactory.NumType.BLOC),
            new NumConfig().SetAttributes("Position", new Vector3(0.0f, 5.0f, 0.0f), "Value", 1, "NumT", NumFactory.NumType.BLOC)
        };

        return new Reward(toSend);
    }

    public static Reward RewardTutor_8x1()
    {
        List<IConfig> toSend = new List<IConfig>()
        {
            new NumConfig().SetAttributes("Position", new Vector3(0.0f, 5.0f, 0.0f), "Value", 1, "NumT", NumFactory.NumType.BLOC),
            new NumConfig().SetAttributes("Position", new Vector3(0.0f, 5.0f, 0.0f), "Value", 1, "NumT", NumFactory.NumType.BLOC),
            new NumConfig().SetAttributes("Position", new Vector3(0.0f, 5.0f, 0.0f), "Value", 1, "NumT", NumFactory.NumType.BLOC),
            new NumConfig().SetAttributes("Position", new Vector3(0.0f, 5.0f, 0.0f), "Value", 1, "NumT", NumFactory.NumType.BLOC),
            new NumConfig().SetAttributes("Position", new Vector3(0.0f, 5.0f, 0.0f), "Value", 1, "NumT", NumFactory.NumType.BLOC),
            new NumConfig().SetAttributes("Position", new Vector3(0.0f, 5.0f, 0.0f), "Value", 1, "NumT", NumFactory.NumType.BLOC),
            new NumConfig().SetAttributes("Position", new Vector3(0.0f, 5.0f, 0.0f), "Value", 1, "NumT", NumFactory.NumType.BLOC),
            new NumConfig().SetAttributes("Position", new Vector3(0.0f, 5.0f, 0.0f), "Value", 1, "NumT", NumFactory.NumType.BLOC)
        };

        return new Reward(toSend);
    }

    /// <summary>
    /// A reward holding a single value-1 number.
    /// </summary>
    public static Reward RewardTutor_1()
    {
        Reward r = new Reward(new List<IConfig>
        {
            new NumConfig().SetAttributes("Position", new Vector3(0.0f, 5.0f, 0.0f), "Value", 1, "NumT", NumFactory.NumType.BLOC)
        });
        return r;
    }

    /// <summary>
    /// Each FaceRod, Pipe and Translator reward activates one tool in one toolbox, naming the tool
    /// by its ToolBox.ToolBoxType member name through ToString. RodFaceU and PipeRodDestructor go
    /// to ToolBoxRight, RodFaceD to ToolBox2, RodFaceC to ToolBox3 and PorteOsmose to ToolBox4.
    /// </summary>
    public static Reward RewardTutor_FaceRodPipeU()
    {
        List<IConfig> configReward = new List<IConfig>();

        List<string> lToolToActivate = new List<string>();
        lToolToActivate.Add(ToolBox.ToolBoxType.RodFaceU.ToString());
        configReward.Add(new ToolBoxConfig().SetAttributes(
                                       "ToolBoxName", "ToolBoxRight",
                                       "LTool", lToolToActivate));

        return new Reward(configReward);
    }

    public static Reward RewardTutor_FaceRodPipeD()
    {
        List<IConfig> configReward = new List<IConfig>();

        List<string> lToolToActivate = new List<string>();
        lToolToActivate.Add(ToolBox.ToolBoxType.RodFaceD.ToString());
        configReward.Add(new ToolBoxConfig().SetAttributes(
                                       "ToolBoxName", "ToolBox2",
                                       "LTool", lToolToActivate));

        return new Reward(configReward);
    }

    public static Reward RewardTutor_FaceRodPipeC()
    {
        List<IConfig> configReward = new List<IConfig>();

        List<string> lToolToActivate = new List<string>();
        lToolToActivate.Add(ToolBox.ToolBoxType.RodFaceC.ToString());
        configReward.Add(new ToolBoxConfig().SetAttributes(
                                       "ToolBoxName", "ToolBox3",
                                       "LTool", lToolToActivate));

        return new Reward(configReward);
    }

    public static Reward RewardTutor_Pipe()
    {
        List<IConfig> configReward = new List<IConfig>();

        List<string> lToolToActivate = new List<string>();
        lToolToActivate.Add(ToolBox.ToolBoxType.PipeRodDestructor.ToString());
        configReward.Add(new ToolBoxConfig().SetAttributes(
                                       "ToolBoxName", "ToolBoxRight",
                                       "LTool", lToolToActivate));

        return new Reward(configReward);
    }

    public static Reward RewardTutor_Translator()
    {
        List<IConfig> configReward = new List<IConfig>();

        List<string> lToolToActivate = new List<string>();
        lToolToActivate.Add(ToolBox.ToolBoxType.PorteOsmose.ToString());
        configReward.Add(new ToolBoxConfig().SetAttributes(
                                       "ToolBoxName", "ToolBox4",
                                       "LTool", lToolToActivate));

        return new Reward(configReward);
    }

    /// <summary>
    /// A single number accessory using the Ventilateur prefab.
    /// </summary>
    public static Reward RewardTutor_FinalReward()
    {
        return new Reward(new List<IConfig>
        {
            new AccessoireNumsConfig().SetAttributes("PrefabName", "Ventilateur")
        });
    }


    /// <summary>
    /// The right and left variants differ only in the IsRight flag on the FlecheAnim prefab.
    /// </summary>
    public static Reward RewardTutor_AddRightScreen()
    {
        return new Reward(new List<IConfig>()
        { new FlecheAnimConfig().SetAttributes("PrefabName", "FlecheAnim", "IsRight",true)});
    }

    public static Reward RewardTutor_AddLeftScreen()
    {
        return new Reward(new List<IConfig>()
        { new FlecheAnimConfig().SetAttributes("PrefabName", "FlecheAnim", "IsRight", false) } );
    }

    /// <summary>
    /// Zoom0 and Zoom1 set only the PreSchoolConfig Zoom value, to 0 or 1.
    /// </summary>
    public static Reward RewardTutor_Zoom0()
    {
        return new Reward(new List<IConfig>()
        { new PreSchoolConfig().SetAttributes("Zoom", 0)});
    }

    public static Reward RewardTutor_Zoom1()
    {
        return new Reward(new List<IConfig>()
        { new PreSchoolConfig().SetAttributes("Zoom", 1)});
    }

    #endregion
    #endregion
}
