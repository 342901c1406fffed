// Stand-in for the analytics service, which cannot be reached from here: it logs each event.
using UnityEngine;

public enum EventCategory { Campaign_W, Campaign_L, Boss_W, Boss_L, Endless, PVP_W, PVP_L }

public class GoogleAnalyticManager : Singleton<GoogleAnalyticManager>
{
    public void ReportEvent(EventCategory category, string action)
    {
        Debug.Log("GoogleAnalyticManager.ReportEvent " + category + " " + action);
    }
}
