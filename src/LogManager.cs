using System;

// C'est un effectivement double. Plus qu'à faire un Logger non générique
public class LogManager
{
	/// <summary>
	/// The type argument is ignored; every call returns a new Logger.
	/// </summary>
	public static Logger getLogger( System.Type T)
	{
		return new Logger();
	}
}

public class Logger
{
	public Logger()
	{
	}
	
	public void Debug( string s, params Object[] _Args)
	{
        // String.Format throws if the braces in s don't match the arguments given.
        string logreader = string.Format(s, _Args);
		UnityEngine.Debug.Log( logreader);
	}
}
