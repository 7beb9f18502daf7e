/*
 * Version helpers for iOS checks.
 */
using System;

namespace VALROVIA.Store {
    internal class OSes {
        public static int CompareIOSVersionTo(string to) {
            string thisVersion = GetIOSVersionAsString();
            // ".0.0" becomes ".0" before parsing, e.g. "10.0.0" turns into "10.0". The result is
            // negative, zero or positive, as from Version.CompareTo.
            System.Version osVersion = new System.Version(thisVersion.Replace(".0.0", ".0"));
            System.Version cmpTo = new System.Version(to.Replace(".0.0", ".0"));
            int compared = osVersion.CompareTo(cmpTo);
            UnityEngine.Debug.Log("Version " + thisVersion
                + " comparedTo " + to + ": " + compared);
            return compared;
        }
        public static string GetIOSVersionAsString() {
            string operatingSystem = GetOperatingSystemVersion();
            // Raises with the reported OS description on every call, so CompareIOSVersionTo throws
            // the same exception.
            throw new System.InvalidOperationException("Operation not meaningful on " + operatingSystem);
        }
        private static string GetOperatingSystemVersion() {
            return UnityEngine.SystemInfo.operatingSystem;
        }
    }
}
