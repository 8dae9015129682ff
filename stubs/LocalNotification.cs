// Stand-in for the LocalNotification plug-in (the phone's notifications): not the plug-in. It logs.
using UnityEngine;

public static class LocalNotification
{
    public static void ClearNotifications() { Debug.Log("LocalNotification: notifications cleared"); }
}
