// Stands in for Google's Play Games plugin for Unity, a sign-in service that needs the phone and
// Google's servers: just the members that MyGoogle calls. Its players and their leaderboard scores
// come from players.txt beside it; signing in makes the first player the local one, and calls that
// need a signed-in player fail while nobody is. Its screens are printed, and saved games are kept by
// name in memory for the run.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform
    {
        class Player : IUserProfile, IScore
        {
            public string id { get; set; }
            public string userName { get; set; }
            public Texture2D image { get; } = new Texture2D(64, 64);
            public string userID { get { return id; } }
            public long value { get; set; }
            public int rank { get; set; }
        }

        static PlayGamesPlatform mInstance;
        public static PlayGamesPlatform Instance { get { return mInstance ??= new PlayGamesPlatform(); } }

        List<Player> mPlayers = new List<Player>();
        Dictionary<string, byte[]> mSavedGames = new Dictionary<string, byte[]>();

        public IUserProfile localUser { get; private set; }

        PlayGamesPlatform()
        {
            foreach (string line in File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "players.txt")))
            {
                string[] cols = line.Split(',');
                if (3 == cols.Length && !line.StartsWith("#"))
                {
                    mPlayers.Add(new Player { id = cols[0], userName = cols[1], value = long.Parse(cols[2]) });
                }
            }
            Player[] ranked = mPlayers.OrderByDescending(p => p.value).ToArray();
            for (int i = 0; i < ranked.Length; i++)
            {
                ranked[i].rank = i + 1;
            }
        }

        public void Authenticate(Action<bool> callback)
        {
            localUser = mPlayers.FirstOrDefault();
            callback(null != localUser);
        }

        public void SignOut() { localUser = null; }

        public void LoadScores(string leaderboardID, Action<IScore[]> callback)
        {
            callback(null == localUser ? new IScore[0] : mPlayers.OrderBy(p => p.rank).ToArray());
        }

        public void LoadUsers(string[] userIDs, Action<IUserProfile[]> callback)
        {
            callback(null == localUser ? new IUserProfile[0] : mPlayers.Where(p => userIDs.Contains(p.id)).ToArray());
        }

        public void ShowLeaderboardUI(string leaderboardID)
        {
            Show("Leaderboard " + leaderboardID, mPlayers.OrderBy(p => p.rank).Select(p => p.rank + ". " + p.userName + " " + p.value));
        }

        public void ShowAchievementsUI() { Show("Achievements", new string[0]); }

        public void ShowSelectSavedGameUI() { Show("Saved games", mSavedGames.Keys); }

        public void WriteSavedGame(string name, byte[] data, Action<bool> callback)
        {
            if (null != localUser)
            {
                mSavedGames[name] = data;
            }
            callback(null != localUser);
        }

        public void ReadSavedGame(string name, Action<bool, byte[]> callback)
        {
            byte[] data = null;
            callback(null != localUser && mSavedGames.TryGetValue(name, out data), data);
        }

        void Show(string screen, IEnumerable<string> rows)
        {
            if (null == localUser)
            {
                Debug.Log("[Play Games] not signed in");
                return;
            }
            Debug.Log("[Play Games] " + screen);
            foreach (string row in rows)
            {
                Debug.Log("  " + row);
            }
        }
    }
}
