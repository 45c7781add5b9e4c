// The high-score board after the last level: fetches the whole-playthrough leaderboard (with or without all four crew alive) and lists it.
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using VoxelBusters.NativePlugins;

public class GameCompleteHighScoresBoard : MonoBehaviour
{
    public Text TitleText;
    public Text ScoresText;

    public bool FourNPCSAlive { get; private set; }

    public void ChangeFourNPCSAlive(bool value)
    {
        FourNPCSAlive = value;
        if (TitleText != null)
            TitleText.text = value ? "BEST TIMES - WHOLE CREW ALIVE" : "BEST TIMES";
        if (ScoresText != null)
            ScoresText.text = "...";

        MendelLeaderBoardHandler board = MendelLeaderBoardHandler.instance;
        if (board == null)
            return;
        board.fourNPCSAlive = value;
        board.timingType = MendelLevelTimeType.CumulativeTillLevel;
        board.StartGetLeaderBoard(OnGotScores);
    }

    void OnGotScores(Score[] scores, Score localScore, string error)
    {
        if (ScoresText == null)
            return;
        if (!string.IsNullOrEmpty(error) || scores == null)
        {
            ScoresText.text = error;
            return;
        }

        StringBuilder text = new StringBuilder();
        for (int i = 0; i < scores.Length; i++)
        {
            text.AppendLine(scores[i].Rank + ". " + MendelLeaderBoardHandler.GetNicelyFormattedSecsFromPlatSpecLong(scores[i].Value));
        }
        ScoresText.text = text.ToString();
    }
}
