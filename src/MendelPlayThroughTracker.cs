/*
 * Records how many seconds each completed level took during one run from the main menu, so the
 * total and the latest time can be read back. It listens to play-session events. Entering the main
 * menu clears the list, and each level-completed event appends the used time, taken from the
 * nightfall timer. Setting reduceNextCompletionTime routes only the next appended entry through
 * AvoidSettingTooGoodTime, which raises that entry if it is under 420 seconds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TalvaTix;
using UnityEngine;

public class MendelPlayThroughTracker : MonoBehaviour, IObserver<TalvaTix.PlaySessionEventArgs>{
	/// <summary>
	/// Assigned in Awake to the tracker that woke most recently, so other code can reach the list
	/// without a reference.
	/// </summary>
	public static MendelPlayThroughTracker instance;
	public List<float> currentLevelCompletionTimes = new List<float>();
	public bool reduceNextCompletionTime = false;
	void Awake(){
		instance = this;
		MendelTools.PlaySession.Attach(this);
	}

	public void HandleEvent(object sender, PlaySessionEventArgs args){
		Debug.Log("MendelPlayThroughTracker " + args.Event);
		if(args.Event == TalvaTix.PlaySessionEventArgs.EventType.EnterMainMenu){
			ResetPlayThru();
		}else if(args.Event == PlaySessionEventArgs.EventType.LevelCompleted){
			AddCurrentLevelCompleted();
		}
	}
	
	void ResetPlayThru(){
		currentLevelCompletionTimes.Clear();
	}

	public static int GetCurrentLevelHumanNumber(){
		// IndexOf returns -1 when the level is not in the main campaign, which gives 0 here. The
		// first campaign level gives 1.
		int resultNumber = (GlobalGameSettings.Resource.LevelFlow.MainCampaign.IndexOf(GameInstance.Current.CurrentLevel) + 1);//indexed at zero
		if(GameInstance.Current.CurrentLevel.GetIsResultsScene()){
			resultNumber = 7;
		}
		return resultNumber;
	}
	
	public void AddCurrentLevelCompleted(){
		float completedWithTimeLeftSeconds = MendelTools.NightFallSystem.Timer.Remaining;
		// Used time is duration minus remaining, so a 600 s timer with 150 s left records 450.
		float calculatedUsedSeconds = MendelTools.NightFallSystem.Timer.Duration - completedWithTimeLeftSeconds;

		Debug.Log("MendelPlayThroughTracker completedWithTimeLeftSeconds:" + completedWithTimeLeftSeconds +" calculatedUsedSeconds:" + calculatedUsedSeconds);
		currentLevelCompletionTimes.Add(calculatedUsedSeconds);

		if(reduceNextCompletionTime){
			reduceNextCompletionTime = false;
			AvoidSettingTooGoodTime();
		}
	}
	
	
	public  bool GetHaveEntirePartyStill(){
		if( MendelTools.DialogPlayer.ActorsAliveCount() == 4){
			return true;
		}else{
			return false;
		}
		
	}
		
	public float GetLastLevelCompletionTime(){
		// Last throws InvalidOperationException when no level has been completed since the list
		// was last cleared.
		float lastlevelscore = currentLevelCompletionTimes.Last<float>();
		return lastlevelscore;
	}

	public float GetEntirePlaythroughCompletionTime(){
		float summy = 0f;
		foreach(float sumval in currentLevelCompletionTimes){
			summy += sumval;
		}
		return summy;
	}

	public void AvoidSettingTooGoodTime(){
		float floatTillSend = currentLevelCompletionTimes[currentLevelCompletionTimes.Count - 1];
		// Only the newest entry changes. For example, 300 becomes 420 plus Random.value (0 to 1),
		// while 500 is written back unchanged.
		if( floatTillSend < 60f  * 7){
			floatTillSend = (60f  * 7) +UnityEngine.Random.value;
			Debug.Log("Avoid setting too good time by cheating with completelevel:" + TimeSpan.FromSeconds( floatTillSend ) );
		}
		currentLevelCompletionTimes[currentLevelCompletionTimes.Count - 1]  = floatTillSend;
	}

}
