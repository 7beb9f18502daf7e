/*
 * Picks one of two FTP hosts, lists and downloads files from it over FTP with the stored user and
 * password, and posts text to a PHP page over HTTP on the same host. ComputeIsLocal starts a
 * coroutine that reads this machine's public IP from an external echo page and compares it with
 * the web host's DNS addresses. A match sets m_IsLocal, and ComputePath, SendData and
 * GetFtpWeb_Adresse all read it to choose the host. Until that coroutine finishes, or if it fails,
 * the default of true keeps every request on the local host.
 */
using UnityEngine;
using System;
using System.Linq;
using System.Collections;
using System.Net;
using System.IO;
using System.Text;
using System.Collections.Generic;
public class FtpMgr : MonoBehaviour {
	
	/// <summary>
	/// Set in Start, so it stays null until this component has started.
	/// </summary>
	public static FtpMgr Inst;
		
	public bool m_AutoComputeIsLocal = false;
	/// <summary>
	/// Static, so one check serves every instance. It is set at the end of the coroutine even after
	/// a failed request, which stops a failed check from being retried.
	/// </summary>
	static bool m_IsLocalComputed = false;
	public static bool m_IsLocal = true;
	// The two FTP hosts ("host" or "host:port"); the host may point them elsewhere.
	public static string m_FtpLocal= "192.168.0.15";
	public static string m_FtpWeb = "203.0.113.10";
	
	public string m_User = "YOUR_FTP_USER";
	public string m_PassWord = "YOUR_FTP_PASSWORD";
	
	void Start () {
		Inst = this;
		
		if (m_AutoComputeIsLocal) {
			ComputeIsLocal();	
		}
	}
	
	/// <summary>
	/// The flag is only set when the coroutine ends, so two calls made before that both start a
	/// check.
	/// </summary>
	public void ComputeIsLocal() {
		if (!m_IsLocalComputed) {
			StartCoroutine(ComputeIsLocal_LL());	
		}
	}
	
	IEnumerator ComputeIsLocal_LL() {
		WWW myExtIPWWW = new WWW("http://checkip.dyndns.org");
	    yield return myExtIPWWW;
 
	    if (myExtIPWWW.isDone && string.IsNullOrEmpty(myExtIPWWW.error)) {
			string myExtIP = myExtIPWWW.text;
			Debug.Log(myExtIP);
			myExtIP = myExtIP.Substring(myExtIP.IndexOf(":")+1);
			int Idx = myExtIP.IndexOf("<");
			// Exits without setting m_IsLocalComputed, so a later ComputeIsLocal call will try
			// again.
			if (Idx<0) yield break;
			myExtIP = myExtIP.Substring(0, Idx);
			myExtIP = myExtIP.Trim(new char[] {' '});
			
			List<string> LSz= new List<string>();
			// Dns.GetHostAddresses is synchronous and blocks the frame. For an IP literal it
			// returns just that address.
			List<IPAddress> LIp = Dns.GetHostAddresses( m_FtpWeb ).ToList(); 
			foreach(IPAddress Ip in LIp) {
				LSz.Add(Ip.ToString());
			}
			string IP = myExtIP;
			// A public IP equal to the web host's address means this machine shares the server's
			// network, so the local address is used.
			if (LSz.Contains(IP))
			{
				Debug.Log("Local network");
				m_IsLocal = true;
			}
			else {
				Debug.Log("Distant network");
				m_IsLocal = false;
			}
	    }
		else {
	       Debug.Log("Error during IP request");
		}
		m_IsLocalComputed = true;
	}
	
	/// <summary>
	/// Runs a synchronous NLST request, and errors from GetResponse propagate to the caller. Each
	/// line of the reply becomes one entry, and an empty listing returns an empty list.
	/// </summary>
	public List<string> GetFileList(string _path) {
		List<string> LfilesName = new List<string>();
		
		// Get the object used to communicate with the server.
	    FtpWebRequest request = null;
	    StringBuilder result = new StringBuilder();
        string path = ComputePath(_path);
        request = (FtpWebRequest)WebRequest.Create(path);
        request.Credentials = new NetworkCredential(m_User,m_PassWord);
        request.Method = WebRequestMethods.Ftp.ListDirectory;

        WebResponse response = request.GetResponse();
        Stream reader = response.GetResponseStream();
        StreamReader sr = new StreamReader(reader);
        string line = sr.ReadLine();
        while (line != null)
        {
            result.Append(line);
            result.Append("\n");
            line = sr.ReadLine();
        }
        sr.Close();
        response.Close();

        if (result.Length > 0)
        {
            // Drops the trailing newline so Split yields no empty last element: "a.txt\nb.txt\n"
            // becomes ["a.txt", "b.txt"].
            result.Remove(result.ToString().LastIndexOf('\n'), 1);
            LfilesName = result.ToString().Split('\n').ToList();
        }
		return LfilesName;
	}
	
    string ComputePath(string _path) {
		string Ftp = (m_IsLocal)?m_FtpLocal:m_FtpWeb;
		string path = "ftp://" + Ftp + "/" + _path;
		return path;
	}
	
    /// <summary>
    /// Blocks until the whole file has been read as text.
    /// </summary>
    public string DownLoadData(string _File){	
		
		string savedData = string.Empty;
		
		string path = ComputePath(_File);
	    FtpWebRequest request = (FtpWebRequest)WebRequest.Create(path);
	    request.Method = WebRequestMethods.Ftp.DownloadFile;
	
	    // This request uses the configured m_User and m_PassWord.
	    request.Credentials = new NetworkCredential(m_User, m_PassWord);
	    FtpWebResponse response = (FtpWebResponse)request.GetResponse();
	
	    Stream responseStream = response.GetResponseStream();
	    StreamReader reader = new StreamReader(responseStream);
		savedData = reader.ReadToEnd();
		
	    reader.Close();
	    response.Close();
		
		return savedData;
	}
    
	public void SendData(string _data) {
	    string uri = _data;
	
	    //encode fields
	    System.Text.UTF8Encoding encoding = new System.Text.UTF8Encoding();
	
	    Dictionary<string,string> headers = new Dictionary<string, string>();
	    headers.Add("Content-Type", "text");
	    headers.Add("Content-Length", uri.Length.ToString());
	
		string Ftp = (m_IsLocal)?m_FtpLocal:m_FtpWeb;
	    // WWW starts the POST as soon as it is constructed, and this method never reads the
	    // response.
	    WWW www = new WWW("http://" + Ftp + "/nums.php", encoding.GetBytes(uri), headers);	
	}
	
	public string GetFtpWeb_Adresse() {
		return (m_IsLocal)?m_FtpLocal:m_FtpWeb;
	}
	
	public string GetPassKey() {
		// Returns "user:password" as one string.
		return m_User + ":" + m_PassWord;
	}
	
	public bool IsLocalComputed() {
		return m_IsLocalComputed;
	}
}
