using UnityEngine;
using UnityEngine.CrashLog;




/// <summary>
///
/// NOTE: This doesn't get attached to the game it is an example of how to use the Unity Crash Logger.
/// use its specializaed sister: @VALROVIA_ErrorReporter.ExternalLibs.ErrorReporter.CompositeErrorReporter
///
/// </summary>
public class CrashReporterScript : MonoBehaviour
{
    [SerializeField] private string appID;

    void Start()
    {
        string version = GetVersion();

        // Every player sends the same literal user id.
        string userId = "Ignored";

        Debug.Log("VERSION: " + version + " userId: " + userId);

        // Initialize crash logging.
        CrashReporting.Init(appID, version, userId);
    }

    string GetVersion()
    {
        // The version string is sent with every report from this script.
        return BuildEnv.instance.GetFullVersionNumber();
    }
}
