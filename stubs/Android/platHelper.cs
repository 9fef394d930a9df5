// Stand-in for the channel SDK's Java class com.lorberen.platform.platHelper (sign-in and billing), reached through AndroidJavaClass.CallStatic.
// Every call is logged; answers go back as UnitySendMessage does, to the scene object "MainManager". Buy never pays.
using UnityEngine;

namespace com.lorberen.platform
{
    public static class platHelper
    {
        static string session = "";
        static int loginCount;

        public static void InitSDK()
        {
            Debug.Log("[platHelper] InitSDK");
        }

        /// <summary>Signs in with a new session id and answers LoginFinish(session).</summary>
        public static void Login(bool force)
        {
            loginCount++;
            session = "session-" + loginCount;
            Debug.Log("[platHelper] Login force=" + force + " -> " + session);
            Answer("LoginFinish", session);
        }

        public static string GetSessionId()
        {
            Debug.Log("[platHelper] GetSessionId -> " + session);
            return session;
        }

        /// <summary>Ends the session and answers LogoutFinish("").</summary>
        public static void Logout()
        {
            Debug.Log("[platHelper] Logout " + session);
            session = "";
            Answer("LogoutFinish", "");
        }

        public static void EnterUserCenter()
        {
            Debug.Log("[platHelper] EnterUserCenter");
        }

        public static bool GetDebugMode()
        {
            Debug.Log("[platHelper] GetDebugMode -> False");
            return false;
        }

        public static void SetExtraInfo(int id, string val)
        {
            Debug.Log("[platHelper] SetExtraInfo " + id + " " + val);
        }

        /// <summary>Logs the order; no payment is made, so no paid message follows.</summary>
        public static void Buy(string orderId, float price)
        {
            Debug.Log("[platHelper] Buy order=" + orderId + " price=" + price);
        }

        // UnitySendMessage: a missing object only gets a warning.
        static void Answer(string method, string arg)
        {
            GameObject manager = GameObject.Find("MainManager");
            if (manager == null)
            {
                Debug.LogWarning("[platHelper] no MainManager for " + method);
                return;
            }
            manager.SendMessage(method, arg);
        }
    }
}
