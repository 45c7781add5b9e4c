// Stand-in for VoxelBusters.NativePlugins.Internal (Voxel Busters Native Plugins): the in-memory leaderboards behind GameServices.
using System;
using System.Collections.Generic;
using System.Linq;

namespace VoxelBusters.NativePlugins.Internal
{
    // Every report is kept and listed, ranked, within the time scope; a user's own score is their best one.
    // The game's boards hold completion times, so smaller is better and ranks first.
    public static class ScoreStore
    {
        private static readonly Dictionary<string, List<Score>> boards = new Dictionary<string, List<Score>>();

        public static void Report(string id, User user, long value)
        {
            if (!boards.ContainsKey(id))
            {
                boards[id] = new List<Score>();
            }
            boards[id].Add(new Score { LeaderboardID = id, LeaderboardGlobalID = id, User = user, Value = value, Date = DateTime.Now });
        }

        public static List<Score> Ranked(string id, eLeaderboardTimeScope timeScope)
        {
            List<Score> reports;
            if (!boards.TryGetValue(id, out reports))
            {
                return new List<Score>();
            }
            DateTime since = timeScope == eLeaderboardTimeScope.TODAY ? DateTime.Today
                : timeScope == eLeaderboardTimeScope.WEEK ? DateTime.Now.AddDays(-7) : DateTime.MinValue;
            List<Score> ranked = reports.Where(s => s.Date >= since)
                .OrderBy(s => s.Value)
                .Select(s => new Score { LeaderboardID = s.LeaderboardID, LeaderboardGlobalID = s.LeaderboardGlobalID, User = s.User, Value = s.Value, Date = s.Date })
                .ToList();
            for (int i = 0; i < ranked.Count; i++)
            {
                ranked[i].Rank = i + 1;
            }
            return ranked;
        }

        public static Score Local(string id, eLeaderboardTimeScope timeScope)
        {
            return Ranked(id, timeScope).FirstOrDefault(s => s.User is LocalUser);
        }
    }
}
