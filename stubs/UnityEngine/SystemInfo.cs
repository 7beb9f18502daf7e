// Stand-in for the Unity engine API used by src: SystemInfo and DeviceType. Not the engine.
// Values describe this machine as seen from .NET; there is no graphics device here.
using System;
using System.Runtime.InteropServices;

namespace UnityEngine
{
    public enum DeviceType
    {
        Desktop = 3
    }

    public sealed class SystemInfo
    {
        public static string deviceModel
        {
            // The computer's network name, which Unity reports as deviceName; Unity's deviceModel
            // is the hardware model.
            get { return Environment.MachineName; }
        }

        public static DeviceType deviceType
        {
            get { return DeviceType.Desktop; }
        }

        public static string operatingSystem
        {
            get { return RuntimeInformation.OSDescription; }
        }

        public static string processorType
        {
            get { return RuntimeInformation.ProcessArchitecture.ToString(); }
        }

        public static int processorCount
        {
            get { return Environment.ProcessorCount; }
        }

        // In megabytes.
        public static int systemMemorySize
        {
            // The memory the .NET garbage collector counts as available, which can be less than
            // the installed RAM that Unity reports.
            get { return (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes / (1024L * 1024L)); }
        }

        public static int graphicsMemorySize
        {
            get { return 0; }
        }

        public static string graphicsDeviceName
        {
            get { return "Null Device"; }
        }

        public static string graphicsDeviceVendor
        {
            get { return "None"; }
        }

        public static int graphicsDeviceID
        {
            get { return 0; }
        }

        public static int graphicsDeviceVendorID
        {
            get { return 0; }
        }

        public static string graphicsDeviceVersion
        {
            get { return "Null"; }
        }

        public static int graphicsShaderLevel
        {
            get { return 0; }
        }

        // Unknown.
        public static int graphicsPixelFillrate
        {
            get { return -1; }
        }

        public static bool supportsShadows
        {
            get { return false; }
        }

        public static bool supportsRenderTextures
        {
            get { return false; }
        }

        public static bool supportsImageEffects
        {
            get { return false; }
        }

        public static int supportedRenderTargetCount
        {
            get { return 1; }
        }

        public static bool supportsAccelerometer
        {
            get { return false; }
        }

        public static bool supportsGyroscope
        {
            get { return false; }
        }

        public static bool supportsLocationService
        {
            get { return false; }
        }

        public static bool supportsVibration
        {
            get { return false; }
        }
    }
}
