/*
 * Keeps, for each id, only the latest value passed to watch, together with the Time.time when it
 * arrived.
 */
using UnityEngine;
using System.Collections.Generic;

public class Log
{
	public static Dictionary<string,LogData> watchLogs = new Dictionary<string,LogData>();

	public static void watch(string id, object value)
	{

		if (!watchLogs.ContainsKey (id)) {

			LogData log = new LogData ();
						
			log.time = Time.time;
			log.log = value;
			
			watchLogs.Add (id, log);	


				}
		else
		{
			LogData log = new LogData ();
			
			log.time = Time.time;
			log.log = value;
			
			watchLogs [id] = log;				
		}
	
	}



}

public struct LogData
{
	public object log;
	public float time;

	public override string ToString ()
	{
		// Time is shown with three decimals; for example, time 12.5 and value 7 give "12.500 : 7".
		return string.Format("{0:F3} : {1}",time,log);
	}

}
