/*
 * Drives the level-complete debrief: posts this run's level time and cumulative time through the
 * shared leaderboard handler, waits for the ranks, then shows times, ranks and a gated Continue or
 * Next button. Show resets state and calls StartPostScores; the post callbacks request
 * leaderboards, and the leaderboard callbacks store rank and score and call UpdateVisual. The
 * three waiting flags, read every frame by Update, drive the spinning rollers and whether the
 * button is interactable. The continue handlers only set continueWhenHidden and hide the view;
 * BecameHidden then opens the high-scores panel or moves on to the credits or the next level.
 */
using System;
using UnityEngine;
using VoxelBusters.NativePlugins;


using LannovanRandomUtils;

using static MendelTools;
using UnityEngine.UI;

public class LevelCompleteScoreView : TalvaTix.UI.AnimatedMenuView {
	
	/// <summary>
	/// When true, every level takes the Next route through the high-scores panel, not only level
	/// number 7.
	/// </summary>
	static public bool alwaysGoToHighScoresAfterDebrief = false;
	

	public UnityEngine.UI.Text levelResultsHeaderText;
	
	public UnityEngine.UI.Text levelRankText;
	public UnityEngine.UI.Text levelTimeText;

	public UnityEngine.UI.Text totalRankText;
	public UnityEngine.UI.Text totalTimeText;
	
	public UnityEngine.UI.Button levelTimeBoardOpenButton;
	public UnityEngine.UI.Button totalTImeBoardOpenButton;
	
	public UnityEngine.UI.Button continueButton;
	public UnityEngine.UI.Text continueOrNextButtonText;
	
	/// <summary>
	/// Set by Show; it decides both the button gating in Update and the route taken in
	/// BecameHidden.
	/// </summary>
	public bool goToHighScoresScreenWhenPressedNext = false;

	/// <summary>
	/// Each flag is true from its post until the leaderboard result or a failure arrives.
	/// </summary>
	private bool waitingForSingleLevelResult = false;
	private bool waitingForCumulativeResult = false;
	private bool waitingForCumulative4npcResult = false;
	
	public Transform singleLevelRankRoller;
	public Transform cumulativeRoller;
	public GameObject fourNpcMarker;

	float beenOnFor = 0f;
	
	/// <summary>
	/// Scores from GetSecondsAsLongScore, -1 until posted; each is passed to the leaderboard fetch
	/// for its board.
	/// </summary>
	private long postedCumulativeScore = -1;
	private long postedSingleLevelScore = -1;
	
	/// <summary>
	/// The player's own entries from the fetched boards; UpdateVisual reads their Value only when
	/// the matching rank is positive.
	/// </summary>
	Score receivedOwnBestLevelScore = null;
	Score receivedOwnBestTotalScore = null;
	

	/// <summary>
	/// -1 means no rank is known; both ranks are reset in BecameHidden and set from a received
	/// score's Rank.
	/// </summary>
	int levelRank = -1;
	int totalRank = -1;

	public GameObject debriefPanel;
	public GameObject highScoresPanel;

	public GameObject totalTimeParent;


	public override void Show()
	{
		base.Show();
		
		beenOnFor = 0f;
		
		int currentLevelHN = MendelPlayThroughTracker.GetCurrentLevelHumanNumber();

		// Level number 7 or the static flag switches the button to Next and routes continuing
		// through the high-scores panel.
		if (currentLevelHN == 7 || alwaysGoToHighScoresAfterDebrief ) {
			continueOrNextButtonText.text = Localize.FromID("MenuLabel.Next");
			goToHighScoresScreenWhenPressedNext = true;
		} else {
			continueOrNextButtonText.text = Localize.FromID("MenuLabel.Continue");
			goToHighScoresScreenWhenPressedNext = false;
		}
		string rawLviText = Localize.FromID("LevelCompleteScoreView.LevelResultsHeader");		
		levelResultsHeaderText.text = rawLviText.Replace("{0}", currentLevelHN.ToString() );

		waitingForSingleLevelResult = false;		
		waitingForCumulativeResult = false;
		waitingForCumulative4npcResult = false;
		
		receivedOwnBestLevelScore = null;
		receivedOwnBestTotalScore = null;
		
		StartPostScores();
		
		UpdateVisual();
	}


