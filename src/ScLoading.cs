/*
 * Two-step scene loader. LoadLevel, callable from anywhere, sets the orientations, spawns a
 * loading animation and records the target. When the fade-in ends the intermediate ScLoading scene
 * is loaded, and there this component starts the asynchronous load of the real target. When that
 * scene is replaced, OnDestroy starts the fade-out, which destroys the animation and ends the
 * loading state.
 */
using UnityEngine;
using System.Collections;
using System;

public class ScLoading : MonoBehaviour {
    private static string                       m_ScToLoad  = string.Empty;         // le script que l'on veut charger

    private AsyncOperation                      AO;
    private static GOLoader                     m_Loader = null;
    private static GameObject                   m_LoadAnimPrefab = null;
    /// <summary>
    /// One-shot callback run when the next load starts and then cleared, so it must be registered
    /// again for each scene.
    /// </summary>
    public static Action                        m_OnLevelExit = null;
    /// <summary>
    /// Unity's overloaded null check treats the destroyed loader as null, so this turns false once
    /// the fade-out has destroyed it, even though m_Loader is never cleared.
    /// </summary>
    public static bool                          IsLoading { get { return m_Loader != null; } }
    private static ScreenOrientation[]          ORIENTATIONS_PORTRAITS  = new ScreenOrientation[]   {ScreenOrientation.Portrait             , ScreenOrientation.PortraitUpsideDown           };
    private static ScreenOrientation[]          ORIENTATIONS_LANDSCAPES = new ScreenOrientation[]   {ScreenOrientation.LandscapeRight         , ScreenOrientation.LandscapeLeft                };

    // -----------------------------------------------------------------------------------------------------------
    void Start() {
        // Auto-rotation is turned on here, after LoadLevel has already restricted the allowed
        // orientations for the target.
        StartCoroutine("LoadCoroutine");
        Screen.orientation = ScreenOrientation.AutoRotation;
    }
    
    // -----------------------------------------------------------------------------------------------------------
	IEnumerator LoadCoroutine() {
		AO = LoadLevelAsync(m_ScToLoad);	// On charge notre nouveau niveau
		AO.allowSceneActivation = true;		// Le niveau sera activé dès qu'il est chargé
		yield return AO;					// on attend que le coroutine soit terminé
	}

    // -----------------------------------------------------------------------------------------------------------
    protected AsyncOperation LoadLevelAsync(string _LevelStr) {
        return Application.LoadLevelAsync(_LevelStr);
    }

    void OnDestroy() {
        m_Loader.StartFadeOut();
    }
    public static void LoadLevel(string _Level) {
        // Orientations are applied before the duplicate check, so they change even when this call
        // is then ignored.
        ScUtil.SetAllowedOrientations(GetAllowedOrientations(_Level));
        if(m_Loader != null)
            return;                             // On a déjà lancé un chargement ! Attention !!!

        if(m_OnLevelExit != null)
            m_OnLevelExit();
        m_OnLevelExit = null;

        m_ScToLoad  = _Level;
         
        InstantiateLoaDAnim();
        GameMgr.m_Instance.m_AnalyticsMgr.EnterMenuPage(_Level, true);
    }
    // -----------------------------------------------------------------------------------------------------------
    static ScreenOrientation[] GetAllowedOrientations(string _Level) {
        // Only ScRunnerMain and ScRockYou get landscape; every other name, listed or not, gets
        // portrait.
        ScreenOrientation[] Orient = ORIENTATIONS_PORTRAITS;
        if(_Level == "ScRunnerMain") 
            Orient = ORIENTATIONS_LANDSCAPES;
        if(_Level == "ScIntroPuzzle") 
            Orient = ORIENTATIONS_PORTRAITS;
        if(_Level == "ScGoose") 
            Orient = ORIENTATIONS_PORTRAITS;
        if(_Level == "ScPuzzle") 
            Orient = ORIENTATIONS_PORTRAITS;
        if(_Level == "ScQuizz") 
            Orient = ORIENTATIONS_PORTRAITS;        
        if(_Level == "ScRockYou") 
            Orient = ORIENTATIONS_LANDSCAPES;
        return Orient;
    }
    // -----------------------------------------------------------------------------------------------------------
    static void InstantiateLoaDAnim() {
        // The prefab is loaded from Resources on first use, then cached for later calls.
        if(m_LoadAnimPrefab == null)
            m_LoadAnimPrefab = Resources.Load("Prefab/LoadAnimRod") as GameObject;
                
        GameObject LoadGO        = GameObject.Instantiate(m_LoadAnimPrefab) as GameObject;
        LoadGO.transform.position = Camera.main.transform.position + new Vector3(0, 0, 1);
        m_Loader                 = LoadGO.GetComponent<GOLoader>();
        
        // Fade-in completion loads the ScLoading scene synchronously, and its Start then reads
        // m_ScToLoad.
        m_Loader.m_ActFadeIn    += () => {
            Application.LoadLevel("ScLoading");
        };
        m_Loader.m_ActFadeOut   += () => {
            GameObject.Destroy(m_Loader.gameObject);
        };
    }
}
