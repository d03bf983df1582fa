// Stand-ins for the Java side's classes, named as the Java classes: the Unity player, the ad and
// billing service (LorvivioSdk, which answers through UnitySendMessage as the SDK would, and
// answers every payment unpaid unless a test's own call sets paid) and the analytics service
// (Statistics, which keeps each call with its values). Only the members that the game calls.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace android.app
{
    public class Activity
    {
        /// <summary>
        /// The runnable runs at once on the calling thread, while Android posts it to the UI thread
        /// when it is called from another thread.
        /// </summary>
        public void runOnUiThread(AndroidJavaRunnable runnable) { runnable(); }
    }
}

namespace com.unity3d.player
{
    public static class UnityPlayer
    {
        public static android.app.Activity currentActivity = new android.app.Activity();

        /// <summary>
        /// The message is delivered at once, inside the caller's call, while Unity queues it for
        /// its main thread.
        /// </summary>
        public static void UnitySendMessage(string obj, string method, string arg)
        {
            GameObject.Find(obj)?.SendMessage(method, arg);
        }
    }
}

namespace com.lorvivio.natives
{
    public static class LorvivioSdk
    {
        public static bool paid;

        static void Answer(string method, string arg = "") { com.unity3d.player.UnityPlayer.UnitySendMessage("LorvivioNative", method, arg); }

        public static void lorvivioSdkInit(android.app.Activity activity) { }
        public static void onMoreGame() { }
        public static void closeBannerAd(int id) { }
        public static void showBannerAd(int id) { Answer("OnBannerAdShow"); }
        public static void showInsertAd(int id) { Answer("OnInsertAdShow"); Answer("OnInsertAdClose"); }
        public static void showVideoAd(int id) { Answer("OnVideoAdPlayStart"); Answer("OnVideoAdPlayComplete", "true"); Answer("OnVideoAdClose"); }
        public static void payMoney(int id) { Answer("OnPayFinish", paid ? "true" : "false"); }
        public static void repairPay() { Answer("OnRepairPayFinish"); }
        public static void onRewardCode(string uid, string code) { Answer("OnRewardCodeBack"); }
        public static void onBackPressed() { Answer("OnQuitCallBack", "true"); }
    }

    public static class Statistics
    {
        public static List<string> calls = new List<string>();

        static void Keep(string call, params object[] values) { calls.Add(call + "(" + Java.Text(values) + ")"); }

        public static void onChargeRequest(string orderId, string iapId, double currencyAmount, string currencyType, double virtualCurrencyAmount, string paymentType)
        {
            Keep("onChargeRequest", orderId, iapId, currencyAmount, currencyType, virtualCurrencyAmount, paymentType);
        }
        public static void onChargeSuccess(string orderId) { Keep("onChargeSuccess", orderId); }
        public static void onReward(double virtualCurrencyAmount, string reason) { Keep("onReward", virtualCurrencyAmount, reason); }
        public static void onPurchase(string item, int itemNumber, double priceInVirtualCurrency) { Keep("onPurchase", item, itemNumber, priceInVirtualCurrency); }
        public static void onUse(string item, int itemNumber) { Keep("onUse", item, itemNumber); }
        public static void onBegin(string missionId) { Keep("onBegin", missionId); }
        public static void onCompleted(string missionId) { Keep("onCompleted", missionId); }
        public static void onFailed(string missionId, string cause) { Keep("onFailed", missionId, cause); }
        public static void onEvent(string actionId, java.util.HashMap map) { Keep("onEvent", actionId, map); }
    }
}

namespace java.util
{
    public class HashMap
    {
        Dictionary<string, object> pairs = new Dictionary<string, object>();
        public HashMap(int initialCapacity) { }

        public object put(object key, object value)
        {
            // Keys are matched by their text, unlike Java's HashMap, which uses equals and
            // hashCode.
            pairs.TryGetValue(key.ToString(), out object old);
            pairs[key.ToString()] = value;
            return old;
        }

        /// <summary>
        /// Pairs print in the order they were put, while Java's HashMap prints them in hash order.
        /// </summary>
        public override string ToString() => "{" + string.Join(", ", pairs.Select(p => p.Key + "=" + Java.Text(p.Value))) + "}";
    }
}

namespace java.lang
{
    public class String
    {
        string value;
        public String(string value) { this.value = value; }
        public override string ToString() => value;
    }

    public class Double
    {
        double value;
        public Double(string s) { value = double.Parse(s, System.Globalization.CultureInfo.InvariantCulture); }
        public override string ToString() => Java.Text(value);
    }
}