	/// <summary>
	/// Every post goes through the one shared handler: its fields are set and then
	/// PostScoreWithCurrVars is called, so each post overwrites the settings used by the one
	/// before. The single-level score is posted here on every call, a four-NPC cumulative score
	/// only while the whole party is alive, and a plain cumulative score on every level but the
	/// first. For example, level 1 with the party alive posts the single-level and four-NPC scores,
	/// and level 3 with the party lost posts the single-level and plain cumulative ones.
	/// </summary>
	private void StartPostScores() 
	{
		
		MendelLeaderBoardHandler board = MendelLeaderBoardHandler.instance;
		
		board.currLevel = MendelPlayThroughTracker.GetCurrentLevelHumanNumber();
		board.hc = PlaySession.HardcoreMode;
		board.timeScope = eLeaderboardTimeScope.ALL_TIME;
		board.limitResultsToFVSfriends = false;
		board.fourNPCSAlive = false;
		
		postedSingleLevelScore = MendelLeaderBoardHandler.GetSecondsAsLongScore(MendelPlayThroughTracker.instance.GetLastLevelCompletionTime());
		board.scoreLong = postedSingleLevelScore;
		board.timingType = MendelLevelTimeType.SingleLevel;
		
		waitingForSingleLevelResult = true;		
		board.PostScoreWithCurrVars(OnPostedSingleLevelScore);
		

		// When true, the cumulative rank, the roller and the total-board button all follow the
		// four-NPC board.
		waitForFourNPCResultInstead = false;

		if (MendelPlayThroughTracker.instance.GetHaveEntirePartyStill()) {
	
			postedCumulativeScore = MendelLeaderBoardHandler.GetSecondsAsLongScore(MendelPlayThroughTracker.instance.GetEntirePlaythroughCompletionTime());
			board.scoreLong = postedCumulativeScore;
			board.timingType = MendelLevelTimeType.CumulativeTillLevel;
			board.fourNPCSAlive = true;
			
			waitingForCumulative4npcResult = true;		
			board.PostScoreWithCurrVars((x,y) => OnPostedCumulativeScore(x,y, true));
			
			waitForFourNPCResultInstead = true;


		}

		if (board.currLevel != 1) {
			postedCumulativeScore = MendelLeaderBoardHandler.GetSecondsAsLongScore(MendelPlayThroughTracker.instance.GetEntirePlaythroughCompletionTime());
			

			board.scoreLong = postedCumulativeScore;			
			board.timingType = MendelLevelTimeType.CumulativeTillLevel;
			board.fourNPCSAlive = false;
	
			// With a four-NPC post pending, this post leaves its own waiting flag false, so only
			// the four-NPC result gates the button and the roller.
			if (waitingForCumulative4npcResult == false) {
				waitingForCumulativeResult = true;						
			}
			board.PostScoreWithCurrVars( (x,y) => OnPostedCumulativeScore(x,y, false) );
		} 
		

		
	}


	/// <summary>
	/// On failure only the matching waiting flag is cleared. On success the handler's board fields
	/// are set again, since later posts in StartPostScores may have changed them, and the board is
	/// fetched with the posted score, with isFourNPC carried through to the result handler.
	/// </summary>
	private void OnPostedCumulativeScore(bool success, string errStr, bool isFourNPC)
	{	
		if (success == false ) {
			if (isFourNPC) {
				waitingForCumulative4npcResult = false;			
			} else {
				waitingForCumulativeResult = false;			
			}
			return;
		}
		
		MendelLeaderBoardHandler.instance.fourNPCSAlive = isFourNPC;
		MendelLeaderBoardHandler.instance.timingType = MendelLevelTimeType.CumulativeTillLevel;
		MendelLeaderBoardHandler.instance.StartGetLeaderBoardAndRepeatTillConsistent(
			(x,y,z)=>OnGotCumulativeScores(x,y,z,isFourNPC), postedCumulativeScore);		
			
	}

