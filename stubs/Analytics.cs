// Stand-in for the analytics service: LogEvent only logs the event's name.
using UnityEngine;

public class AnalycticService : MonoBehaviour
{
    public void LogEvent(string eventName) => Debug.Log($"analytics event: {eventName}");
}
