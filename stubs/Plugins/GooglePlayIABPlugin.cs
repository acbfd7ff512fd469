// Stand-in for the Java side of the game's Android billing class com.gardetro.water.drop.GooglePlayIABPlugin
// (not the real plug-in). Nothing is ever paid: a purchase answers "payfailmessage" with "sku#1" (user canceled)
// to the object the game named. Only a test's own call to AnswerPaidForTest makes it answer "payscuessmessage".
using System.Collections.Generic;
using UnityEngine;

namespace com.gardetro.water.drop
{
    public static class GooglePlayIABPlugin
    {
        private const int BILLING_RESPONSE_RESULT_USER_CANCELED = 1;
        private static bool s_bAnswerPaid;

        public static int BuyType { get; private set; }
        public static readonly List<string> Requests = new List<string>();

        public static void AnswerPaidForTest(bool bPaid) { s_bAnswerPaid = bPaid; }

        internal static void Reset()
        {
            s_bAnswerPaid = false;
            BuyType = 0;
            Requests.Clear();
        }

        public static void setbuytype(int nType) { BuyType = nType; }

        public static void PayStart(string sku, string extraVerifyInfo, string objName)
        {
            Requests.Add(sku);
            GameObject go = GameObject.Find(objName);
            if (go == null) return;
            if (s_bAnswerPaid) go.SendMessage("payscuessmessage", sku);
            else go.SendMessage("payfailmessage", sku + "#" + BILLING_RESPONSE_RESULT_USER_CANCELED);
        }

        // asks what the player owns: nothing is owned, so nothing answers
        public static void ReqItemInfo(string sku) { Requests.Add(sku); }
    }
}
