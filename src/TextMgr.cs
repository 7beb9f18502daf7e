/*
 * Builds a single shared instance on first use that loads one key-to-text table per language from
 * the Unity text resource "Text/Trad_" plus a locale code, and records each language's code and
 * whether it uses a Latin script. Once every table is loaded, the tables are cross-checked for
 * missing keys. Callers use the static Get, which reads the current language from PrefMgr, falls
 * back to the key itself when no translation exists, and passes the result through string.Format.
 * Only languages loaded in the constructor have table, code and script entries, so GetDictionary,
 * GetExtension or IsLatinLanguage throw KeyNotFoundException for any other language, while
 * IsPresent returns false.
 */
using System.Collections.Generic;
using System;

using UnityEngine;

// Responsable du chargement des texts
public class TextMgr
{
    private static TextMgr _Inst = null;

    /// <summary>
    /// Only switches the missing-key errors from CompareDictionaries on or off; unknown-key logs in
    /// GetParametrisedWord ignore it.
    /// </summary>
    private bool m_DebugText = true;

    // Enum contenant la liste des differentes langues
    public enum Language
    {
        English,
        French,
        Norwegian,
        Swedish,
        Spanish,
        Korean,
        Italian,
        Danish,
        German,
        Russian,
        ChineseSimplified,
        ChineseTraditional,
        Finnish,
        Dutch,
        Estonian,
        Czech,
        Lithuanian,
        Hungarian,
        Japanese,
        /// <summary>
        /// Enum.GetValues includes Max, so the constructor also gives it an m_DictIsLoaded entry.
        /// </summary>
        Max
    }

    public enum SubLanguage
    {
        None,
        Switzerland,
        Belgium,
        Riksmal
    }

    /// <summary>
    /// Read by IsLanguageWithRequiresForceSplitLine; of these four, only ChineseSimplified is
    /// loaded by the constructor.
    /// </summary>
    public static Language[] LanguagesWithForceSplitLines = new Language[] {
        Language.Japanese,
        Language.Korean,
        Language.ChineseSimplified,
        Language.ChineseTraditional
    };

    // Dictionary contenant les differentes traductions de chaque key 
    private Dictionary<Language, Dictionary<string, string>> m_Dictionaries = new Dictionary<Language, Dictionary<string, string>>();
    private Dictionary<Language, string> m_DictExtension = new Dictionary<Language, string>();
    private Dictionary<Language, bool> m_DictIsLatin = new Dictionary<Language, bool>();
    /// <summary>
    /// Holds an entry for every Language value, so IsPresent can answer for languages that were
    /// never loaded.
    /// </summary>
    private Dictionary<Language, bool> m_DictIsLoaded = new Dictionary<Language, bool>();

    /// <summary>
    /// Static and shared across lookups, so each unknown key is logged only once per run.
    /// </summary>
    private static List<string> m_LUnknownKey = new List<string>();

    //! Static Inst
    public static TextMgr m_Inst
    {
        get
        {
            // The first access runs the constructor, which loads every dictionary before
            // returning.
            if( _Inst == null )
                _Inst = new TextMgr();

            return _Inst;
        }
    }

    private TextMgr()
    {
        foreach( Language _language in Enum.GetValues( typeof( Language ) ) )
        {
            // Every language starts as false; LoadDictionary flips only the languages it loads.
            m_DictIsLoaded.Add( _language , false );
        }

        // charge les fichiers de langues
        LoadDictionary( Language.English , "en-US" );
        LoadDictionary( Language.French , "fr-FR" );
        LoadDictionary( Language.Norwegian , "no-NO" );
        LoadDictionary( Language.Swedish , "sv-SE" );
        LoadDictionary( Language.Spanish , "es-ES" );
        LoadDictionary( Language.Danish , "da-DK" );
        LoadDictionary( Language.ChineseSimplified , "zh-CN" , false);
        LoadDictionary( Language.Finnish, "fi-FI" );


        // Runs only after all loads, because it compares the complete set of tables.
        CheckDictionaries();
    }

