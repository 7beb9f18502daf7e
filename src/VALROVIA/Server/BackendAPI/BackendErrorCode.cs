namespace VALROVIA.Server.BackendAPI
{
    /// <summary>
    /// Rejection reason of the backend promises.
    /// </summary>
    public enum BackendErrorCode
    {
        UNKNOWN_ERROR,
        CONNECTION_FAILED,
        CLIENT_SSL_HANDSHAKE,
        LOGIN_UNSUCCESSFUL,
        DRAGONBOX_PRO_REQUIRED,
        REGISTER_USER_ALREADY_EXISTS,
        REGISTER_INVALID_EMAIL
    }
}
