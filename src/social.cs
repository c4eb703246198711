/*
 * Connects the game to Google Play Games for sign-in, achievements and the leaderboard, and offers
 * a blocking web check for connectivity. Other scripts reach it through the static Instance set in
 * Awake. init activates the platform as the Social backend, and the Social calls below go through
 * Google Play Games only after it runs. auth records the sign-in result in interface_controller's
 * gpgsOn flag and saves it. unlockAchiement reads that flag before it reports anything.
 */
using UnityEngine;
using GooglePlayGames;
using System;
using System.IO;
using System.Net;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;

public class social : MonoBehaviour {
	
	/// <summary>
	/// Every Awake overwrites this, so the component that wakes last is the one other scripts
	/// reach.
	/// </summary>
	public static social Instance;
	public bool GPGSActive;
	
	void Awake() {
		Instance  = this;
	}
	
	void Start() {
	}
	
	public void init() {
		PlayGamesPlatform.DebugLogEnabled = true;
	    // Activate makes PlayGamesPlatform the active Social implementation, so it must run before
	    // auth.
	    PlayGamesPlatform.Activate();
	}	
	
	public void auth() {
		// Needs an object named "debug_text" with a Text component; without one, dt is null and
		// the first status write throws into the catch block, which only logs it.
		GameObject dt = GameObject.Find("debug_text");
		try {
			dt.GetComponent<Text>().text = "GPGS auth started";
			// The callback runs later, once the sign-in flow ends. Both outcomes set gpgsOn and
			// then refresh the options UI and save, so the stored setting always matches the last
			// attempt.
			UnityEngine.Social.localUser.Authenticate((bool success) => {
				if (success) {
					interface_controller.Instance.gpgsOn = true;
					dt.GetComponent<Text>().text = "GPGS auth ok";
				}
				if (!success) {
					interface_controller.Instance.gpgsOn = false;
					dt.GetComponent<Text>().text = "GPGS auth cancelled";
				}
				interface_controller.Instance.updateOptions();
				game_init.saveData();
            });
		}

		catch (Exception e) {
			Debug.Log("GPGS: " + e.Message);
			if (dt != null)
				dt.GetComponent<Text>().text = "GPGS: " + e.Message;
		}
	}
	
	
	/// <summary>
	/// Sends a synchronous request and blocks the caller until the response arrives. Any exception
	/// returns an empty string. A status outside 200 to 299 also leaves the result empty. Otherwise
	/// it returns at most the first 80 characters of the body.
	/// </summary>
	public string GetHtmlFromUri(string resource) {
		string html = string.Empty;
		HttpWebRequest req = (HttpWebRequest)WebRequest.Create(resource);
		try {
			using (HttpWebResponse resp = (HttpWebResponse)req.GetResponse()) {
				bool isSuccess = (int)resp.StatusCode <= 299 && (int)resp.StatusCode >= 200;
				if (isSuccess) {
					using (StreamReader reader = new StreamReader(resp.GetResponseStream())) {
						char[] cs = new char[80];
						// A single Read may fill fewer than 80 chars; only those read are appended.
						int read = reader.Read(cs, 0, cs.Length);
			            for(int i = 0; i < read; i++) {
			                html +=cs[i];
						}
					}
				}
			}
		}
		
		catch {
			return string.Empty;
		}
		return html;
	}

	/// <summary>
	/// Returns true only when the fetched text contains a fixed marker string. That marker must
	/// fall within the few characters GetHtmlFromUri returns. An empty result, from a failure or an
	/// empty body, gives false.
	/// </summary>
	public bool checkInternetAccess() {
		print("checking Internet Access");
		string result = GetHtmlFromUri("http://google.com");
		print(result);
		if (result == string.Empty) {
			return false;
		}
		if (!result.Contains("schema.org/WebPage")) {
			return false;
		}
		return true;
	}
	
	public void showAchievements() {
		UnityEngine.Social.ShowAchievementsUI();
	}
	
