/*
 * Shows a leaderboard screen: Start asks MyGoogle for the top five entries and for the signed-in
 * user's entry, passing this GameObject and the names of the methods to call back. Those callbacks
 * copy each entry's image, rank, name and score from MyGoogle's rankTop and rankUser into the UI.
 * Home, Escape or the main button return to the Common scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class RankManager : MonoBehaviour
{
    private const string LEADERBOARD_ID = "YOUR_LEADERBOARD_ID";

    public Image imgUser;
    public Text txtUserRank;
    public Text txtUserName;
    public Text txtUserScore;

    public Image[] imgRanker;
    public Text[] txtRankerRank;
    public Text[] txtRankerName;
    public Text[] txtRankerScore;

	// Use this for initialization
	void Start ()
    {
        // 순위 정보
        MyGoogle.Instance.GetRankTop(LEADERBOARD_ID, 5, gameObject, "GetGoogleRanking");

        // 유저 순위 정보
        MyGoogle.Instance.GetUserRank(LEADERBOARD_ID, gameObject, "GetUserScore");
    }

    void GetGoogleRanking()
    {
        // rankTop.Count drives the loop, so each of the four ranker arrays needs at least that
        // many elements; five are requested.
        for(int i=0; i<MyGoogle.Instance.rankTop.Count; i++)
        {
            // The sprite is cut from the lower-left 64 by 64 pixels of the texture, with its pivot
            // at the centre.
            imgRanker[i].sprite = Sprite.Create(MyGoogle.Instance.rankTop[i].image, new Rect(0, 0, 64, 64), new Vector2(0.5f, 0.5f));
            // Rank gets a "위" suffix and score a "점" suffix; the empty string turns the name into
            // text.
            txtRankerRank[i].text = MyGoogle.Instance.rankTop[i].rank + "위";
            txtRankerName[i].text = MyGoogle.Instance.rankTop[i].name + "";
            txtRankerScore[i].text = MyGoogle.Instance.rankTop[i].score + "점";
        }
    }

    void GetUserScore()
    {
        imgUser.sprite = Sprite.Create(MyGoogle.Instance.rankUser.image, new Rect(0, 0, 64, 64), new Vector2(0.5f, 0.5f));
        txtUserRank.text = MyGoogle.Instance.rankUser.rank + "위";
        txtUserName.text = MyGoogle.Instance.rankUser.name;
        txtUserScore.text = MyGoogle.Instance.rankUser.score + "점";
    }

	// Update is called once per frame
	void Update ()
    {
        if (Input.GetKeyDown(KeyCode.Home) || Input.GetKeyDown(KeyCode.Escape))
        {
            SceneManager.LoadScene("Common");
            return;
        }
	}

    public void BtnMain()
    {
        SceneManager.LoadScene("Common");
    }

    public void BtnGame()
    {
    }
}
