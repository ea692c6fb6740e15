/*
 * Extension methods on Camera: DoZoom forwards a zoom request to the shared PRIDALINZoom instance,
 * and StopZoom disables that instance and cancels its pending Invoke calls.
 */
using UnityEngine;

namespace PRIDALIN
{
    public static class PRIDALINZoomExtended
    {
        public static void DoZoom(this Camera cam, float toSize, Vector3 ToWorldPosition, float timeLength)
        {
            PRIDALINZoom.Instance.Init(cam, toSize, ToWorldPosition, timeLength);
        }

        public static void StopZoom(this Camera cam)
        {
            PRIDALINZoom.Instance.enabled = false;
            PRIDALINZoom.Instance.CancelInvoke();
        }
    }
}
