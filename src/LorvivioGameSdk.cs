/*
 * Bridges the game to Android native code through Unity's JNI wrappers. Ad, payment, quit and
 * reward-code requests go through SendMsgToAndroid. It posts a static call on the SDK class onto
 * the current activity's UI thread, so the call runs later and returns nothing to the caller.
 * Analytics calls for charges, rewards, items, missions and custom events call the statistics
 * class directly on the calling thread. The Java class handles and the activity are looked up once
 * and cached. Init creates the callback receiver before it initializes the native SDK with the
 * activity.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class LorvivioGameSdk
{

	private static string JAVA_CLASS = "com.lorvivio.natives.LorvivioSdk";
	private static string TD_CLASS = "com.lorvivio.natives.Statistics";
	private static string UNITY_CLASS= "com.unity3d.player.UnityPlayer";
	/// <summary>
	/// Filled lazily by GetAgent, GetTdAgent and GetActivity and kept for the app's lifetime, since
	/// nothing resets them.
	/// </summary>
	private static AndroidJavaClass _agent=null;
	private static AndroidJavaClass _agentTd = null;
	private static AndroidJavaObject _activity=null;

	
	private static AndroidJavaClass GetAgent(){
		if (_agent == null) {
			_agent=new AndroidJavaClass(JAVA_CLASS);
		}
		return _agent;
	}
	private static AndroidJavaClass GetTdAgent(){
		if (_agentTd == null) {
			_agentTd=new AndroidJavaClass(TD_CLASS);
		}
		return _agentTd;
	}

	/// <summary>
	/// Reads UnityPlayer.currentActivity on first use only; every later call returns that cached
	/// object.
	/// </summary>
	private static AndroidJavaObject GetActivity() {
		if (_activity == null) {
			AndroidJavaClass UnityPlayer = new AndroidJavaClass(UNITY_CLASS);
			_activity = UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
		}
		return _activity;
		
	}
	public static void Init(){
		LorvivioNativeCallBack.InitLorvivioCallBack();
		// The native init runs on the UI thread after this method returns, so the log line below
		// can print before it happens.
		GetActivity().Call("runOnUiThread", new AndroidJavaRunnable(()=>{
			GetAgent().CallStatic("lorvivioSdkInit",GetActivity());
		}));
		Debug.Log("lorvivio init");
	}
	public static void PayMoney(int id){
		SendMsgToAndroid("payMoney", id);
	}
	public static void RepairPay(){
		SendMsgToAndroid("repairPay");
	}
	public static void ShowMoreGame(){
		SendMsgToAndroid("onMoreGame");
	}
	public static void Quit(){
		SendMsgToAndroid("onBackPressed");
	}
	public static void ShowBannerAd(int id){
		SendMsgToAndroid("showBannerAd",id);
	}
	public static void HideBannerAd(int id){
		SendMsgToAndroid("closeBannerAd",id);
	}
	public static void ShowInsertAd(int id){
		SendMsgToAndroid("showInsertAd",id);
	}
	public static void ShowVideoAd(int id){
		Debug.Log ("ShowVideoAd");
		SendMsgToAndroid("showVideoAd",id);
	}
	public static void OnRewardCode(string rewardCode){
		// Uses the three-string overload, sending the device's unique identifier alongside the
		// code.
		SendMsgToAndroid("onRewardCode",SystemInfo.deviceUniqueIdentifier, rewardCode);
	}
	public static void OnChargeRequest(string orderId, string iapId, double currencyAmount, string currencyType,
		double virtualCurrencyAmount, string paymentType){
		GetTdAgent().CallStatic("onChargeRequest", orderId, iapId,
			currencyAmount, currencyType, virtualCurrencyAmount, paymentType);
	}
	public static void OnChargeSuccess(string orderId){
		GetTdAgent().CallStatic("onChargeSuccess", orderId);
	}
	public static void OnReward(double virtualCurrencyAmount, string reason){
		GetTdAgent().CallStatic("onReward", virtualCurrencyAmount, reason);
	}
	public static void OnPurchase(string item, int itemNumber, double priceInVirtualCurrency){
		GetTdAgent().CallStatic("onPurchase", item, itemNumber, priceInVirtualCurrency);
	}
	public static void OnUse(string item, int itemNumber){
		GetTdAgent().CallStatic("onUse", item, itemNumber);
	}
	public static void OnBegin(string missionId){
		GetTdAgent().CallStatic("onBegin",missionId);
		// Each mission method reports twice: first to the statistics class by name, then as a
		// generic Mission event through OnEvent.
		OnMissionEvent(missionId,"onBegin");
	}
	public static void OnCompleted(string missionId){
		GetTdAgent().CallStatic("onCompleted", missionId);
		OnMissionEvent(missionId,"onCompleted");
	}
	public static void OnFailed(string missionId, string cause){
		GetTdAgent().CallStatic("onFailed", missionId, cause);
		// The cause is folded into the status text, e.g. OnFailed("5", "exit") sends key Mission_5
		// with value onFailed_exit.
		OnMissionEvent(missionId,"onFailed_"+cause);
	}
	public static void OnMissionEvent(string missionId, string status) {
		Dictionary<string,object> map=new Dictionary<string, object>();
		map.Add("Mission_"+missionId, status);
		OnEvent("Mission",map);
	}
	public static void OnEvent(string actionId, Dictionary<string, object> parameters){
		// Null or empty parameters send a null Java map instead of building one.
		if (parameters == null || parameters.Count <= 0) {
			GetTdAgent().CallStatic("onEvent", actionId, null);
			return;
		}
		// The map's capacity is the entry count. The put method ID is looked up once and reused
		// for every entry through raw JNI calls.
		AndroidJavaObject javaObj=new AndroidJavaObject("java.util.HashMap",parameters.Count);
		IntPtr PutMethod=AndroidJNIHelper.GetMethodID(javaObj.GetRawClass(), "put","(Ljava/lang/Object;Ljava/lang/Object;)Ljava/lang/Object;");
		object[] keyValue=new object[2];
		foreach (KeyValuePair<string, object> pair in parameters) {
			keyValue[0]=new AndroidJavaObject("java.lang.String",pair.Key);
			if(pair.Value is string){
				keyValue[1]=new AndroidJavaObject("java.lang.String",pair.Value);
			}else{
				// Non-string values are turned into text and parsed by the Double string
				// constructor, so they must format as a number: an int 3 becomes "3" and then 3.0.
				keyValue[1]=new AndroidJavaObject("java.lang.Double",pair.Value+"");
			}
	
			jvalue[] args=AndroidJNIHelper.CreateJNIArgArray(keyValue);
			AndroidJNI.CallObjectMethod(javaObj.GetRawObject(), PutMethod,args);
			// The argument array and both wrappers are freed on each pass, so Java references do
			// not build up over a large map.
			AndroidJNIHelper.DeleteJNIArgArray(keyValue,args);
			((AndroidJavaObject)keyValue[0]).Dispose();
			((AndroidJavaObject)keyValue[1]).Dispose();
		}
		GetTdAgent().CallStatic("onEvent", actionId, javaObj);
		javaObj.Dispose();
	}

	/// <summary>
	/// All four overloads work the same way. func names a static method on the SDK class, and the
	/// runnable captures the arguments and sends them when the UI thread runs it.
	/// </summary>
	public static void SendMsgToAndroid(string func, int data){
		GetActivity().Call("runOnUiThread",new AndroidJavaRunnable(()=>{
			GetAgent().CallStatic(func, data);
		}));
		
	}
	public static void SendMsgToAndroid(string func, string data){
		GetActivity().Call("runOnUiThread",new AndroidJavaRunnable(()=>{
			GetAgent().CallStatic(func, data);
		}));
		
	}
	public static void SendMsgToAndroid(string func, string uid, string data){
		GetActivity().Call("runOnUiThread",new AndroidJavaRunnable(()=>{
			GetAgent().CallStatic(func, uid, data);
		}));
	}
	public static void SendMsgToAndroid(string func){
		GetActivity().Call("runOnUiThread",new AndroidJavaRunnable(()=>{
			GetAgent().CallStatic(func);
		}));
	}

}
