/*
 * A loading screen that runs ActionMgr action trees built from rod blocks instead of GOLoader's
 * animation clips. StartFadeIn raises the background tint alpha to 0.5 while 200 blocks drop from
 * above into a 20 by 10 grid, then fires m_ActFadeIn. StartFadeOut fades the background out and
 * plays a sound after 0.25 s. It slides each block downward with a staggered delay, then clears
 * m_IsLoading and fires m_ActFadeOut. Update advances the actions and keeps this loader's camera
 * matched to the main camera.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class LoadAnimRod : GOLoader
{
    [SerializeField]
    private GameObject m_RodPrefab;
    [SerializeField]
    private GameObject m_Background;
    [SerializeField]
    private Camera m_Cam;

    private List<GameObject> m_LGo = new List<GameObject>();

    /// <summary>
    /// Created and silenced in ComputeStartAnim, then re-enabled in ComputeEndAnim, so the start
    /// animation has to be built first.
    /// </summary>
    private AudioSource m_EndSound;

    private ActionMgr m_ActMgr = new ActionMgr();

    // Use this for initialization
    void Awake()
    {
        DontDestroyOnLoad(this.gameObject);
        // The action manager is started before StartFadeIn adds the first action to it.
        m_ActMgr.Start();
        StartFadeIn();
    }

    public ActionBase ComputeStartAnim()
    {
        // The sound object is kept across scene loads and stays stopped and inactive until the end
        // animation activates it at the camera position.
        m_EndSound = SoundMgr.PlaySound("Sound/LOAD_disappear", m_Cam.transform.position, 1.0f, false);
        DontDestroyOnLoad(m_EndSound.gameObject);
        m_EndSound.Stop();
        m_EndSound.gameObject.SetActive(false);

        ActionParallel ActionFinal = new ActionParallel();


        // The background alpha goes from 0 to 0.5 over 0.25 s with a quartic ease-in.
        ActionInterpolate ActInt = new ActionInterpolate(InterpolateFct.Equations.QuartEaseIn, 0, 0.5f, 0.25f);
        ActInt.m_UpdateValue += delegate()
        {
            var tcol = m_Background.GetComponent<Renderer>().material.GetColor("_TintColor"); tcol.a = ActInt.GetValue();
            m_Background.GetComponent<Renderer>().material.SetColor("_TintColor", tcol);
        };
        ActionFinal.AddAction(ActInt);

        // Creation of blocs
        int NbWant = 20;
        for (int ky = 0; ky < 10; ky++)
        {
            for (int kx = 0; kx < NbWant; kx++)
            {
                GameObject NewBloc = CreateBloc();
                // Each block begins at viewport (50,50), far out of view, until its own delayed
                // action moves it.
                NewBloc.GetComponent<GUIAnchor>().m_ViewportPosition = new Vector3(50f, 50f, 0f);
                NewBloc.GetComponent<GUIAnchor>().RefreshPos();
                NewBloc.transform.parent = this.transform;
                // Integer Random.Range excludes its upper bound, so the rod values range from 1 to
                // 9.
                NewBloc.GetComponentInChildren<RodSprite>().Value = UnityEngine.Random.Range(1, 10);
                m_LGo.Add(NewBloc);

                // Create the action to return it to its position

                ActionFinal.AddAction(CreateStartAction_LL(kx, ky, NewBloc));
            }
        }

        // Add the event to say that is mandatory in the load is finished
        ActionDelegate ActionSayEnd = new ActionDelegate();
        ActionSayEnd.StartActionEvent += delegate()
        {
            if(m_ActFadeIn != null)
            {
                m_ActFadeIn();
            }
        };

        // Runs the parallel group first and then ActionSayEnd, so m_ActFadeIn fires only after
        // every block has landed.
        ActionSerie FinalizeAction = new ActionSerie();
        FinalizeAction.AddAction(ActionFinal);
        FinalizeAction.AddAction(ActionSayEnd);
        return FinalizeAction;
    }

    public ActionBase ComputeEndAnim()
    {
        ActionParallel ActionFinal = new ActionParallel();

        ActionSerie GlobalBackFadeOut = new ActionSerie();
        ActionDelegate ActionSoundPlay = new ActionDelegate();
        ActionSoundPlay.StartActionEvent += delegate()
        {
            m_EndSound.transform.position = m_Cam.transform.position;
            m_EndSound.gameObject.SetActive(true);
        };
        GlobalBackFadeOut.AddAction(new ActionWait(0.25f));
        GlobalBackFadeOut.AddAction(ActionSoundPlay);

        ActionInterpolate ActInt = new ActionInterpolate(InterpolateFct.Equations.Linear, 0.5f, 0f, 0.5f);
        ActInt.m_UpdateValue += delegate()
        {
            var tcol = m_Background.GetComponent<Renderer>().material.GetColor("_TintColor"); tcol.a = ActInt.GetValue();
            m_Background.GetComponent<Renderer>().material.SetColor("_TintColor", tcol);
        };
        ActionFinal.AddAction(ActInt);
        ActionFinal.AddAction(GlobalBackFadeOut);

        for (int vi = 0; vi < m_LGo.Count; vi++)
        {
            ActionSerie ASerie = new ActionSerie();
            // The delay is vi/100 s, so block 0 starts at once and block 199 starts after 1.99 s.
            ASerie.AddAction(new ActionWait(vi / 100f));
            ASerie.AddAction(CreateEndAction_LL(m_LGo[vi]));

            ActionFinal.AddAction(ASerie);
        }

        ActionDelegate ActionSayEnd = new ActionDelegate();
        ActionSayEnd.StartActionEvent += delegate()
        {
            GOLoader.m_IsLoading = false;
            if(m_ActFadeOut != null)
            {
                m_ActFadeOut();
            }
        };

        ActionSerie FinalizeAction = new ActionSerie();
        FinalizeAction.AddAction(ActionFinal);
        FinalizeAction.AddAction(ActionSayEnd);
        return FinalizeAction;
    }

    private ActionBase CreateEndAction_LL(GameObject _go)
    {
        Vector3 StartV = _go.GetComponent<GUIAnchor>().m_ViewportPosition;
        // Each block drops 1.2 viewport units over 0.5 s.
        Vector3 LastV = StartV + new Vector3(0, -1.2f, 0);

        ActionInterpolateVec ActInt = new ActionInterpolateVec(InterpolateFct.Equations.QuadEaseIn, StartV, LastV, 0.5f);
        ActInt.m_UpdateValue += delegate()
        {
            Vector3 v = ActInt.GetValue();
            v.z = 0.35f;
            _go.GetComponent<GUIAnchor>().m_ViewportPosition = v;
        };

        return ActInt;
    }

    private ActionBase CreateStartAction_LL(int _x, int _y, GameObject _go)
    {
        // Columns are spaced 0.1 divided by the aspect ratio: column 10 at aspect 2 sits at x =
        // 0.5.
        float tfirstx = _x / Camera.main.aspect*0.1f;

        Vector3 StartV = new Vector3(tfirstx, 1.2f, 10);
        Vector3 LastV = new Vector3(tfirstx, _y *0.1f, 10);

        float StartingCameraAspect = Camera.main.aspect;

        ActionInterpolateVec ActInt = new ActionInterpolateVec(InterpolateFct.Equations.BounceEaseOut, StartV, LastV, 0.25f);
        ActInt.m_UpdateValue += delegate()
        {
            Vector3 v = ActInt.GetValue();
            v.z = 0.35f;
            // Rescales x by the aspect at creation over the current aspect, so the columns keep
            // their spacing if the aspect changes mid-animation.
            v.x *= StartingCameraAspect/ Camera.main.aspect;
            _go.GetComponent<GUIAnchor>().m_ViewportPosition = v;
        };

        ActionSerie AS = new ActionSerie();

        // The delay is (9y + x) * 0.01125 s. For x=3, y=2 that is 21 * 0.01125 = 0.23625 s, and
        // the last block, x=19, y=9, waits 1.125 s.
        AS.AddAction(new ActionWait((_y+_x+8*_y) * 0.045f*0.25f));
        AS.AddAction(ActInt);

        return AS;
    }

    // Update is called once per frame
    void Update()
    {
        m_ActMgr.Update();

        // The loader's camera copies the main camera's orthographic size and sits one unit further
        // along z.
        m_Cam.orthographicSize = Camera.main.orthographicSize;
        m_Cam.transform.position = Camera.main.transform.position + new Vector3(0, 0, 1);
    }

    private GameObject CreateBloc()
    {
        // An empty container carries GUIAnchor and CamOrthoSync, with the rod prefab instance as
        // an offset child.
        GameObject GoContainer = new GameObject();

        GameObject BlocRod = (GameObject)GameObject.Instantiate(m_RodPrefab);
        BlocRod.transform.parent = GoContainer.transform;
        BlocRod.transform.localPosition = new Vector3(0.25f, 0.5f, 0);
        BlocRod.transform.localScale = Vector3.one;

        GUIAnchor GAnchor = GoContainer.AddComponent<GUIAnchor>();
        GAnchor.m_Cam = m_Cam;

        CamOrthoSync CamSync = GoContainer.AddComponent<CamOrthoSync>();
        CamSync.m_ForcedOri = 5.0f;

        SetLayerRecursively(GoContainer, LayerMask.NameToLayer("Load"));
        return GoContainer;
    }

    public override void StartFadeIn()
    {
        // Set here, and cleared by the final delegate in ComputeEndAnim.
        m_IsLoading = true;
        m_ActMgr.Add(ComputeStartAnim());

        SoundMgr.PlaySoundOnCam("Sound/LOAD_appear", 1.0f, false);
    }

    public override void StartFadeOut()
    {
        m_ActMgr.Add(ComputeEndAnim());
    }

    private void SetLayerRecursively(GameObject go, int layerNumber)
    {
        // Passing true also includes inactive children, so the whole hierarchy ends up on the
        // layer.
        foreach (Transform ChildTrans in go.GetComponentsInChildren<Transform>(true))
        {
            ChildTrans.gameObject.layer = layerNumber;
        }
    }
}
