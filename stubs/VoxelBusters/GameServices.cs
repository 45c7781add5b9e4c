// Stand-in for VoxelBusters.NativePlugins game services (Voxel Busters Native Plugins): the local player is signed in; scores are kept in memory.
using System;
using System.Collections.Generic;
using VoxelBusters.NativePlugins.Internal;

namespace VoxelBusters.NativePlugins
{
    public enum eLeaderboardUserScope
    {
        GLOBAL,
        FRIENDS_ONLY
    }

    public enum eLeaderboardTimeScope
    {
        TODAY,
        WEEK,
        ALL_TIME
    }

    public class User
    {
        public string Identifier { get; set; }
        public string Name { get; set; }
        public string Alias { get; set; }
    }

    public class LocalUser : User
    {
        public delegate void AuthenticationCompletion(bool success, string error);

        /// <summary>
        /// Starts as true here, whereas the real local user stays unauthenticated until a platform
        /// sign-in succeeds.
        /// </summary>
        public bool IsAuthenticated { get; private set; } = true;

        public void Authenticate(AuthenticationCompletion onCompletion)
        {
            // Succeeds at once with no platform sign-in. The real plugin goes through the device's
            // game service, which can fail or be cancelled.
            IsAuthenticated = true;
            onCompletion(true, null);
        }
    }

    public class Score
    {
        public delegate void ReportScoreCompletion(bool success, string error);

        public string LeaderboardID { get; set; }
        public string LeaderboardGlobalID { get; set; }
        public User User { get; set; }
        public long Value { get; set; }
        public DateTime Date { get; set; }
        public int Rank { get; set; }

        public string FormattedValue
        {
            get { return Value.ToString(); }
        }
    }

    public class Leaderboard
    {
        public delegate void LoadScoreCompletion(Score[] scores, Score localUserScore, string error);

        public Leaderboard(string id)
        {
            GlobalID = id;
        }

        public string GlobalID { get; private set; }
        public eLeaderboardUserScope UserScope { get; set; }
        public eLeaderboardTimeScope TimeScope { get; set; } = eLeaderboardTimeScope.ALL_TIME;
        public int MaxResults { get; set; } = 25;
        public Score LocalUserScore { get; private set; }

        public void LoadTopScores(LoadScoreCompletion onCompletion)
        {
            Load(0, onCompletion);
        }

        public void LoadPlayerCenteredScores(LoadScoreCompletion onCompletion)
        {
            Score own = ScoreStore.Local(GlobalID, TimeScope);
            Load(own == null ? 0 : Math.Max(0, own.Rank - 1 - MaxResults / 2), onCompletion);
        }

        private void Load(int first, LoadScoreCompletion onCompletion)
        {
            List<Score> ranked = ScoreStore.Ranked(GlobalID, TimeScope);
            LocalUserScore = ScoreStore.Local(GlobalID, TimeScope);
            int count = Math.Max(0, Math.Min(MaxResults, ranked.Count - first));
            onCompletion(ranked.GetRange(Math.Min(first, ranked.Count), count).ToArray(), LocalUserScore, null);
        }
    }

    public class GameServices
    {
        public delegate void ShowViewCompletion(string error);

        public LocalUser LocalUser { get; } = new LocalUser { Identifier = "local", Name = "local", Alias = "local" };

        public bool IsAvailable()
        {
            // Always true here. The real check depends on the platform's game service being
            // present.
            return true;
        }

        public Leaderboard CreateLeaderboardWithGlobalID(string globalID)
        {
            return new Leaderboard(globalID);
        }

        public Leaderboard CreateLeaderboardWithID(string id)
        {
            return new Leaderboard(id);
        }

        public void ReportScoreWithGlobalID(string globalID, long score, Score.ReportScoreCompletion onCompletion)
        {
            ScoreStore.Report(globalID, LocalUser, score);
            onCompletion?.Invoke(true, null);
        }

        public void ReportScoreWithID(string id, long score, Score.ReportScoreCompletion onCompletion)
        {
            ReportScoreWithGlobalID(id, score, onCompletion);
        }

        // There is no platform leaderboard view to show; it closes at once.
        public void ShowLeaderboardUIWithGlobalID(string globalID, eLeaderboardTimeScope timeScope, ShowViewCompletion onCompletion)
        {
            onCompletion?.Invoke(null);
        }

        public void ShowLeaderboardUIWithID(string id, eLeaderboardTimeScope timeScope, ShowViewCompletion onCompletion)
        {
            onCompletion?.Invoke(null);
        }
    }

    public class AchievementMetadata
    {
        public string GlobalID;
    }

    public class GameServicesSettings
    {
        public AchievementMetadata[] AchievementMetadataCollection = new AchievementMetadata[0];
    }

    public static class NPSettings
    {
        public static GameServicesSettings GameServicesSettings { get; } = new GameServicesSettings();
    }
}