	/// <summary>
	/// Same pattern for the single-level board, which never uses the four-NPC variant.
	/// </summary>
	private void OnPostedSingleLevelScore(bool success, string errStr)
	{	
		if (success == false ) {
			waitingForSingleLevelResult = false;
			return;
		}
		
		
		MendelLeaderBoardHandler.instance.fourNPCSAlive = false;
		MendelLeaderBoardHandler.instance.timingType = MendelLevelTimeType.SingleLevel;
		MendelLeaderBoardHandler.instance.StartGetLeaderBoardAndRepeatTillConsistent(OnGotSingleLevelScores, postedSingleLevelScore);		
			
	}
	
	
	
	/// <summary>
	/// The waiting flag is cleared first so that an error still releases the button; an error
	/// leaves rank and stored score unchanged and skips UpdateVisual.
	/// </summary>
	void OnGotSingleLevelScores(Score[] arg1, Score localScore, string err) 
	{
		waitingForSingleLevelResult = false;
		
		if (string.IsNullOrEmpty(err) == false ) {

			return;
		}

		// A missing own entry gives rank -1, which hides the rank text and the board button in
		// UpdateVisual.
		if (localScore == null ) {
			DrarenixImportantLog.Log("DIDN'T GET PLAYER'S OWN SCORE!", 20f);

			levelRank = -1;
		} else {
			levelRank = localScore.Rank;			
		}
		
		receivedOwnBestLevelScore = localScore;
		
		
		UpdateVisual();
	}



	void OnGotCumulativeScores(Score[] arg1, Score localScore, string err, bool isFourNPC) 
	{
		// The flag matching this board is cleared before any early return.
		if (isFourNPC) {

			waitingForCumulative4npcResult = false;
		} else {
				
			waitingForCumulativeResult = false;			
		}
		if (string.IsNullOrEmpty(err) == false ) {			

			return;
		}
		
		// When a four-NPC board was posted, the plain cumulative result is ignored so that the
		// displayed total rank comes from the four-NPC board.
		if (waitForFourNPCResultInstead == true && isFourNPC == false) {
			
			Debug.Log("Don't set rank from this - set from fournpc list instead!");
			
			return;
		}		
		// Here the stored score is left unchanged and UpdateVisual is not called.
		if (localScore == null) {
			
			DrarenixImportantLog.Log("DIDN'T GET PLAYER'S OWN SCORE!", 20f);

			totalRank = -1;

			return;
		}
		
		totalRank = localScore.Rank;	   
		
		receivedOwnBestTotalScore = localScore;
		
		UpdateVisual();
	}
	
	void Update() 
	{
		
		singleLevelRankRoller.gameObject.SetActive(waitingForSingleLevelResult);
		
		
		// The roller follows whichever cumulative board supplies the displayed rank.
		bool waitingCumulativeNow;
		if (waitForFourNPCResultInstead) {
			waitingCumulativeNow = waitingForCumulative4npcResult;
		} else {
			waitingCumulativeNow = waitingForCumulativeResult;
		}

		cumulativeRoller.gameObject.SetActive(waitingCumulativeNow);
		
		if (waitingForSingleLevelResult) {
			// While waiting, each roller makes one full clockwise turn per second.
			singleLevelRankRoller.transform.Rotate(new Vector3(0,0,-Time.deltaTime*360f));
		}
		if (waitingCumulativeNow) {
			cumulativeRoller.transform.Rotate (new Vector3 (0, 0, -Time.deltaTime*360f));
		}

		beenOnFor += Time.unscaledDeltaTime;
		// Next is allowed only when no post is still waiting for its result.
		bool canPressNext = (waitingForCumulative4npcResult==false &&
							waitingForCumulativeResult==false &&
							waitingForSingleLevelResult==false);

		// The plain Continue route never waits for scores.
		if (goToHighScoresScreenWhenPressedNext == false) {
			canPressNext = true;
		}
		// Ten seconds of unscaled time after Show, the button is released even if results are
		// still pending; the log is skipped once the high-scores panel is open.
		if (canPressNext == false && beenOnFor > 10f) {
			
			if (highScoresPanel.activeSelf == false ) {
				DrarenixImportantLog.Log("SAFETY VALVE ACTIVATED - took over 10 secs to post + receive scores, allowing next button press (might not see own score in leaderboard)", 0.1f);
			}
			
			canPressNext = true;
		}
		
		
		continueButton.interactable = canPressNext;
	}



