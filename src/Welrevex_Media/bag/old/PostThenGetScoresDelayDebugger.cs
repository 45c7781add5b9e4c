/*
 * Repeatedly posts a score through MendelLeaderBoardHandler.instance, then polls the same board
 * until the player's own entry shows that score or a better one. Each step is logged to the
 * console and to an on-screen text field. PressedStartOP starts or stops the coroutine. Each round
 * waits afterPostToGetDelayTouse, then follows repeatDelaysPattern between fetches, and any post
 * or fetch error stops everything. After a round, the next posted score is made better than the
 * one the server returned, so each post should become a new personal best.
 */
using System.Collections;
using System.Collections.Generic;
using TalvaTix;
using UnityEngine;
using UnityEngine.UI;
using VoxelBusters.NativePlugins;

public class PostThenGetScoresDelayDebugger : MonoBehaviour {

	public bool opRunning = false;
	public GameObject opRunningObJ;
	public Text delayText, largeTextField;
	public static float afterPostToGetDelayTouse = 0f;
	/// <summary>
	/// Wait in seconds before each fetch attempt, indexed by attempt number and clamped to the last
	/// entry. Both retry loops start at index 1.
	/// </summary>
	public static float[] repeatDelaysPattern = new float[]{-1, 0, 2, 5, 5, 10, 15, 30, 60, 2*60};

	void Start () {
		opRunningObJ.SetActive(false);
	}
	
	void Update () {
		delayText.text = afterPostToGetDelayTouse.ToString();
		opRunningObJ.SetActive(opRunning);

	}
	
	public void PressedStartOP(){
		// Works as a toggle. opRunning is set true by the coroutine itself once it starts.
		if(opRunning){
			opRunning = false;
			StopAllCoroutines();
		}else{
			StartCoroutine(PostingAndGetting());
		}
	}
	IEnumerator PostingAndGetting(){
		largeTextField.text = string.Empty;

		opRunning = true;
		// Starting score of 480 s, converted to platform units before each post.
		float currScorFloat = 480f;
		while(true){

			long longPosted = MendelLeaderBoardHandler.GetSecondsAsLongScore(currScorFloat);
			MendelLeaderBoardHandler.instance.scoreLong = longPosted;
			bool postDone = false;
			Log("Now posting score"+longPosted);
			MendelLeaderBoardHandler.instance.PostScoreWithCurrVars( (x,y) => {
				if(string.IsNullOrEmpty(y)==false){
					Log("FAILURE, GOT ERR POSTING:"+y);
					opRunning = false;
					// Stopping inside the callback ends the coroutine, so the wait on postDone
					// never resumes.
					StopAllCoroutines();
				}
				postDone = true;
			});
			while(postDone == false){
				yield return null;
			}
			
			Log("Waiting first delay: "+afterPostToGetDelayTouse + " s");
			yield return new WaitForSecondsRealtime( afterPostToGetDelayTouse );
			int maxRepeatCount = 100;

			int repeatAttempt = 1;

			while(true){

				int repeatIndexClamped = Mathf.Clamp(repeatAttempt,0, repeatDelaysPattern.Length - 1);
				float relevantWait = repeatDelaysPattern[repeatIndexClamped];
				Log("Waiting "+relevantWait+"s according to repeat delays pattern of the " + repeatAttempt + ". try");
				yield return new WaitForSecondsRealtime(relevantWait);

				bool shouldTryRepeat = false;
				bool succeededInConsistency = true;
				Log("Now getting. Repeat:" + repeatAttempt);
				bool getDone = false;
				MendelLeaderBoardHandler.instance.StartGetLeaderBoard(
					(scores, ownScore,err) => {
						if(string.IsNullOrEmpty(err)==false){
							Log("FAILURE, GOT ERR RECEIVING:"+err);
							opRunning = false;
							StopAllCoroutines();
							return;
						}

						// Cleared here so that only the exact-match branch below reports success.
						// A better score than the one posted ends the round logged as FAILURE.
						succeededInConsistency = false;

						// Holding the Y key forces the missing-score path, so retries can be
						// exercised.
						if(ownScore==null || ownScore.Rank == 0 || Input.GetKey(KeyCode.Y) ){
							Log("FAIL in consistency - no local score received!");

							succeededInConsistency = false;
							shouldTryRepeat = true;
						}else{
							Log("Got PB:" + ownScore.Value);
							if(ReceivedScoreIsWorseThan(ownScore, longPosted)){
								Log("FAIL in consistency - received own score is worse than the one just posted!");

								succeededInConsistency = false;
								shouldTryRepeat = true;
							}else{
								if(ownScore.Value == longPosted){
									Log("Got just posted score back from server as new best, this is expected. Posting even better score next time.");
									succeededInConsistency = true;
									// On a device lower is better, so 480 becomes 479.5. In the
									// editor the extra +1 gives 480.5, which is better under the
									// editor's higher-is-better rule.
									currScorFloat = currScorFloat - 0.5f;
									if(Application.isEditor){
										currScorFloat+=1;
									}
								} else if(ReceivedScoreIsWorseThan(ownScore, longPosted) == false ) {
									//got a better score than posted
									currScorFloat = GetBetterScoreAsSecondsThan(ownScore);
									Log("Got a better score than just posted score back from server. This can happen once, making next posted score better than this one.");
								}
								if(ownScore.Value == 0){
									Log("TOOL FAILURE - have posted a score of 0. Can't get better than that, use another list!");
								}
							}


						}
						getDone = true;
					}
				);
				while(getDone == false){
					yield return null;
				}

			
				// From attempt 9 onward every wait is 120 s, so reaching the 100-attempt limit
				// takes about three hours of waiting.
				if(shouldTryRepeat && repeatAttempt >= maxRepeatCount){
					Log("REPEAT LIMIT REACHED");
					shouldTryRepeat = false;
				}

				if(shouldTryRepeat == false){
					if(succeededInConsistency){
						Log("OPERATION RESULT: SUCCESS");
					}else{
						Log("OPERATION RESULT: FAILURE");
					}
					Log(string.Empty);
					break;
				}else{
					repeatAttempt++;
					Log("Will try again soon.");
				}

			}
			Log("Will post a new score in 5 secs.");
			yield return new WaitForSecondsRealtime(5f);
			yield return null;
		}
	}




	/// <summary>
	/// Returns seconds one better than the server's value: minus 1 on devices, plus 1 in the
	/// editor, matching ReceivedScoreIsWorseThan.
	/// </summary>
	float GetBetterScoreAsSecondsThan(Score ownScore){
		if(Application.isEditor){
			return MendelLeaderBoardHandler.GetSecondsAsNormalFloatFromPlatSpecLong(ownScore.Value) +1;
		}
		return MendelLeaderBoardHandler.GetSecondsAsNormalFloatFromPlatSpecLong(ownScore.Value) -1;
	}
	
	/// <summary>
	/// Device builds treat a larger value as worse; the editor treats a smaller value as worse.
	/// Equal values are never worse.
	/// </summary>
	public static bool ReceivedScoreIsWorseThan(Score ownScore, long inLongScore){
		if(Application.isEditor){
			return ownScore.Value < inLongScore;
		}
		return ownScore.Value > inLongScore;
	}
	
	void Log(string v){
		// The prefix carries real time since startup to three decimals. The on-screen text keeps
		// growing until the next run clears it at the start of PostingAndGetting.
		string newstr = "[PostThenGetScoresDelayDebugger" + Time.realtimeSinceStartup.ToString("0.000") + "]" + v;
		Debug.Log(newstr);
		largeTextField.text = largeTextField.text+ "\n" + newstr;
	}
	
}
