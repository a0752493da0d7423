/*
 * Sample component that starts Umeng analytics with SDK logging on and draws two buttons that send
 * a level start and a level finish.
 */
using UnityEngine;

public class Example : MonoBehaviour {
	void Start () {
		Umeng.Analytics.StartWithAppKeyAndChannelId("app key", "App Store");
		Umeng.Analytics.SetLogEnabled(true);
	}
	
	void OnGUI () {
		if (GUI.Button(new Rect(150, 100, 500, 100), "StartLevel")) {
			Umeng.GA.StartLevel("your level name");
		}

		if (GUI.Button(new Rect(150, 300, 500, 100), "FinishLevel")) {
			Umeng.GA.FinishLevel("your level name");
		}
	}
}