	/// <summary>
	/// Navigation happens here, after the view has hidden, and only when a continue handler set
	/// continueWhenHidden; the flag is cleared first so that a later hide does nothing. On the Next
	/// route, the first hide opens the high-scores panel and the next one proceeds. Otherwise a
	/// results scene leads to the credits and any other level to the next level.
	/// </summary>
	public override void BecameHidden()
	{
		base.BecameHidden();
		levelRank = -1; 
		totalRank = -1;
		
		if (continueWhenHidden) {
			continueWhenHidden = false;
	
			if (goToHighScoresScreenWhenPressedNext ) {

				if (highScoresPanel.activeSelf) {
					ProceedOnwardsFromHighScoresScreen();
				} else {
					GoToHighScoresScreen();
				}

			} else {
				
				
				if (TalvaTix.GameInstance.Current.CurrentLevel.GetIsResultsScene()) {
					SceneLoader.LoadLevel(GlobalGameSettings.Resource.LevelFlow.creditsScene);
				} else {
					PlaySession.ProgressToNextLevel();
				}
				
				
				
			}

		}
	}


	void ProceedOnwardsFromHighScoresScreen() 
	{

		highScoresPanel.gameObject.SetActive(false);
		debriefPanel.gameObject.SetActive(true);

		if (TalvaTix.GameInstance.Current.CurrentLevel.GetIsResultsScene()) {
			SceneLoader.LoadLevel(GlobalGameSettings.Resource.LevelFlow.creditsScene);
		} else {
			PlaySession.ProgressToNextLevel();
		}		
		
	}
	
	void GoToHighScoresScreen() 
	{
		debriefPanel.SetActive(false);
		highScoresPanel.SetActive(true);
		CanvasGroup highScoresFader = highScoresPanel.GetComponent<CanvasGroup>();
		
		// Uses the base Show, so the view reappears for the high-scores panel without reposting
		// scores or resetting state as this class's Show would.
		base.Show();
		
		// Fades the panel's CanvasGroup alpha from 0 to 1.
		DrarenixMendelUtils.TweenValueAndIterate(0f, 1f, 1f, 
			(x) => {highScoresFader.alpha = x;}, null, true);			
			
		// The high-scores board shows the four-NPC variant while the whole party is still alive.
		if (MendelPlayThroughTracker.instance.GetHaveEntirePartyStill()) {
			highScoresPanel.GetComponent<GameCompleteHighScoresBoard> ().ChangeFourNPCSAlive (true);
		} else {
			highScoresPanel.GetComponent<GameCompleteHighScoresBoard> ().ChangeFourNPCSAlive (false);
		}
	}


