/*
 * Wraps Unity's Social API for sign-in, leaderboards and achievements. It signs in at start on
 * Android and iOS. Each action checks loggedIn and, if false, authenticates and calls itself
 * again. Failed sign-ins or reports retry up to three more times through counters. postScoreRetry
 * is shared by score posts and achievement unlocks.
 */
using UnityEngine;

public class LDBandACHI : MonoBehaviour {
	/// <summary>
	/// Set only by a successful Authenticate callback and never cleared.
	/// </summary>
	private bool loggedIn;
	private int logInRetry = 0;
	private int postScoreRetry = 0;
	// Use this for initialization
	void Start () {
		if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) {
			signIN ();
		}
	}

	void signIN(){
		Social.localUser.Authenticate(delegate(bool success){
			if(success) {
				loggedIn = true;
				logInRetry = 0;
			} else {
			}});
	}

	public void postScoreToLeaderBoard(int theScoreToPost, string ldbID){
		if (loggedIn) {
			Social.ReportScore(theScoreToPost, ldbID, delegate(bool success){
				//If success, we are done. Else, we re-send our score again a few times.
				if(success) {
					postScoreRetry = 0;
				} else {
					postScoreRetry++;
					// Example: failures raise the counter to 1, 2 and 3, each followed by a retry.
					// The fourth failure makes it 4, resets it to 0 and stops.
					if(postScoreRetry <= 3){
						postScoreToLeaderBoard(theScoreToPost, ldbID);
					} else {
						postScoreRetry = 0;
					}
				}});
		} else {
			Social.localUser.Authenticate(delegate(bool lgs){
				if(lgs) {
					loggedIn = true;
					logInRetry = 0;
					postScoreToLeaderBoard(theScoreToPost, ldbID);
				} else {
					logInRetry++;
					// logInRetry is reset only by a successful sign-in. Once it passes 3, failed
					// sign-ins in any action stop retrying until a sign-in succeeds.
					if(logInRetry <= 3){
						postScoreToLeaderBoard(theScoreToPost, ldbID);
					} else {
					}
				}});
		}
	}

	public void showTheLeaderBoard(){
		if (loggedIn) {
			Social.ShowLeaderboardUI();
		} else {
			Social.localUser.Authenticate(delegate(bool lgs){
				if(lgs) {
					loggedIn = true;
					logInRetry = 0;
					showTheLeaderBoard();
				} else {
					logInRetry++;
					if(logInRetry <= 3){
						showTheLeaderBoard();
					} else {
					}
				}});
		}
	}

	public void showSpecificLeaderBoard(string idOfLDB){
		if (loggedIn) {
			// Goes through the Google Play Games instance directly rather than Social.
			GooglePlayGames.PlayGamesPlatform.Instance.ShowLeaderboardUI(idOfLDB);
		} else {
			Social.localUser.Authenticate(delegate(bool lgs){
				if(lgs) {
					loggedIn = true;
					logInRetry = 0;
					showSpecificLeaderBoard(idOfLDB);
				} else {
					logInRetry++;
					if(logInRetry <= 3){
						showSpecificLeaderBoard(idOfLDB);
					} else {
					}
				}});
		}
	}

	public void showAchievement(){
		// Unlike the other actions, this does not check loggedIn first.
		Social.ShowAchievementsUI ();
	}

	public void unlockAchievement(string achiCode){
		if (loggedIn) {
			// Progress 100 marks the achievement as fully unlocked.
			Social.ReportProgress(achiCode, 100.0, delegate(bool success){
				//If success, we are done. Else, we re-send the progress again a few times.
				if(success) {
					postScoreRetry = 0;
				} else {
					postScoreRetry++;
					if(postScoreRetry <= 3){
						unlockAchievement(achiCode);
					} else {
						postScoreRetry = 0;
					}
				}});
		} else {
			Social.localUser.Authenticate(delegate(bool lgs){
				if(lgs) {
					loggedIn = true;
					logInRetry = 0;
					unlockAchievement(achiCode);
				} else {
					logInRetry++;
					if(logInRetry <= 3){
						unlockAchievement(achiCode);
					} else {
					}
				}});
		}
	}
}
