/*
 * Queries and posts time-based leaderboard scores through the VoxelBusters game services. The
 * board is chosen from the level, the timing type, the hc flag and the four-alive flag. These
 * choices live in public fields, which the debug panel, a LeaderBoardGetParams snapshot or callers
 * set before StartGetLeaderBoard or PostScoreWithCurrVars reads them. A non-empty override field
 * replaces the derived board ID in both paths. A coroutine re-reads a board on a growing delay
 * until the player's own entry reflects a just-posted score, and static helpers convert seconds to
 * and from platform-scaled long score values and format them as text.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using TalvaTix;
using UnityEngine;
using UnityEngine.UI;
using VoxelBusters.NativePlugins;

public class MendelLeaderBoardHandler : MonoBehaviour {

	public int currLevel = 1;
	public bool hc = true;
	public MendelLevelTimeType timingType;
	public bool limitResultsToFVSfriends = false;
	public eLeaderboardTimeScope timeScope = eLeaderboardTimeScope.ALL_TIME;
	/// <summary>
	/// Page size applied to every board built in GetLeaderBoardWithCurrentVars.
	/// </summary>
	private int maxResultsPerPage = 25;
	public bool fourNPCSAlive = false;
	public GameObject debugHackPanel;
	public Slider scoreSlider;
	public Text scoreSliderText, scoreSliderText2 ;
	public long scoreLong;
	public Button postButton;
	public InputField overrideBoardIDField;
	/// <summary>
	/// When true, GetLeaderBoardWithCurrentVars discards the global-ID board, so fetches report an
	/// error unless the override field supplies an ID.
	/// </summary>
	public static bool debugCauseAllBoardGetsToFail = false;

	//debug hack
	public Slider levSlider ;
	public Toggle hcToggle;
	public Toggle fourNPCSAliveToggle;
	public Toggle friendsOnlyToggle;
	public Slider timeScopeSlider;
	public Slider timingTypeSlider;
	public Text levNameText, timeScopeText, timingTypeText, debugBoardNameText;
	/// <summary>
	/// Assigned in Awake. PostThenGetScoresDelayDebugger reaches the handler through it.
	/// </summary>
	public static  MendelLeaderBoardHandler instance = null;
	void Awake() {
		instance=this;
	}

	public void StartGetLeaderBoard(){
		StartGetLeaderBoard(null);
	}

	/// <summary>
	/// Results go first to OnLoadedScores for logging, then to the optional callback with the same
	/// three values. When no board is available, both are called synchronously with an error string
	/// and null scores, before this method returns.
	/// </summary>
	public void StartGetLeaderBoard(System.Action<Score[], Score, string> optionalOnGotScores){
		Debug.Log("MendelLeaderBoardHandler.StartGetLeaderBoard");
		Leaderboard lb = GetLeaderBoardWithCurrentVars();
		if(lb==null){
			string err = "Could not get leaderboard "+GetBoardIDWithCurrVars();
			OnLoadedScores(null,null, err);
			if(optionalOnGotScores != null){
				optionalOnGotScores(null,null, err);
			}
			return;
		}

		lb.LoadTopScores( (x, y, z) => {
			
			// A fetch with no error but a null array gets an empty array instead, so
			// OnLoadedScores and callers can iterate it.
			if(String.IsNullOrEmpty(z) && x == null){
				Debug.Log("MendelLeaderBoardHandler.OnLoadedScores: No error BUT scores arr is null! Making it an empty array (voxelbusters pls)");
				x = new Score[0];
			}
			
			OnLoadedScores(x, y, z);
			if(optionalOnGotScores != null){
				optionalOnGotScores(x,y,z);
			}
			
		} );
	}

	public void StartGetLeaderBoardAndRepeatTillConsistent(System.Action<Score[], Score, string> optionalOnGotScores, long justPostedScoreToWaitFor){
		StartCoroutine(GettingLeaderBoardAndRepeatingTillConsistent(optionalOnGotScores, justPostedScoreToWaitFor));
	}

	/// <summary>
	/// Each attempt first waits for the entry of PostThenGetScoresDelayDebugger.repeatDelaysPattern
	/// at the attempt number, clamped to the last index. Attempt 1 waits 0 s, attempt 2 waits 2 s,
	/// attempt 3 waits 5 s, and index 9 onward waits 120 s. The loop ends on a fetch error, on an
	/// own score equal to or better than justPostedScoreToWaitFor, or after the 10th attempt, and
	/// the callback receives the last fetch's values.
	/// </summary>
	private IEnumerator GettingLeaderBoardAndRepeatingTillConsistent(System.Action<Score[], Score, string> optionalOnFinallyGotScores, long justPostedScoreToWaitFor){
		// Board settings are captured once here and restored before every fetch, so changes to the
		// handler's fields during the waits do not switch boards between attempts.
		LeaderBoardGetParams parms = GetLBParamsToSet();
		string id = GetBoardIDWithCurrVars();
		Debug.Log("[GettingLeaderBoardAndRepeatingTillConsistent] " +id + "START, justPostedScoreToWaitFor "+justPostedScoreToWaitFor);

		int repeat = 1;
		bool responseGotten = false;
		Score[] gottenScores = null;
		Score gottenLocalScore = null;
		string gottenError = "NOTSET";
		while(true){
			bool isSingl = parms.timingType == MendelLevelTimeType.SingleLevel;
			// The name ends in True or False from the bool-to-string conversion, giving one debug
			// label per timing type.
			GameObject scorepostDebug = GameObject.Find("scoreRepeatDebugText_singl"+isSingl);
			if(scorepostDebug != null){
				int howManyMouseOrTouchButtonsClicked = Input.touchCount;
				if(Input.GetMouseButton(0)){
					howManyMouseOrTouchButtonsClicked = 2;
				}
				// With disableAllDebugs set, more than four touches are required. Otherwise two
				// touches, or a held left mouse button (counted as 2), show the attempt number. In
				// every other case the label is blanked.
				bool shouldShowEditorPredictionsDebug = (  GlobalGameSettings.Resource.disableAllDebugs && howManyMouseOrTouchButtonsClicked > 4 ) || (  !GlobalGameSettings.Resource.disableAllDebugs && howManyMouseOrTouchButtonsClicked > 1 );
				scorepostDebug.GetComponent<Text>().text = repeat+string.Empty;
				if(!shouldShowEditorPredictionsDebug){
					scorepostDebug.GetComponent<Text>().text = string.Empty;
				}
			}
			int repeatIndexClamped = Mathf.Clamp(repeat,0,PostThenGetScoresDelayDebugger.repeatDelaysPattern.Length - 1);
			float relevantWait = PostThenGetScoresDelayDebugger.repeatDelaysPattern[repeatIndexClamped];
			if(relevantWait > 0){
				Debug.Log("[GettingLeaderBoardAndRepeatingTillConsistent] " +id + "Wait "+relevantWait+"s before attempt "+repeat);
			}
			// WaitForSecondsRealtime uses unscaled time, so these delays still elapse when
			// Time.timeScale is 0.
			yield return new WaitForSecondsRealtime(relevantWait);


			SetLBParamsFromSet(parms);
			responseGotten = false;
			Debug.Log("[GettingLeaderBoardAndRepeatingTillConsistent]  Calling StartGetLeaderBoard.");
			StartGetLeaderBoard(
				(inScores,inLocalScore, inError) => {
					responseGotten = true;
					gottenScores = inScores;
					gottenLocalScore = inLocalScore;
					gottenError = inError;
				}
			);
			// Polls once per frame. If StartGetLeaderBoard called back synchronously, the flag is
			// already true and no frame passes.
			while(responseGotten == false){
				yield return null;
			}

			bool shouldCallEndCallBack = false;

			if(string.IsNullOrEmpty(gottenError) == false){
				Debug.Log("[GettingLeaderBoardAndRepeatingTillConsistent] HIT ERROR:"+gottenError+", Ending with error");
				shouldCallEndCallBack = true;
			}else{
				// Rank 0 is treated the same as a missing own entry, so the fetch is repeated.
				if(gottenLocalScore == null || gottenLocalScore.Rank == 0){
					Debug.Log("[GettingLeaderBoardAndRepeatingTillConsistent] Got no player score. Going to repeat");
					shouldCallEndCallBack = false;
				}else{
					//player score exists:
					if(gottenLocalScore.Value == justPostedScoreToWaitFor ){
						Debug.Log("[GettingLeaderBoardAndRepeatingTillConsistent] Got player score and it's the one that was posted, success! Ending");
						shouldCallEndCallBack = true;
					}else{
						//could be:
						//- worse => not consistent
						//- better => consistent
						if(PostThenGetScoresDelayDebugger.ReceivedScoreIsWorseThan(gottenLocalScore, justPostedScoreToWaitFor)){
							Debug.Log("[GettingLeaderBoardAndRepeatingTillConsistent] Got player score but it's worse than the one just posted, so db not consistent yet. Going to repeat");
							shouldCallEndCallBack = false;
						}else{
							// The fallback branch below ends the loop and puts a synthetic error
							// string in gottenError.
							if(!PostThenGetScoresDelayDebugger.ReceivedScoreIsWorseThan(gottenLocalScore, justPostedScoreToWaitFor)){
								Debug.Log("[GettingLeaderBoardAndRepeatingTillConsistent] Got player score and it's better than the one posted. Ending");
								shouldCallEndCallBack = true;
							}else{
								Debug.Log("[GettingLeaderBoardAndRepeatingTillConsistent] Implementation failure!");
								Debug.LogError("SHOULD NOT HIT THIS - PLEASE REPORT ERROR WITH LOG");
								DrarenixImportantLog.Log("SHOULD NOT HIT THIS - PLEASE REPORT ERROR WITH LOG");
								shouldCallEndCallBack = true;
								gottenError = "FAKE_ERROR_SYSTEM_IMPLEMENTATION_BUG";
							}
						}
					}
				}
			}

			// The limit applies only when no end condition was met, so a conclusive 10th attempt
			// still ends normally.
			if(shouldCallEndCallBack == false && repeat == 10){
				Debug.Log("[GettingLeaderBoardAndRepeatingTillConsistent] Hit repeat count limit of "+10+" - ABORT!");
				gottenError = "FAKE_ERROR_repeatCountLimitHit";
				shouldCallEndCallBack = true;
			}

			if(shouldCallEndCallBack){
				if(optionalOnFinallyGotScores != null){
					// A throwing callback is logged and the loop still breaks, so nothing is
					// retried after a result has been handed over.
					try{
						optionalOnFinallyGotScores(gottenScores, gottenLocalScore, gottenError);
					}catch(Exception e){
						Debug.LogError("GettingLeaderBoardAndRepeatingTillConsistent calling optionalOnFinallyGotScores crash. Might happen if context has changed.\n"+e);
					}

				}
				break;
			}else{
				repeat++;
				yield return null;
			}
		}
	}
	
	void OnLoadedScores(Score[] _scores, Score _localUserScore, string _error){
		Debug.Log("MendelLeaderBoardHandler.OnLoadedScores, possible err:"+_error);
		// Missing values only produce warnings. An error string returns before the dump below,
		// which iterates _scores.
		if(_scores == null){
			Debug.LogWarning("_scores is null!");
		}
		if(_localUserScore == null){
			Debug.LogWarning("_localUserScore is null!");

		}
		
		if(String.IsNullOrEmpty(_error) == false){
			return;
		}
		System.Text.StringBuilder sb = new System.Text.StringBuilder("MendelLeaderBoardHandler dumping scores:\n");

		sb.AppendLine("OWN SCORE:\n" + ScoreToString(_localUserScore) );
		sb.AppendLine();
		sb.AppendLine("OTHER SCORES:");
		foreach(Score newscore in _scores){
			sb.AppendLine(ScoreToString(newscore));

		}
		Debug.Log(sb.ToString());
	}

	/// <summary>
	/// Score units per second: 1000 by default and on Android, 100 on iPhone. So 12.34 s becomes
	/// 12340 on Android and 1234 on iPhone.
	/// </summary>
	public static int GetPlatSpecLongToSecsMultiplier(){
		int newMul = 1000;
		if(Application.platform == RuntimePlatform.Android){
			newMul = 1000;
		}
		if(Application.platform == RuntimePlatform.IPhonePlayer){
			newMul = 100;
		}
		return newMul;
	}
	public static long GetSecondsAsLongScore(float inSecs){
		
		int newMul = GetPlatSpecLongToSecsMultiplier();
		// Rounds to the nearest whole unit, so finer fractions are lost. Converting back with
		// GetSecondsAsNormalFloatFromPlatSpecLong returns the rounded seconds.
		long scoreLongToTryPost = Mathf.RoundToInt(inSecs * newMul);
		return scoreLongToTryPost;
	}
	public static float GetSecondsAsNormalFloatFromPlatSpecLong(long inLong){
		int millistepToUse = GetPlatSpecLongToSecsMultiplier();
		float floatSecs = ((float)inLong) / millistepToUse;
		return floatSecs;
	}
	
	public static string GetNicelyFormattedSecsFromPlatSpecLong(long platSpecLong){ 
		float fsecs = GetSecondsAsNormalFloatFromPlatSpecLong(platSpecLong);
		return GetNicelyFormattedSecs(fsecs);
	}
	
	/// <summary>
	/// Shows minutes, seconds and hundredths (milliseconds divided by 10, truncated), and prefixes
	/// hours only when they are nonzero. For example, 3725.678 s gives 01:02:05.67 and 65.5 s gives
	/// 01:05.50.
	/// </summary>
	public static string GetNicelyFormattedSecs(float scoreSeconds){
		TimeSpan scoreTimeSpan = TimeSpan.FromSeconds(scoreSeconds);
		string timecaption = scoreTimeSpan.Minutes.ToString("00") + ":" + scoreTimeSpan.Seconds.ToString("00") + "." + (scoreTimeSpan.Milliseconds/10).ToString("00");
		if(scoreTimeSpan.Hours >0){
			timecaption = scoreTimeSpan.Hours.ToString("00:") + timecaption;
		}
		return timecaption;
	}
	

	public void SetScoreSeconds(float v){
		scoreLong = GetSecondsAsLongScore(v);
	}
	
	/// <summary>
	/// Builds a single-line dump for logging, with a fixed marker for a null score.
	/// </summary>
	string ScoreToString(Score inScore){
		if(inScore==null){
			return "NULL Score";
		}
		return "Date:" + inScore.Date + 
			" FormattedValue:" + inScore.FormattedValue +
			" LeaderboardGlobalID" + inScore.LeaderboardGlobalID +
			" LeaderboardID:" + inScore.LeaderboardID +
			" Rank:" + inScore.Rank + 
			" User.Alias:" + inScore.User.Alias +
			" User.Name"+ inScore.User.Name +
			" User.Identifier:" + inScore.User.Identifier +
			" Value:" + inScore.Value;
	}
	
	void Start () {
	}
	
	/// <summary>
	/// Shows the panel, then refreshes both label texts and all fields from the current widget
	/// values.
	/// </summary>
	public void ToggleOnDebugHackPanel(){
		debugHackPanel.gameObject.SetActive(true);
		ChangedTimeScope( (int) timeScope );
		ChangedTimingType( (int)timingType );
		UpdateVarsFromDebugHackPanel();
	}
	public void ChangedScoreSlider(float inval){
		SetScoreSeconds(scoreSlider.value);
		scoreSliderText.text = "Level complete in "+ scoreSlider.value.ToString("0.00")+ " s";
		scoreSliderText2.text = "" + scoreLong;
	}
	public void PressedOpenLeaderBoardButton(){
		// A non-empty override field is treated as a platform board ID. Otherwise the derived name
		// is opened as a global ID.
		if(overrideBoardIDField.text != string.Empty){
			Debug.Log("MendelLeaderBoardHandler.ShowLeaderboardUIWithID("+overrideBoardIDField.text+","+timeScope+")");
			NPBinding.GameServices.ShowLeaderboardUIWithID(overrideBoardIDField.text, timeScope, OnClosedLeaderBoardUI);
		}else{
			string boardID = GetBoardIDWithCurrVars();
			Debug.Log("MendelLeaderBoardHandler.ShowLeaderboardUIWithGlobalID("+boardID+","+timeScope+")");
			NPBinding.GameServices.ShowLeaderboardUIWithGlobalID(boardID, timeScope, OnClosedLeaderBoardUI);
		}
	}
	void OnClosedLeaderBoardUI(string _error) {
		Debug.Log("MendelLeaderBoardHandler.OnClosedLeaderBoardUI");
		
		if(String.IsNullOrEmpty(_error) == false){
			DrarenixImportantLog.Log("MendelLeaderBoardHandler.OnClosedLeaderBoardUI ERROR:"+_error);
			return;
		}
	}
	
	
	public void PostScoreWithCurrVars(){
		PostScoreWithCurrVars(null);
	}
	
	public void PostScoreWithCurrVars(System.Action<bool, string> onPostedExtra = null){
		// The button stays disabled until OnScorePosted runs inside onComp, which also forwards
		// the result to the optional callback.
		postButton.interactable = false;
		Score.ReportScoreCompletion onComp = (x,y )=>{
			OnScorePosted(x,y);
			if(onPostedExtra != null){
				onPostedExtra(x,y);
			}
		};
				// Uses the same override rule as PressedOpenLeaderBoardButton. scoreLong must
				// already be in platform units, as SetScoreSeconds or callers produce.
				if(overrideBoardIDField.text != string.Empty){
					Debug.Log("MendelLeaderBoardHandler.ReportScoreWithID(" + overrideBoardIDField.text +","+scoreLong+")");
					NPBinding.GameServices.ReportScoreWithID(overrideBoardIDField.text,scoreLong,  onComp);
				}else{
					string boardID = GetBoardIDWithCurrVars();
					Debug.Log("MendelLeaderBoardHandler.ReportScoreWithGlobalID(" + boardID+","+scoreLong+")");
					NPBinding.GameServices.ReportScoreWithGlobalID(boardID,scoreLong,onComp);
				}
	}
	
	
	void OnScorePosted(bool _success, string _error) {
		postButton.interactable = true;

		Debug.Log("MendelLeaderBoardHandler.OnScorePosted success:"+_success);
		
		if(String.IsNullOrEmpty(_error) == false){
			
			DrarenixImportantLog.Log("MendelLeaderBoardHandler.OnScorePosted ERROR:"+_error);
			return;
		}
	}
	

	
	
	/// <summary>
	/// Example: level 3, SingleLevel, hc true and fourNPCSAlive true give
	/// level3CompletionTimesHC_4npcsalive. Any other timing type uses IntervalTimes, and hc false
	/// gives NONHC.
	/// </summary>
	public string GetBoardIDWithCurrVars(){
		string ctimingType = (timingType == MendelLevelTimeType.SingleLevel ? "CompletionTimes" : "IntervalTimes");
		string boardid = "level" + currLevel + ctimingType + (hc? "HC" : "NONHC");
		
		if( fourNPCSAlive ){
			boardid = boardid + "_4npcsalive";
		}
		return boardid;
	}
	
	
	
	public Leaderboard GetLeaderBoardWithCurrentVars(){
		string boardID = GetBoardIDWithCurrVars();
		Leaderboard lb = NPBinding.GameServices.CreateLeaderboardWithGlobalID(boardID);
		
		
		// This check runs before the override below, so a non-empty override field still yields a
		// board while the failure flag is on.
		if(debugCauseAllBoardGetsToFail){
			lb = null;
		}
		
		
		if(overrideBoardIDField.text != string.Empty){
			lb = NPBinding.GameServices.CreateLeaderboardWithID(overrideBoardIDField.text);
		}
		
		
		if(lb==null){
			DrarenixImportantLog.Log("MendelLeaderBoardHandler tried to get board with id:"+ boardID + " BUT BOARD IS NULL!", 15f);
		}else{
			// Paging, user scope and time scope are applied only to a non-null board. The
			// friends-only scope follows limitResultsToFVSfriends.
			lb.MaxResults = maxResultsPerPage;
			lb.UserScope = (limitResultsToFVSfriends? eLeaderboardUserScope.FRIENDS_ONLY : eLeaderboardUserScope.GLOBAL);
			lb.TimeScope = timeScope;
		}
		return lb;
	}
	
	/// <summary>
	/// Reads every widget into the fields, casting slider values to int and then to the enum types,
	/// and displays the resulting board ID.
	/// </summary>
	void UpdateVarsFromDebugHackPanel(){
		ChangedScoreSlider(scoreSlider.value);
		currLevel = (int) levSlider.value;
		hc = hcToggle.isOn;
		limitResultsToFVSfriends = friendsOnlyToggle.isOn;
		timeScope = (eLeaderboardTimeScope)(int)timeScopeSlider.value;
		timingType = (MendelLevelTimeType)(int)timingTypeSlider.value;
		fourNPCSAlive = fourNPCSAliveToggle.isOn;
		debugBoardNameText.text = GetBoardIDWithCurrVars();
	}
	public void ChangedLevel( float levlf){
		UpdateVarsFromDebugHackPanel();
		LevelFlowData data  = Resources.Load<LevelFlowData>("DefaultLevelFlow");
		// Slider value 1 maps to campaign index 0. The slider range must stay within the campaign
		// list or the indexer throws.
		LevelInfo li = data.MainCampaign[ currLevel-1];
		levNameText.text = li.name;
	}
	
	public void ChangedHC( bool inhc){
		UpdateVarsFromDebugHackPanel();
	}	
	public void ChangedFriendsOnly( bool inhc){
		UpdateVarsFromDebugHackPanel();
	}
	
	public void ChangedTimeScope( float sgobbf){
		UpdateVarsFromDebugHackPanel();
		
		// Placeholder label that stays when timeScope matches none of the three values checked
		// below.
		string tstext = "j03iwrjsedo";
		if( timeScope == eLeaderboardTimeScope.ALL_TIME){
			tstext = "All time";
		}
		if( timeScope == eLeaderboardTimeScope.WEEK){
			tstext = "Week";
		}
		if( timeScope == eLeaderboardTimeScope.TODAY){
			tstext = "Day";
		}
		timeScopeText.text = tstext;
	}

	
	public void ChangedTimingType( float sgobbf){
		
		UpdateVarsFromDebugHackPanel();
		
		string tstext = "j03iwrffssedo";
		if( timingType == MendelLevelTimeType.SingleLevel){
			tstext = "Level";
		}
		if( timingType == MendelLevelTimeType.CumulativeTillLevel){
			tstext = "Total";
		}
		
		timingTypeText.text = tstext;
	}
	
	public void ChangedFourNPCSAlive( bool inbool){
		UpdateVarsFromDebugHackPanel();
	}
	/// <summary>
	/// Copies the six board-selection fields into the handler. GetLBParamsToSet is its inverse, and
	/// together they let the retry coroutine pin one board across attempts.
	/// </summary>
	public void SetLBParamsFromSet(LeaderBoardGetParams inParams){
		currLevel = inParams.currLevel;
		timingType = inParams.timingType;
		hc = inParams.hc;
		limitResultsToFVSfriends = inParams.limitResultsToFVSfriends;
		timeScope = inParams.timeScope;
		fourNPCSAlive = inParams.fourNPCSAlive;
	}
	public LeaderBoardGetParams GetLBParamsToSet(){
		LeaderBoardGetParams lbp = new LeaderBoardGetParams();

		lbp.currLevel=currLevel;
		lbp.timingType=timingType;
		lbp.hc=hc;
		lbp.limitResultsToFVSfriends=limitResultsToFVSfriends;
		lbp.timeScope=timeScope;
		lbp.fourNPCSAlive=fourNPCSAlive;
		return lbp;
	}
	
}


/// <summary>
/// Plain snapshot of the handler's board-selection fields, with the same defaults as the handler.
/// </summary>
public class LeaderBoardGetParams {
	public int currLevel = 1;
	public bool hc = true;
	public MendelLevelTimeType timingType;
	public bool limitResultsToFVSfriends = false;
	public eLeaderboardTimeScope timeScope = eLeaderboardTimeScope.ALL_TIME;
	public bool fourNPCSAlive = false;
}
