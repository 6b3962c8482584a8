// Stand-in for Google's Play Games plug-in and its sign-in service: only the members that PlayGames
// calls. It prints each call and answers success.
using System;

namespace GooglePlayGames {

    public class PlayGamesPlatform {
        public static PlayGamesPlatform Instance { get; } = new PlayGamesPlatform();

        public void ReportScore(long score, string board, Action<bool> callback) {
            Console.WriteLine("PlayGames: ReportScore " + score + " to " + board);
            callback(true);
        }

        public void UnlockAchievement(string achievementId, Action<bool> callback) {
            Console.WriteLine("PlayGames: UnlockAchievement " + achievementId);
            callback(true);
        }

        public void IncrementAchievement(string achievementId, int steps, Action<bool> callback) {
            Console.WriteLine("PlayGames: IncrementAchievement " + achievementId + " by " + steps);
            callback(true);
        }

        public void ShowLeaderboardUI(string leaderboardId) {
            Console.WriteLine("PlayGames: ShowLeaderboardUI " + leaderboardId);
        }

        public void ShowAchievementsUI() {
            Console.WriteLine("PlayGames: ShowAchievementsUI");
        }
    }
}
