/*
 * A static front end where Log and Warning both go through logRecord. logRecord acts only between
 * Start, which builds a file name from the current time, and End, which clears the name.
 */
using System;


public static class DropManagerLog
{
	private const string logPath    = "DropLog";
	private const string filePostfix= "drop";
	private static string filename  = string.Empty;



	public static void	Start()
	{
		// The name is the start time down to ten-thousandths of a second, followed by "_drop.txt".
		filename = string.Format( "{0}_{1}.txt" , System.DateTime.Now.ToString( "yyyyMMddHHmmssffff" ) , filePostfix );
	}



	public static void	End()
	{
		filename = string.Empty;
	}



    public static void Log(string str)
    {
        logRecord(str);
    }



    public static void Warning(string str)
    {
        logRecord(str);
    }



    private static void logRecord( string str )
    {
		// While filename is empty, before Start or after End, the record is skipped.
		if( filename != string.Empty )
		{
			string timeStamp = string.Format( "[{0}]" , System.DateTime.Now.ToString( "HH:mm:ss:ffff" ) );
		}
    }
}
