// Stand-in of Google Analytics (the GoogleAnalyticsV4 Unity plug-in): there is no analytics server here,
// so LogEvent only writes the event to the log. The instance is the scene's, or created on first use.
using UnityEngine;

public class GoogleAnalyticsV4 : MonoBehaviour
{
    private static GoogleAnalyticsV4 _instance;

    public static GoogleAnalyticsV4 instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new GameObject("GoogleAnalyticsV4").AddComponent<GoogleAnalyticsV4>();
            }
            return _instance;
        }
    }

    void Awake()
    {
        _instance = this;
    }

    public void LogEvent(string category, string action, string label, long value)
    {
        Debug.Log("GoogleAnalyticsV4: event " + category + " / " + action + " / " + label + " / " + value);
    }
}