    //Cherche les textes mal traduits ou manquants
    private void CheckDictionaries()
    {
        Dictionary<string , string >[] _dico = new List<Dictionary<string , string>>( m_Dictionaries.Values ).ToArray();

        // The first table is the reference, and each other table is compared against it in both
        // directions; with the eight loaded tables this makes 14 comparisons.
        for( int i = 1; i < _dico.Length; i++ )
        {
            CompareDictionaries( _dico[0] , _dico[i] );
            CompareDictionaries( _dico[i] , _dico[0] );
        }
    }

    /// <summary>
    /// Logs each key of _Dico1 that is absent from _Dico2, naming _Dico2 by its own "LanguageName"
    /// entry, or "Unknown Dico" if it has none.
    /// </summary>
    private void CompareDictionaries( Dictionary<string , string> _Dico1 , Dictionary<string , string> _Dico2 )
    {
        foreach( string _Key in _Dico1.Keys )
        {
            if( !_Dico2.ContainsKey( _Key ) )
            {
                string _Title = "Unknown Dico";
                if( _Dico2.ContainsKey( "LanguageName" ) )
                {
                    _Title = _Dico2[ "LanguageName" ];
                }
                if ( m_DebugText )
                    Debug.LogError( "Dictionary " + _Title + " missing key " + _Key );
            }
        }
    }

    // Retourne le dictionary correspondant à la langue mise en parametre
    public Dictionary<string , string> GetDictionary( Language _Language )
    {
        return m_Dictionaries[ _Language ];
    }

    // retourne l'extension lié aux langues
    public static string GetExtension( Language _Language )
    {
        return m_Inst.m_DictExtension[ _Language ];
    }


    static private string GetParametrisedWord(string _Key)
    {
        Dictionary<string , string> _Dico = m_Inst.GetDictionary( PrefMgr.GetCurrentLanguage() );

        if( ! _Dico.ContainsKey( _Key ) )
        {
            if (!m_LUnknownKey.Contains( _Key ))
            {
                Debug.Log( "Localization : Key unknown : " + _Key );
                m_LUnknownKey.Add( _Key );
            }
            
            // Returning the key keeps the UI readable when a translation is missing, but the raw
            // key still goes through string.Format in Get.
            return _Key;
        }
        else
            return _Dico[ _Key ];
    }

    //Retourne le texte dans la langue actuelle du script
    static public string Get( string _Key, params System.Object[] _Args)
    {
        string _TmpStr = GetParametrisedWord( _Key );
        // Braces in the text must be valid placeholders, and an index past the end of _Args throws
        // FormatException.
        return string.Format( _TmpStr , _Args );
    }

    // charge un dictionary dans la langue mise en parametre
    // ajoute aussi l'extensions des textes
    private void LoadDictionary( Language _Language , string _extensionName , bool _IsLatin = true )
    {
        // Add throws ArgumentException if the same language is loaded twice.
        m_Dictionaries.Add( _Language , Parse( "Text/Trad_" + _extensionName ) );
        m_DictExtension.Add( _Language , _extensionName );
        m_DictIsLatin.Add( _Language , _IsLatin );
        m_DictIsLoaded[ _Language ] = true;
    }

    private Dictionary<string, string> Parse( string resourceName )
    {
        var textAsset = (TextAsset) Resources.Load( resourceName );
        if( textAsset == null || textAsset.text == null )
        {
            UnityEngine.Debug.LogError( "No text found for resource: " + resourceName );
            // An empty table means every lookup in this language returns the raw key, and
            // CheckDictionaries reports each reference key as missing.
            return new Dictionary<string, string>();
        }

        return TranslationParser.parse( textAsset.text );
    }

    // renvoi True si la langue est en Fr En ou autres langues à charactéres simples
    static public bool IsLatinLanguage( Language _Language )
    {
        return m_Inst.m_DictIsLatin[ _Language ];
    }


    static public bool IsLanguageWithRequiresForceSplitLine()
    {
        Language curLang = PrefMgr.GetCurrentLanguage();
        // IndexOf returns -1 when the current language is not in the list.
        return Array.IndexOf( LanguagesWithForceSplitLines, curLang ) != -1;
    }

    public bool IsPresent( Language _Language )
    {
        bool _result = false;

        if( m_DictIsLoaded.ContainsKey( _Language ) && m_DictIsLoaded[_Language] )
            _result = true;

        return _result;
    }
}