	public void showRatings() {
		UnityEngine.Social.ShowLeaderboardUI();
	}
	
	/// <summary>
	/// The report's outcome is ignored because the callback is empty.
	/// </summary>
	public void postScoreToRating(int score) {
		Social.ReportScore(score, "LEADERBOARD_ID", (bool success) => {
		});		
	}
	
	/// <summary>
	/// Clears gpgsOn and saves it, so later unlockAchiement calls return early.
	/// </summary>
	public void signOut() {
		PlayGamesPlatform.Instance.SignOut();
		interface_controller.Instance.gpgsOn = false;
		game_init.saveData();
	}
	
	/// <summary>
	/// Does nothing unless gpgsOn is set. Each known game ID maps to one achievement code; for
	/// example, "ach_boss_1_2" becomes "ACHIEVEMENT_ID_BOSS_1_2". An unknown ID leaves the code
	/// null, and nothing is reported.
	/// </summary>
	public void unlockAchiement(string ID) {
		if (!interface_controller.Instance.gpgsOn) {
			return;
		}
		string achievementCode = null;
		if (ID == "ach_smashed")
			achievementCode = "ACHIEVEMENT_ID_SMASHED";
		if (ID == "ach_rocket_shot")
			achievementCode = "ACHIEVEMENT_ID_ROCKET_SHOT";
		if (ID == "ach_boss_0_1")
			achievementCode = "ACHIEVEMENT_ID_BOSS_0_1";
		if (ID == "ach_boss_1_1")
			achievementCode = "ACHIEVEMENT_ID_BOSS_1_1";
		if (ID == "ach_boss_2_1")
			achievementCode = "ACHIEVEMENT_ID_BOSS_2_1";
		if (ID == "ach_boss_0_2")
			achievementCode = "ACHIEVEMENT_ID_BOSS_0_2";
		if (ID == "ach_boss_1_2")
			achievementCode = "ACHIEVEMENT_ID_BOSS_1_2";
		if (ID == "ach_boss_2_2")
			achievementCode = "ACHIEVEMENT_ID_BOSS_2_2";
		if (ID == "ach_boss_0_3")
			achievementCode = "ACHIEVEMENT_ID_BOSS_0_3";
		if (ID == "ach_boss_1_3")
			achievementCode = "ACHIEVEMENT_ID_BOSS_1_3";
		if (ID == "ach_boss_2_3")
			achievementCode = "ACHIEVEMENT_ID_BOSS_2_3";
		if (ID == "ach_death_from_fire")
			achievementCode = "ACHIEVEMENT_ID_DEATH_FROM_FIRE";
		if (ID == "ach_death_from_fireAndBullet")
			achievementCode = "ACHIEVEMENT_ID_DEATH_FROM_FIRE_AND_BULLET";
		if (ID == "ach_death_from_fireAndExplosion")
			achievementCode = "ACHIEVEMENT_ID_DEATH_FROM_FIRE_AND_EXPLOSION";
		if (ID == "ach_smashedAndFire")
			achievementCode = "ACHIEVEMENT_ID_SMASHED_AND_FIRE";
		if (ID == "ach_driver_good")
			achievementCode = "ACHIEVEMENT_ID_DRIVER_GOOD";
		if (ID == "ach_driver_great")
			achievementCode = "ACHIEVEMENT_ID_DRIVER_GREAT";
		if (ID == "ach_driver_master")
			achievementCode = "ACHIEVEMENT_ID_DRIVER_MASTER";
		if (ID == "ach_death_from_explosion")
			achievementCode = "ACHIEVEMENT_ID_DEATH_FROM_EXPLOSION";
		if (ID == "ach_killed_by_log")
			achievementCode = "ACHIEVEMENT_ID_KILLED_BY_LOG";
		
		
		if (achievementCode != null) {
			// A progress of 100.0 reports the achievement as fully complete.
			Social.ReportProgress(achievementCode, 100.0, (bool success) => {});
		}
		
	}
}
