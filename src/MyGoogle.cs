/*
 * Wraps Google Play Games in a lazily made singleton that covers sign-in and sign-out, the
 * built-in leaderboard, achievement and saved-game screens, one saved game slot, and leaderboard
 * lookups for a ranking screen. Saved data moves through the public saveData string as UTF-8, and
 * ranks land in rankTop and rankUser. Async results are logged through LogManager, and only on
 * success is the callback name sent to the target GameObject. Rank lookups load the scores, then
 * the matching profiles, and LoadRanks joins the two by user ID.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// Google Play Games: login, leaderboard, achievements, saved games, and the ranks that RankManager
/// shows. Callbacks are sent by name to the target, and only after a call succeeds.
/// </summary>
public class MyGoogle
{
    private const string SAVED_GAME_NAME = "SaveData";

    /// <summary>
    /// One leaderboard row: the score's rank and value joined with the profile's name and picture.
    /// </summary>
    public class Rank
    {
        public Texture2D image;
        public int rank;
        public string name;
        public long score;
    }

    private static MyGoogle mInstance = null;
    public static MyGoogle Instance
    {
        get
        {
            if (null == mInstance)
            {
                mInstance = new MyGoogle();
            }
            return mInstance;
        }
    }

    /// 저장된 게임 데이터
    public string saveData = string.Empty;
    public List<Rank> rankTop = new List<Rank>();
    /// <summary>
    /// Null until a GetUserRank lookup finds the signed-in player.
    /// </summary>
    public Rank rankUser = null;

    public void StartLogin()
    {
        PlayGamesPlatform.Instance.Authenticate((bool success) =>
        {
            LogManager.Instance.AddLog("Login : " + success);
        });
    }

    public void LogOut()
    {
        PlayGamesPlatform.Instance.SignOut();
        LogManager.Instance.AddLog("Logout");
    }

    public void OpenLeaderBoard(string _id)
    {
        PlayGamesPlatform.Instance.ShowLeaderboardUI(_id);
    }

    public void ShowAchievements()
    {
        PlayGamesPlatform.Instance.ShowAchievementsUI();
    }

    public void ShowSelectUI()
    {
        PlayGamesPlatform.Instance.ShowSelectSavedGameUI();
    }

    public void OpenForSave(GameObject _target, string _callback)
    {
        // Writes the current saveData under the single slot name; a later OpenForLoad reads it
        // back into saveData.
        PlayGamesPlatform.Instance.WriteSavedGame(SAVED_GAME_NAME, Encoding.UTF8.GetBytes(saveData), (bool success) =>
        {
            LogManager.Instance.AddLog("Save : " + success);
            if (success) Callback(_target, _callback);
        });
    }

    public void OpenForLoad(GameObject _target, string _callback)
    {
        PlayGamesPlatform.Instance.ReadSavedGame(SAVED_GAME_NAME, (bool success, byte[] data) =>
        {
            LogManager.Instance.AddLog("Load : " + success);
            if (success)
            {
                saveData = Encoding.UTF8.GetString(data);
                Callback(_target, _callback);
            }
        });
    }

    /// <summary>
    /// 상위 _count 명의 순위를 rankTop에 채운다.
    /// </summary>
    public void GetRankTop(string _id, int _count, GameObject _target, string _callback)
    {
        // Cleared before the load, so when no scores come back it stays empty and no callback is
        // sent.
        rankTop.Clear();
        PlayGamesPlatform.Instance.LoadScores(_id, (IScore[] scores) =>
        {
            List<IScore> top = new List<IScore>(scores);
            // Min clamps the range to the scores there are: asking for 5 of 3 scores takes the
            // first 3.
            LoadRanks(top.GetRange(0, System.Math.Min(_count, top.Count)), (List<Rank> ranks) =>
            {
                rankTop = ranks;
                Callback(_target, _callback);
            });
        });
    }

    public void GetUserRank(string _id, GameObject _target, string _callback)
    {
        PlayGamesPlatform.Instance.LoadScores(_id, (IScore[] scores) =>
        {
            // Keeps only the local player's scores, so ranks[0] is then that player's row.
            List<IScore> mine = new List<IScore>(scores).FindAll((IScore score) => score.userID == PlayGamesPlatform.Instance.localUser.id);
            LoadRanks(mine, (List<Rank> ranks) =>
            {
                rankUser = ranks[0];
                Callback(_target, _callback);
            });
        });
    }

    private void LoadRanks(List<IScore> _scores, System.Action<List<Rank>> _done)
    {
        // An empty list logs a message and never calls _done, so neither caller sends its
        // callback.
        if (0 == _scores.Count)
        {
            LogManager.Instance.AddLog("Ranking : 순위 정보가 없습니다.");
            return;
        }

        PlayGamesPlatform.Instance.LoadUsers(_scores.ConvertAll((IScore score) => score.userID).ToArray(), (IUserProfile[] users) =>
        {
            List<Rank> ranks = new List<Rank>();
            // Rows follow score order, and a score with no matching profile adds no row.
            foreach (IScore score in _scores)
            {
                foreach (IUserProfile user in users)
                {
                    if (user.id == score.userID)
                    {
                        ranks.Add(new Rank { image = user.image, rank = score.rank, name = user.userName, score = score.value });
                    }
                }
            }
            _done(ranks);
        });
    }

    private void Callback(GameObject _target, string _callback)
    {
        // A null or empty callback name sends nothing.
        if (!string.IsNullOrEmpty(_callback))
        {
            _target.SendMessage(_callback);
        }
    }
}
