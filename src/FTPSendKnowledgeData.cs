/*
 * Uploads the insight report through FtpMgr2 to a per-user, per-minute path: the v1 JSON is always
 * sent, and the v2 JSON, when not null, goes to the same path with the extra true flag.
 */
using System;
using VALROVIA.Numbers.Insights;
using VALROVIA.Server.BackendAPI;

public class FTPSendKnowledgeData
{
	public void SendData ()
	{
	    string szUploadFilePath = GetUploadFilePath ();
	    // BackendKnowledge2 : send to FTP file
        string szJson = new InsightJsonGeneratorv1().GenerateJsonForReport();
        FtpMgr2.SendMessage( szUploadFilePath , szJson );

        string szJson2 = new InsightJsonGeneratorv2().GenerateJsonForReport();
        if (szJson2 != null)
        {
            FtpMgr2.SendMessage(szUploadFilePath, szJson2 , true );
        }

	    UnityEngine.Debug.Log( "SendFTP:  " + szUploadFilePath );
	}

    private string GetUploadFilePath()
    {
        string szPath = string.Empty;
        // Gives NumberInfo/<user>_YYYYMMDD_HHMM.json, so sends within the same minute share a
        // path.
        szPath += "NumberInfo/";
        szPath += GameMgr.m_Instance.m_AppInfoMgr.CurrentUserID;
        szPath += "_";
        szPath += FormatTime();
        szPath += ".json";
        return szPath;
    }

    private string FormatTime()
    {
        string r = string.Empty;
        DateTime aDate = DateTime.Now;
        r += aDate.Year;
        r += aDate.Month.ToString("00");
        r += aDate.Day.ToString("00");
        r += '_';
        r += aDate.Hour.ToString("00");
        r += aDate.Minute.ToString("00");
        return r;
    }
}
