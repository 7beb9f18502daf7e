namespace VALROVIA.Store {
    /// <summary>
    /// Parsed by name from the ANDROID_STORE build pref, so the member names must stay as they are.
    /// </summary>
    public enum AndroidStore {
        GooglePlay,
        Amazon,
        AndroidPit
    }
}
