/*
 * Turns a backend failure into a TextMgr key for ErrorMessageBox. Known BackendErrorCode values
 * map to their own keys, while other codes, null and any other object fall back to
 * ErrorMessage.UnknownError.
 */
using System;
using VALROVIA.Server.BackendAPI;

public class BackendUtils
{
	public static string AsErrorMessage(object _BackendError) {
		string ErrorMessageKey = "ErrorMessage.UnknownError";

		if (_BackendError != null) {
			if (_BackendError is BackendErrorCode) {
				BackendErrorCode _ErrorCode = (BackendErrorCode)_BackendError;
	
				switch(_ErrorCode) {
					case BackendErrorCode.CONNECTION_FAILED:
						return "ErrorMessage.ConnectionServerFailed";
					case BackendErrorCode.CLIENT_SSL_HANDSHAKE:
						return "ErrorMessage.ClientSSLHandshakeFailed";
					case BackendErrorCode.LOGIN_UNSUCCESSFUL:
						return "ErrorMessage.LoginFailed";
					case BackendErrorCode.DRAGONBOX_PRO_REQUIRED:
						return "ErrorMessage.ProAccountRequired";
					case BackendErrorCode.REGISTER_INVALID_EMAIL:
						return "ErrorMessage.InvalidEmail";
					case BackendErrorCode.REGISTER_USER_ALREADY_EXISTS:
						return "ErrorMessage.UseralreadyExists";
					default:
						return ErrorMessageKey;
				}
			}
		
			// Only errors that are not codes reach this point and get logged. A plain object is
			// wrapped in an Exception carrying its ToString text, while null and unlisted codes
			// return without logging.
			Exception e = (_BackendError is Exception) 
				? (Exception)_BackendError : new Exception("Unknown Error: " + _BackendError.ToString());

			UnityEngine.Debug.LogException(e);
		}
		
		return ErrorMessageKey;
	}

}
