// Stand-in for the MyCard FreeMyCard SDK plugin (FreeMyCard_SDK_For_Unity): the mission report is written to the log;
// nothing is paid or credited.
using UnityEngine;

namespace FreeMyCard_SDK_For_Unity
{
    public class FreeMyCard_SDK_Plugin : MonoBehaviour
    {
        public void SubmitMissionComplete() => Debug.Log("[FreeMyCard] mission complete submitted (no service)");
    }
}
