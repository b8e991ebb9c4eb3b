/*
 * Decides whether a promotion applies. It applies only before a fixed cutoff date, and only when a
 * listed package is installed or some activity resolves a custom check URI. The check calls
 * Android's PackageManager through JNI bridge objects, so it needs an Android runtime.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public static class AppOfTheDay {
	public static bool isPromo(){
		// The package scan runs first, so it still happens after the date has passed.
		return isAppTurboUnlockable() && isDateOkay();
	}

	private static bool isDateOkay(){
		// This uses device local time. From the cutoff's midnight onward, it is always false.
		return DateTime.Now < new DateTime(2016,9,7);
	}

	private static bool isAppTurboUnlockable(){
		// Entries are lowercased to match the lowercased installed names, which makes the
		// comparison case-insensitive.
		List<string> viridiUnlockablePackages = new List<string> {
			"com.appturbo.appturboCA2015".ToLower(),
			"com.appturbo.appoftheday2015".ToLower(),
			"com.appturbo.appofthenight".ToLower(),
		};

		AndroidJavaClass jcPackageManager = new AndroidJavaClass ("android.content.pm.PackageManager");

		AndroidJavaClass jcUnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject joCurrentActivity = jcUnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
		int GET_META_DATA = jcPackageManager.GetStatic<int> ("GET_META_DATA");
		AndroidJavaObject ApkPackageManager = joCurrentActivity.Call<AndroidJavaObject> ("getPackageManager");
		AndroidJavaObject apklist = ApkPackageManager.Call<AndroidJavaObject> ("getInstalledApplications", GET_META_DATA);
		int apkListCnt = apklist.Call<int> ("size");
		string packagename = null;
		for (int i = 0; i < apkListCnt; i++) {
			AndroidJavaObject ai = apklist.Call<AndroidJavaObject> ("get", i);
			// If a package's name can't be read, the package is logged and skipped rather than
			// ending the scan.
			try{
				packagename = ai.Get<string> ("packageName").ToLower();
				foreach(string package in viridiUnlockablePackages){
					if(packagename.Equals(package)){
						return true;
					}
				}
			}catch{ 
				Debug.Log("Skipping package with index: " + i);
			}
		}
		// When no listed package is found, this builds a VIEW intent for the custom URI. Any
		// activity able to handle it counts as unlockable.
		AndroidJavaClass jcUri = new AndroidJavaClass ("android.net.Uri");
		AndroidJavaClass jcIntent = new AndroidJavaClass ("android.content.Intent");
		string ACTION_VIEW = jcIntent.GetStatic<string> ("ACTION_VIEW");
		int FLAG_ACTIVITY_NEW_TASK = jcIntent.GetStatic<int> ("FLAG_ACTIVITY_NEW_TASK");
		int MATCH_DEFAULT_ONLY = jcPackageManager.GetStatic<int> ("MATCH_DEFAULT_ONLY");

		AndroidJavaObject joIntent = new AndroidJavaObject ("android.content.Intent", ACTION_VIEW);
		joIntent.Call<AndroidJavaObject> ("setFlags", FLAG_ACTIVITY_NEW_TASK);
		joIntent.Call<AndroidJavaObject> ("setData", jcUri.CallStatic<AndroidJavaObject> ("parse", "appturbo://check"));
		
		AndroidJavaObject resolveInfoList = ApkPackageManager.Call<AndroidJavaObject> ("queryIntentActivities", joIntent, MATCH_DEFAULT_ONLY);
		apkListCnt = resolveInfoList.Call<int> ("size");
		return apkListCnt > 0;
	}
}
