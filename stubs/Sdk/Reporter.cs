// Stand-in for the Unity Logs Viewer's Reporter: the in-game log viewer keeps every log message while enabled; no
// window is drawn. The bug-report button callback is the game's own addition to the viewer.
using System;
using System.Collections.Generic;
using UnityEngine;

public class Reporter : MonoBehaviour
{
    public class Log
    {
        public LogType logType;
        public string condition;
        public string stacktrace;
    }

    public List<Log> logs = new List<Log>();
    public Log selectedLog;
    public Action OnCatanButtonClick;

    void OnEnable() => Application.logMessageReceived += CaptureLog;
    void OnDisable() => Application.logMessageReceived -= CaptureLog;
    void CaptureLog(string condition, string stacktrace, LogType type) => logs.Add(new Log { logType = type, condition = condition, stacktrace = stacktrace });
}
