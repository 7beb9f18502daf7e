using UnityEngine;
using System.Collections.Generic;
using Newtonsoft.Json;

// Permet de recuperer certaines variables (location de build, version, etc..)
public class BuildEnv
{
    public static BuildEnv instance;

    readonly Dictionary<string, string> Dict;


    BuildEnv( Dictionary<string, string> Dict )
    {
        this.Dict = Dict;
    }


    /// <summary>
    /// The static constructor loads the asset before the type is first used, so instance is already
    /// filled when first read.
    /// </summary>
    static BuildEnv()
    {
        Refresh ();
    }


    /// <summary>
    /// Reload the BuildEnv instance from disk.
    /// Should be called at least once after a pre-process build occurs.
    /// </summary>
    public static void Refresh()
    {
        // Replaces instance as a whole; references taken earlier keep the old dictionary.
        instance = new BuildEnv( ReadAsset () );
    }


    // Filepath relative to the resources folder
    // and without the extension
    const string assetFilepath = "BuildEnv";
    static Dictionary<string, string> ReadAsset()
    {
        var textAsset = (TextAsset)Resources.Load( assetFilepath );

        if( textAsset == null )
        {
            Debug.LogError( "Build env asset not found at '" + assetFilepath + "'. Run Pre-Process at least once!" );
        }
        return JsonConvert.DeserializeObject<Dictionary<string, string>>( textAsset.text);
    }


    public bool ContainsPref( string key )
    {
        return Dict.ContainsKey( key );
    }


    public string GetPref( string key )
    {
        // The indexer throws KeyNotFoundException for an absent key; check with ContainsPref first
        // when the key is optional.
        return Dict[key];
    }


    public string GetFullVersionNumber()
    {
        return Dict["BUILD_VERSION_AND_NUMBER"];
    }


    public string GetBuildVersion()
    {
        return Dict["BUILD_VERSION"];
    }


    public string GetBuildNumber()
    {
        return Dict["BUILD_NUMBER"];
    }

    public string GetBuildProductId()
    {
        return Dict["BUILD_PRODUCT_ID"];
    }
}