	/// <summary>
	/// Safe to call before any result arrives, because a rank that is not above zero blocks reading
	/// the stored scores. A rank is printed only when this run's score is not greater than the
	/// player's best on the board. For example, with a returned best of 3000 and this run scoring
	/// 3200, the times show but the rank stays blank.
	/// </summary>
	[InspectorButton]
	public void UpdateVisual() 
	{

		fourNpcMarker.SetActive(MendelPlayThroughTracker.instance.GetHaveEntirePartyStill());
		
		bool levelTimeIsRank = false;

		if (levelRank > 0) {
					
			float time1 = MendelPlayThroughTracker.instance.GetLastLevelCompletionTime();
			long score1 = MendelLeaderBoardHandler.GetSecondsAsLongScore(time1);

			if (score1 <= receivedOwnBestLevelScore.Value) {
				levelTimeIsRank = true;				
			}
		} 
		
		
		

		bool totalTimeIsRank = false;

		if (totalRank > 0) {
					

			float time2 = MendelPlayThroughTracker.instance.GetEntirePlaythroughCompletionTime();
			long score2 = MendelLeaderBoardHandler.GetSecondsAsLongScore(time2);

			if (score2 <= receivedOwnBestTotalScore.Value) {
				totalTimeIsRank = true;
			}
	

		}

		
		

		levelTimeText.text = MendelLeaderBoardHandler.GetNicelyFormattedSecs(MendelPlayThroughTracker.instance.GetLastLevelCompletionTime());
		if (levelTimeIsRank) {
			levelRankText.text = GetRankStr(levelRank);
		} else {
			levelRankText.text = string.Empty;
		}
		
		totalTimeText.text = MendelLeaderBoardHandler.GetNicelyFormattedSecs(MendelPlayThroughTracker.instance.GetEntirePlaythroughCompletionTime());	
		if (totalTimeIsRank) {
			totalRankText.text = GetRankStr(totalRank);
		} else {
			totalRankText.text = string.Empty;			
		}
			
		levelTimeBoardOpenButton.gameObject.SetActive(levelRank > 0);
		totalTImeBoardOpenButton.gameObject.SetActive(totalRank > 0);
		
		// The total box appears from the second recorded level time onward, or on any level while
		// the party is intact.
		bool doShowTotalBox = (MendelPlayThroughTracker.instance.currentLevelCompletionTimes.Count > 1) || (MendelPlayThroughTracker.instance.GetHaveEntirePartyStill());
		totalTimeParent.gameObject.SetActive(doShowTotalBox);
	}
	
	
	public void PressedShowLevelBoardButton()
	{
		MendelLeaderBoardHandler.instance.timingType = MendelLevelTimeType.SingleLevel;
		MendelLeaderBoardHandler.instance.fourNPCSAlive = false;
		MendelLeaderBoardHandler.instance.PressedOpenLeaderBoardButton();
	}
	public void PressedShowTotalBoardButton()
	{
		MendelLeaderBoardHandler.instance.timingType = MendelLevelTimeType.CumulativeTillLevel;
		// Opens the same cumulative board that the displayed total rank came from.
		MendelLeaderBoardHandler.instance.fourNPCSAlive = waitForFourNPCResultInstead;
		MendelLeaderBoardHandler.instance.PressedOpenLeaderBoardButton();
	}
	
	/// <summary>
	/// Fills {0} in the localized rank template; for example, rank 12 replaces {0} with 12.
	/// </summary>
	private string GetRankStr(int inRank)
	{
		string rankRawStr = Localize.FromID("LevelCompleteScoreView.Rank");		
		string levelRankStr = rankRawStr.Replace("{0}", inRank.ToString());
		return levelRankStr;
	}


	/// <summary>
	/// Set by both continue handlers before Hide and consumed in BecameHidden.
	/// </summary>
	bool continueWhenHidden = false;
	public void PressedContinue()
	{
		continueWhenHidden = true;
		Hide();
	}
	
	public void PressedContinueFromHighScoresScreen()
	{
		continueWhenHidden = true;
		Hide ();
	}

	/// <summary>
	/// Set in StartPostScores when a four-NPC cumulative post is made; read by Update,
	/// OnGotCumulativeScores and PressedShowTotalBoardButton.
	/// </summary>
	bool waitForFourNPCResultInstead = false;
}
