/*
 * Fills one leaderboard row with a rank, an alias and a formatted score, taken either from a Score
 * object or from values passed in directly. The reveal effect runs when the static mode flag is
 * on, the D key is held, or more than one finger touches. The name and score texts are then hidden
 * and revealed one character at a time, each character flickering through random letters and
 * digits before it settles.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;
using VoxelBusters.NativePlugins;

public class ScorePlacingUIItem : MonoBehaviour {
    
    public Text rankText;
    public Text nameText;
    public Text scoreText;

    public Score attachedScore;

    public int forRank = -1;

    public static bool goofyTextAppearModeOn = false;

    public void Init(Score inScore)
    {
        attachedScore = inScore;
        UpdateFromData();
    }
    
    public void UpdateFromData()
    {
		// Stopping earlier reveal coroutines keeps them from writing over the new text.
		StopAllCoroutines ();

		if (attachedScore != null)
		{
            rankText.text = attachedScore.Rank+"";
			nameText.text = attachedScore.User.Alias;
			scoreText.text = MendelLeaderBoardHandler.GetNicelyFormattedSecsFromPlatSpecLong(attachedScore.Value);

			if (goofyTextAppearModeOn || Input.GetKey(KeyCode.D) || Input.touchCount > 1)
			{
				StartCoroutine (GoofyTextAppearingFor (scoreText));
				StartCoroutine (GoofyTextAppearingFor (nameText));
			}
		}
		else
		{
			rankText.text = "-";
			nameText.text = "-";
			scoreText.text = "-";
		}
    }

	IEnumerator GoofyTextAppearingFor(Text goofedText)
	{
		var startStr = goofedText.text;
		var startStrLen = startStr.Length;
		List<int> availableIndicesToUnveil = new List <int>();
		for (int i = 0; i < startStrLen; i++)
			availableIndicesToUnveil.Add (i);

		goofedText.text = "-";
		// Rows start their reveal staggered by rank; for example, forRank 3 waits 0.6 seconds.
		yield return new WaitForSeconds (forRank * 0.2f);
		while (goofedText.text.Length < 2)
		{
			// The one-character placeholder is replaced with spaces matching the final length, so
			// each index can then be written in place.
			goofedText.text = new string (' ', startStr.Length);
			yield return null;
		}
		while (availableIndicesToUnveil.Count != 0)
		{
			var targetIndex = availableIndicesToUnveil [Random.Range (0, availableIndicesToUnveil.Count - 1)];
			// Holding S or touching with more than two fingers reveals the characters left to
			// right instead of in random order.
			if (Input.GetKey (KeyCode.S) || Input.touchCount > 2)
				targetIndex = availableIndicesToUnveil.First ();

			var curTime = 0f;
			// Each character flickers for a random 0 to 0.5 seconds of unscaled time before its
			// real character is written and its index is retired.
			var timeToReveal = Random.value * 0.5f;
			while (true)
			{
				var newStr = goofedText.text;
				char[] newchars = newStr.ToCharArray();
				newchars [targetIndex] = "ABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789" [Random.Range (0, "ABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789".Length - 1)];

				if (curTime > timeToReveal)
				{
					newchars [targetIndex] = startStr [targetIndex];
					availableIndicesToUnveil.Remove (targetIndex);
				}
				newStr = new string (newchars);
				goofedText.text = newStr;

				if (curTime > timeToReveal)
					break;
					
				curTime += Time.unscaledDeltaTime;
					
				yield return null;
			}
		}
	}

    public void ManaullySetFromData (int inRanking, string inAlias, float inScoreAsSecs)
    {
        // A ranking of -1 is shown as "-".
        if (inRanking != -1)
            rankText.text = inRanking.ToString ();
        else
            rankText.text = "-";
        nameText.text = inAlias;
        scoreText.text = MendelLeaderBoardHandler.GetNicelyFormattedSecs (inScoreAsSecs);
    }
}
