/*
 * Static store for language and music volume settings. Changes go through SetCurrentLanguage,
 * which saves all three values via GameMgr's data storer and fires m_OnLanguageChange only when
 * something changed. LoadData reads the saved strings back and maps them onto enum values. A
 * language never saved falls back to the system language, and an unknown or unavailable one falls
 * back to English. The product checks compare BuildEnv's product id and return false if that call
 * throws.
 */
using UnityEngine;


public class PrefMgr
{
    /// <summary>
    /// Used as the volume when no value has been saved.
    /// </summary>
    public static float m_MusicDefaultVolume = 0.4f;

    public static float m_MusicVolume = 0.4f;
    public static float m_SoundEffectVolume;
    public static float m_CessionTimeLength;

    // --------- Current Language begin

    private static TextMgr.Language        m_CurrentLanguage;
    private static TextMgr.SubLanguage     m_CurrentSubLanguage;
    public static  System.Action           m_OnLanguageChange;
    static private bool m_IsProd = true; //CAREFUL !

    public static void NextLanguage()
    {
        int NbL = 19;
        // Steps through enum values 0 to 18 and wraps, so 18 becomes (18 + 1) % 19 = 0. The count
        // 19 is fixed here and not read from the enum.
        int newL = ((int)(m_CurrentLanguage) + 1)%NbL;
        SetCurrentLanguage((TextMgr.Language)(newL));
    }

    public static void SetCurrentLanguage(TextMgr.Language _which, TextMgr.SubLanguage _subL = TextMgr.SubLanguage.None)
    {
        // Setting the same language and sub-language again does nothing: no save and no callback.
        if(_which != m_CurrentLanguage || _subL != m_CurrentSubLanguage )
        {
            m_CurrentLanguage = _which;
            m_CurrentSubLanguage = _subL;
            // SaveData also writes the current music volume, not only the language.
            SaveData();
          
            if (m_OnLanguageChange != null)
                m_OnLanguageChange();
        }
    }

    public static TextMgr.Language GetCurrentLanguage()
    {
        return m_CurrentLanguage;
    }
    

    public static  TextMgr.SubLanguage GetCurrentSubLanguage()
    {
        return   m_CurrentSubLanguage;
    }

 
    // --------- Current Language end 

 
    public static bool IsPreSchool()
    {
        bool isPreschool = false;
        try
        {
            isPreschool = BuildEnv.instance.GetBuildProductId() == "PreSchool";
        }
        catch { Debug.Log("PrefMgr : BuildEnv not declared"); }
     
        return isPreschool;
    }

    public static bool IsProdVersion()
    {            
        return m_IsProd;   
    }
    public static bool IsPro()
    {
        bool isPro = false;
        try
        {
            isPro = BuildEnv.instance.GetBuildProductId() == "NumbersPro";
        }
        catch { Debug.Log("PrefMgr : BuildEnv not declared"); }

        return isPro;
    }

    public static void SetMusicVolume(float vol, bool _DoSave)
    {
        m_MusicVolume = vol;
        if (_DoSave)
            SaveData();
    }

    public static void LoadData()
    {
		string cut = GameMgr.m_Instance.m_DataStorer.GetString( "CurrentLanguage", "None");
		// The private string overload sets the field directly, without saving or the callback,
		// when it finds a match. Only its English fallback goes through the public setter.
		SetCurrentLanguage(cut);

        string subLang = GameMgr.m_Instance.m_DataStorer.GetString("CurrentSubLanguage", "None");
        // This runs after the language load, so a saved sub-language replaces the None that an
        // English fallback sets.
        SetCurrentSubLanguage(subLang);
	
		string vol = GameMgr.m_Instance.m_DataStorer.GetString( "MusicVolume", m_MusicDefaultVolume.ToString());
		// float.Parse throws if the stored string is not a number.
		m_MusicVolume = float.Parse(vol);
    }

    private static void SaveData()
	{	
		GameMgr.m_Instance.m_DataStorer.SetString("CurrentLanguage", m_CurrentLanguage.ToString());
		GameMgr.m_Instance.m_DataStorer.SetString("CurrentSubLanguage", m_CurrentSubLanguage.ToString());
		GameMgr.m_Instance.m_DataStorer.SetString("MusicVolume", m_MusicVolume.ToString());
    }

    private static void SetCurrentSubLanguage(string _l)
    {
        bool found = false;
        foreach (TextMgr.SubLanguage L in System.Enum.GetValues(typeof(TextMgr.SubLanguage)))
        {
            // An unmatched name leaves the sub-language at None.
            if (_l == L.ToString())
            {
                m_CurrentSubLanguage = L;
                found = true;
            }
        }

        if (!found)
            m_CurrentSubLanguage = TextMgr.SubLanguage.None;
    }

    private static void SetCurrentLanguage(string _l)
	{
		// "None" is the default that LoadData passes when nothing is stored. A first run therefore
		// tries the system language's name, which must equal a TextMgr.Language name that
		// TextMgr.m_Inst reports as present.
		if (_l == "None")
		{
			// set default language
			_l = Application.systemLanguage.ToString();
		}
		
		bool found = false;
		foreach (TextMgr.Language L in System.Enum.GetValues(typeof(TextMgr.Language)))
		{
			if (_l == L.ToString() && TextMgr.m_Inst.IsPresent(L))
			{
				m_CurrentLanguage = L;
				found = true;
			}
		}

		if (!found)
			SetCurrentLanguage(TextMgr.Language.English,  TextMgr.SubLanguage.None);	
	}

    public static bool GameTrackingEnabled()
    {
        return PrefMgr.IsProdVersion();
    }


}
