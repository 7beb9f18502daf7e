/*
 * Static helpers that supply device fields for error reports; the unique identifier is always
 * "N/A".
 */
using UnityEngine;

public class SystemInfoUtil
{
    public SystemInfoUtil()
    {
    }

    public static string GetDeviceModel()
    {
        return SystemInfo.deviceModel;
    }

    public static string GetDeviceUniqueIdentifier()
    {
        return "N/A";
    }
}
