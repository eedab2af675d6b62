// Stand-in for the Reporter add-on that sends a selected log entry to the maker's bug-report service. That service
// cannot be had here: a send logs the entry and ends with LastSendError set, as a refused upload would.
using System.Collections;
using UnityEngine;

public static class ReporterBug
{
    public enum Project { LetsVegas }

    public static string LastSendError;
    public static string LastSuccessId;

    public static IEnumerator SendBug(Project project, string version, string name, string id, Reporter reporter)
    {
        LastSuccessId = null;
        LastSendError = null;
        yield return null;
        Debug.Log(string.Format("[ReporterBug] {0} {1} {2}/{3}: {4}", project, version, name, id, reporter.selectedLog == null ? "" : reporter.selectedLog.condition));
        LastSendError = "no bug-report service";
    }
}
