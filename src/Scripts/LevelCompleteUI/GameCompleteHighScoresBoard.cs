// The high-score board after the last level: fetches the whole-playthrough leaderboard (with or without all four crew alive) into its placement rows.
using UnityEngine;
using UnityEngine.UI;
using VoxelBusters.NativePlugins;

public class GameCompleteHighScoresBoard : MonoBehaviour
{
    public Text TitleText;
    public ScorePlacingUIItem[] Rows;

    public bool FourNPCSAlive { get; private set; }

    public void ChangeFourNPCSAlive(bool value)
    {
        FourNPCSAlive = value;
        TitleText.text = value ? "BEST TIMES - WHOLE CREW ALIVE" : "BEST TIMES";
        OnGotScores(null, null, null);

        MendelLeaderBoardHandler board = MendelLeaderBoardHandler.instance;
        board.fourNPCSAlive = value;
        board.timingType = MendelLevelTimeType.CumulativeTillLevel;
        board.StartGetLeaderBoard(OnGotScores);
    }

    // Each row shows the score of its rank, or dashes when the board has fewer scores (or failed to load).
    void OnGotScores(Score[] scores, Score localScore, string error)
    {
        for (int i = 0; i < Rows.Length; i++)
        {
            Rows[i].forRank = i + 1;
            Rows[i].Init(scores != null && i < scores.Length ? scores[i] : null);
        }
    }
}
