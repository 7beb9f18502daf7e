/*
 * Uploads a string as a file under m_SiteName over FTP with the class's stored credentials. It
 * blocks until the server responds, and errors from the request reach the caller.
 */
using System.Net;
using System.IO;
using System.Text;
using UnityEngine;

using VALROVIA.IO;

public class FtpMgr2 : MonoBehaviour {
	public class UTF8Encoder: IEncoder 
	{
		public byte[] Encode (string _Text)
		{
			return Encoding.UTF8.GetBytes (_Text);
		}

	}

	// The upload site; the host may point it elsewhere.
	public static string m_SiteName = "ftp://upload.example";
	static string m_UserName = "<FTP_USERNAME>";
	static string m_Passwd = "<FTP_PASSWORD>";

	static IEncoder UnicodeEncoder = new UTF8Encoder();
	static IEncoder GZipEncoder = new GZipEncoder();

	public static void SendMessage(string _filename, string _Message, bool _Gzip = false)
	{
		// With _Gzip, GZipEncoder encodes the text and '.gz' is appended to the remote name, so
		// 'log.txt' becomes 'log.txt.gz'; otherwise the text is sent as UTF-8.
		IEncoder _encoder = _Gzip ? GZipEncoder : UnicodeEncoder;
		string _gzip = _Gzip ? ".gz" : string.Empty;

		FtpWebRequest request = (FtpWebRequest)WebRequest.Create(m_SiteName + "/" + _filename +_gzip);
		request.Method = WebRequestMethods.Ftp.UploadFile;
		request.Credentials = new NetworkCredential(m_UserName, m_Passwd);


		byte[] _bytes =_encoder.Encode(_Message);

		request.ContentLength = _bytes.Length;
		Stream requestStream = request.GetRequestStream();
		try {
			requestStream.Write(_bytes, 0, _bytes.Length);

		} finally {
			
			// The finally block closes the request stream even if Write throws, and the upload
			// completes only at the GetResponse call below.
			if (requestStream != null) ((System.IDisposable)requestStream).Dispose();
		}


		FtpWebResponse response = (FtpWebResponse)request.GetResponse();
		Debug.Log ("Upload2 File Complete, status " + response.StatusDescription);
		response.Close();
	}
}
