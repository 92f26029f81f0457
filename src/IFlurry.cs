using UnityEngine;
using System;
using System.Collections.Generic;

//Interfaz de Flurry
public interface IFlurry {

	//Starts the session given the Application ID from Flurry
	void StartSession(string appId);
	//Ends the session
	void EndSession();

	//Logs events without parameters or duration of time
	void LogEvent(String eventName);
	//Logs events without parameters that are being timed
	void LogEvent(String eventName, bool isTimed);
	//Logs events with parameters
	void LogEvent(String eventName, Dictionary<string, string> parameters);
	//Logs events with parameters that are being timed
	void LogEvent(String eventName, Dictionary<string, string> parameters, bool isTimed);
	//Ends a timed event
	void EndTimedEvent(String eventName);

}
