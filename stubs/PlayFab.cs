// Stand-in for the PlayFab client SDK, a game's server that is not rebuilt here: GetLeaderboard reads its
// entries (statistic,name,value a line) from leaderboard.txt beside the program.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using PlayFab.ClientModels;

namespace PlayFab.ClientModels {
	public class GetLeaderboardRequest {
		public int MaxResultsCount;
		public int StartPosition;
		public string StatisticName;
	}
	public class GetLeaderboardResult { public List<PlayerLeaderboardEntry> Leaderboard; }
	public class PlayerLeaderboardEntry {
		public string DisplayName;
		public int StatValue;
		public int Position;
	}
}

namespace PlayFab {
	public class PlayFabError { public string ErrorMessage; }

	public static class PlayFabClientAPI {
		public static void GetLeaderboard(GetLeaderboardRequest request, Action<GetLeaderboardResult> resultCallback, Action<PlayFabError> errorCallback, object customData) {
			string[] lines;
			try {
				lines = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "leaderboard.txt"));
			} catch (IOException e) {
				errorCallback(new PlayFabError { ErrorMessage = e.Message });
				return;
			}
			// Ranked by value, highest first; positions count from 0.
			List<PlayerLeaderboardEntry> board = lines.Select(l => l.Split(',')).Where(f => f[0] == request.StatisticName)
				.OrderByDescending(f => int.Parse(f[2]))
				.Select((f, i) => new PlayerLeaderboardEntry { DisplayName = f[1] == "" ? null : f[1], StatValue = int.Parse(f[2]), Position = i })
				.Skip(request.StartPosition).Take(request.MaxResultsCount).ToList();
			resultCallback(new GetLeaderboardResult { Leaderboard = board });
		}
	}
}
