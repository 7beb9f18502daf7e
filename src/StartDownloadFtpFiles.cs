/*
 * Touch target that starts RunnerLevelGenerator's FTP file download on touch down.
 */
using UnityEngine;

public class StartDownloadFtpFiles : Touchable
{
    public override void OnTouchDown()
    {
        RunnerLevelGenerator.Instance.StartDownloadFtpFiles();
    }
}
