/*
 * Wraps the Facebook SDK for the game: it initializes the SDK, logs the player in and out, and
 * builds a friends' leaderboard. After login, FBQueryScores fires three independent Graph API
 * requests for app scores, the player's own score and the player's picture. Their callbacks fill
 * Scores, Username, myScore and Avatar in whatever order they return. QueryScoresCallback also
 * requests each listed user's picture into the static FriendImages cache, then starts LoadRanking,
 * which waits three seconds before pushing rows to ManagerRanking. Listeners learn of init, login,
 * logout, picture and score results through six events.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Facebook;

public class FacebookManager : MonoBehaviour
{
    #region EVENTS
    /// <summary>
    /// Every event below passes this manager as sender plus a text payload, which is either the SDK
    /// response text or a fixed label.
    /// </summary>
    public delegate void FacebookManagerDelegate(object sender, string info);
    /// <summary>
    /// Backing field for FBInit; the explicit add/remove accessors let the Raise methods below
    /// invoke the private delegate directly.
    /// </summary>
    private FacebookManagerDelegate _FBInit;
    public event FacebookManagerDelegate FBInit
    {
        add { _FBInit += value; }
        remove { _FBInit -= value; }
    }
    private FacebookManagerDelegate _UserLogged;
    public event FacebookManagerDelegate UserLogged
    {
        add { _UserLogged += value; }
        remove { _UserLogged -= value; }
    }
    private FacebookManagerDelegate _UserLogout;
    public event FacebookManagerDelegate UserLogout
    {
        add { _UserLogout += value; }
        remove { _UserLogout -= value; }
    }
    private FacebookManagerDelegate _FriendsReceived;
    public event FacebookManagerDelegate FriendsReceived
    {
        add { _FriendsReceived += value; }
        remove { _FriendsReceived -= value; }
    }
    private FacebookManagerDelegate _FBPictureReceived;
    public event FacebookManagerDelegate FBPictureReceived
    {
        add { _FBPictureReceived += value; }
        remove { _FBPictureReceived -= value; }
    }
    private FacebookManagerDelegate _FBScoresReceived;
    public event FacebookManagerDelegate FBScoresReceived
    {
        add { _FBScoresReceived += value; }
        remove { _FBScoresReceived -= value; }
    }
    /// <summary>
    /// Each Raise method null-checks its delegate, so raising with no subscribers does nothing
    /// instead of throwing.
    /// </summary>
    private void RaiseFBInit(string info)
    {
        if (_FBInit != null)
        {
            _FBInit(this, info);
        }
    }
    private void RaiseUserLogged(string info)
    {
        if (_UserLogged != null)
        {
            _UserLogged(this, info);
        }
    }
    private void RaiseUserLogout(string info)
    {
        if (_UserLogout != null)
        {
            _UserLogout(this, info);
        }
    }
    private void RaiseFriendsReceived(string info)
    {
        if (_FriendsReceived != null)
        {
            _FriendsReceived(this, info);
        }
    }
    private void RaiseFBPictureReceived(string textureURL)
    {
        if (_FBPictureReceived != null)
        {
            _FBPictureReceived(this, textureURL);
        }

    }
    private void RaiseFBScoresReceived(string info)
    {
        if (_FBScoresReceived != null)
        {
            _FBScoresReceived(this, info);
        }
    }
    #endregion

    #region PROTECTED_MEMBERS

    /// <summary>
    /// Set only by InitCallback; Login checks it and falls back to Init while it is false.
    /// </summary>
    private bool isFBinit;
    private string FBAccessToken;
    private Dictionary<string, string> FBProfile;
    /// <summary>
    /// Filled as text by MyScoreCallback; LoadRanking hands it to addMe when the player is not
    /// among the returned scores.
    /// </summary>
    private string myScore;

    #endregion

    #region PUBLIC_MEMBERS

    public string Username;
    public string FacebookID;
    public List<object> FacebookFriends;
    public List<object> Scores;
    public UnityEngine.Texture Avatar;
    public GameObject btnFacebook;
    public GameObject btnRanking;
    public GameObject btnFacebookMenu;
    public GameObject btnRankingMenu;

    public ManagerRanking ranking;
    #endregion

    private bool primeraVez;

    #region CONSTRUCTORS

    protected FacebookManager()
    {
    }
    #endregion

    /// <summary>
    /// Runs on every enable, so each re-activation calls FB.Init again; PluginsManager activates
    /// this object when level 1 loads.
    /// </summary>
    private void OnEnable()
    {
        Init();
    }

    void OnLevelWasLoaded(int level)
    {

    }

    public void Init()
    {
        // OnHideUnity is handed to the SDK as its hide callback, so gameplay pauses while a
        // Facebook dialog covers the game.
        FB.Init(InitCallback, OnHideUnity);
    }

    void InitCallback()
    {
        Debug.Log("Init Facebook");
        isFBinit = true;
        RaiseFBInit("Init");
    }

    public void AppRequest()
    {
        // The request is sent with no recipient list, filters or extra data, and its callback only
        // logs.
        FB.AppRequest("Soccer Heroes is smashing! Check it out.", null, null, null, null, string.Empty, "Play Soccer Heroes with me!", appRequestCallback);
    }
    void appRequestCallback(FBResult result)
    {
        Debug.Log("appRequestCallback");

    }

    /// <summary>
    /// A timeScale of 0 freezes time-scaled updates while the SDK shows its own UI; 1 restores
    /// normal speed.
    /// </summary>
    void OnHideUnity(bool isGameShown)
    {
        if (!isGameShown)
        {
            // pause the game - we will need to hide
            Time.timeScale = 0;
        }
        else
        {
            // start the game back up - we're getting focus again
            Time.timeScale = 1;
        }
    }

    /// <summary>
    /// There are three outcomes. If the SDK is not initialized, only Init runs, so the player must
    /// tap again after InitCallback. If it is initialized but logged out, the SDK login dialog
    /// opens with the listed permissions. If already logged in, the buttons swap and scores refresh
    /// without a dialog.
    /// </summary>
    public void Login()
    {	
		if(isFBinit){
			if (!FB.IsLoggedIn)
			{
				FB.Login("email,publish_actions, user_friends", LoginCallback);
			}
        
			else
			{
				btnFacebook.SetActive(false);
				btnRanking.SetActive(true);
				FBQueryScores();
				
				FacebookID = FB.UserId;
				FBAccessToken = FB.AccessToken;
				Debug.Log("ya estaba logeado");
			}
		}else
		{
			Init();
		}
    }

    void LoginCallback(FBResult result)
    {		
        // The callback fires for both success and cancellation, so the login state is read from
        // FB.IsLoggedIn rather than from the result.
        if (FB.IsLoggedIn)
        {
            UsuarioSeLoguea();
        }
        else
        {
            Debug.Log("User cancelled login");
        }

        // Raised in both branches, so subscribers receive the raw response text and must check
        // FB.IsLoggedIn themselves.
        RaiseUserLogged(result.Text);
    }

    /// <summary>
    /// On success it stores the user's identity, swaps the Facebook button for the ranking button,
    /// starts the score queries, records the permission flag and instantiates the ranking panel. If
    /// called while logged out, it reopens the login dialog, and LoginCallback calls back here on
    /// success.
    /// </summary>
    public void UsuarioSeLoguea()
    {
        if (FB.IsLoggedIn)
        {			
            FacebookID = FB.UserId;
            FBAccessToken = FB.AccessToken;
			btnFacebook.SetActive(false);
			btnRanking.SetActive(true);
            FBQueryScores();				
		
			saveUserPermission();

			Transform cam = GameObject.Find("Camera").transform;

            // Order matters: the PanelRanking prefab must be added under the object named Camera
            // before the Find calls, because ManagerRanking and ItemRanking are looked up by name
            // right after.
            GameObject prefabRank = Resources.Load("PanelRanking") as GameObject;
			NGUITools.AddChild(cam.gameObject,prefabRank);
			ranking = GameObject.Find("ManagerRanking").GetComponent<ManagerRanking>();
			ranking.grid =  GameObject.Find("ItemRanking");	
			
        }
        else
        {
            FB.Login("email, publish_actions, user_friends", LoginCallback);
        }
    }


    public void Logout()
    {
        if (FB.IsLoggedIn)
        {
            Debug.Log("Logged out from FB");

            // Button state is reset and UserLogout raised only when a session existed; calling
            // this while logged out does nothing.
            FB.Logout();

            btnFacebook.SetActive(true);
            btnRanking.SetActive(false);

            //Firing Event
            RaiseUserLogout("FB Logout");
        }

    }

    public void GetFBMyScore()
    {
        if (!FB.IsLoggedIn)
        {
            Debug.Log("User is not logged");
            return;
        }

        FB.API("me/score", HttpMethod.GET, MyScoreCallback);	

    }

    /// <summary>
    /// Each entry overwrites Username and myScore, so with several entries the last one wins.
    /// Username keeps only the text before the first space, e.g. "Ana Lopez" becomes "Ana".
    /// </summary>
    void MyScoreCallback(FBResult result)
    {
        if (result.Error != null)
        {
            Debug.Log(result.Error);
            return;
        }

        List<object> scoreList = FBUtil.DeserializeScores(result.Text);

        foreach (object scoreEntry in scoreList)
        {
            var entry = (Dictionary<string, object>)scoreEntry;
            var user = (Dictionary<string, object>)entry["user"];			
            Username = ((string)user["name"]).Split(' ')[0];
            myScore = getScoreFromEntry(entry).ToString ();  
		 
        }  
		
    }

    public void GetFBPictureProfile()
    {		
        if (!FB.IsLoggedIn)
        {
            Debug.Log("User is not logged");
            return;
        }

        FB.API("me/picture", HttpMethod.GET, MyPictureCallback);
    }

    void MyPictureCallback(FBResult response)
    {
		
        if (response.Error != null)
        {
            Debug.Log(response.Error);
            return;
        }

        Debug.Log("PictureCallback: " + response.Text + " for user " + FB.UserId);

        // LoadRanking reads Avatar when the local player has to be appended separately.
        this.Avatar = response.Texture;

        RaiseFBPictureReceived(response.Text);
    }

    public void PublishInstall()
    {
        FB.PublishInstall(response =>
        {
            Debug.Log(response.Text);

            if (response.Error != null)
            {
                FbDebug.Log("Error publish install");
            }

        });
    }

    /// <summary>
    /// The POST result is only logged. FBQueryScores is called right away without waiting for the
    /// POST callback.
    /// </summary>
    public void FBSubmitScore(int score)
    {
        if (FB.IsLoggedIn)
        {
            Dictionary<string, string> submitScoreParam = new Dictionary<string, string>();
            submitScoreParam["score"] = score.ToString();
            FB.API("/me/scores", HttpMethod.POST, r =>
            {
                FbDebug.Log("Result: " + r.Text);
            }, submitScoreParam);

            FBQueryScores();


        }

    }
    /// <summary>
    /// Waits three seconds so the picture requests started in QueryScoresCallback can fill
    /// FriendImages; any picture still missing then is passed on as null. Rows are numbered from 1
    /// in the sorted order of Scores.
    /// </summary>
    private IEnumerator LoadRanking()
    {
        bool wasMe = false;
		yield return  new WaitForSeconds(3);
		
        if (Scores != null)
        {
			ranking = GameObject.Find("ManagerRanking").GetComponent<ManagerRanking>();			
			ranking.clearPeople();
            int x = 0;

            foreach (object scoreEntry in Scores)
            {

                var entry = (Dictionary<string, object>)scoreEntry;
                var user = (Dictionary<string, object>)entry["user"];
                string name = ((string)user["name"]).Split(' ')[0];
                string score = entry["score"].ToString();
                Debug.Log("Score = " + score);
                Texture picture = getFriendPhotoProfile(user["id"].ToString());
                bool itsMe = false;

                if (user["id"].ToString() == FB.UserId)
                {
                    itsMe = true;
                    wasMe = true;
                }

                if (!picture)
                {
					Debug.Log("Ojito que no nay foto");
                }

				// Example: three entries sorted as 300, 250 and 90 become ranks 1, 2 and 3.
				ranking.addPeople(x+1, name, score, picture, itsMe);
                x++;
            }

            // If the local player was not among the returned scores, they are appended at the
            // fixed position 20, using myScore and Avatar from the other two requests.
            if (!wasMe)
            {
				ranking.addMe(20, Username, myScore, Avatar);
            }
        }

        
		
    }

    /// <summary>
    /// Looks up only the first entry of Scores, because the loop returns after one pass; a null or
    /// empty list does nothing.
    /// </summary>
    public void getTextureFirstFriend()
    {
        if (Scores != null)
        {
            foreach (object scoreEntry in Scores)
            {

                var entry = (Dictionary<string, object>)scoreEntry;
                var user = (Dictionary<string, object>)entry["user"];

                getFriendPhotoProfile(user["id"].ToString());

                return;
            }
        }
    }

    /// <summary>
    /// The three requests run independently, and their callbacks can arrive in any order. The
    /// scores query asks for the score and user fields, with a limit of 20.
    /// </summary>
    public void FBQueryScores()
    {
        //Query the top 20 high scores for the game
        FB.API("/app/scores?fields=score,user.limit(20)", HttpMethod.GET, QueryScoresCallback);
		
        GetFBMyScore();
        GetFBPictureProfile();
    }

    private void QueryScoresCallback(FBResult result)
    {
        FbDebug.Log("ScoresCallback");
        if (result.Error != null)
        {
            FbDebug.Error(result.Error);
            return;
        }

        Debug.Log("Result = " + result.Text);

        // A fresh list replaces the old one on every successful response; on an error the previous
        // Scores stay as they were.
        Scores = new List<object>();

        var scoreList = FBUtil.DeserializeScores(result.Text);

        foreach (object scoreEntry in scoreList)
        {

            var entry = (Dictionary<string, object>)scoreEntry;
            var user = (Dictionary<string, object>)entry["user"];
            string userId = (string)user["id"];

            Debug.Log(FB.UserId);

            if (string.Equals(userId, FB.UserId))
            {
                //Local player info
                int score = getScoreFromEntry(entry);
                FbDebug.Log("Local players score on server is " + score);

                // Written back as text so the later reads of entry["score"] see the normalized
                // value.
                entry["score"] = score.ToString();
                //Get the local score. should be greater than on server
                int localscore = Singleton<CargarBBDD>.Instance.RecuperarScore();
                Debug.Log("ScoreLocal" + localscore);
                Debug.Log("Score Facebook" + score.ToString());
                // When the device holds a higher score, it is submitted and this pass stops.
                // FBSubmitScore calls FBQueryScores again, so the list is rebuilt from the new
                // response instead of being sorted and shown half built.
                if (localscore > score)
                {
                    FBSubmitScore(localscore);
                    return;
                }
            }

            //Adding to ranking -- score
            Scores.Add(entry);

            //Getting each scores avatar from each user
            if (!FriendImages.ContainsKey(userId))
            {
                // The cache key is added only when a 400x400 picture arrives, so a failed request
                // is retried on the next score query.
                FB.API(
                    FBUtil.GetPictureURL(userId, 400, 400, null, true),
                    HttpMethod.GET,
                    pictureResult =>
                    {
                        if (pictureResult.Error != null)
                        {
                            FbDebug.Error(pictureResult.Error);
                        }
                        else
                        {
                            FriendImages.Add(userId, pictureResult.Texture);

                            //Getting the texture of the first friendo for banner usage
                            getTextureFirstFriend();

                        }
                    }
                );
            }
        }
        // Negating CompareTo sorts in descending order: scores 120 and 300 end up as 300, then
        // 120.
        Scores.Sort(((firstobj, secondObj) => -getScoreFromEntry(firstobj).CompareTo(getScoreFromEntry(secondObj))));
        Debug.Log("Scores " + Scores.Count);

        RaiseFBScoresReceived("ScoresCallback");

        //--loading fb scores and friends
        StartCoroutine(LoadRanking());

        getTextureFirstFriend();
    }

    /// <summary>
    /// Expects an entry dictionary with a "score" value; Convert.ToInt32 accepts both the parsed
    /// numeric value and the string form written back in QueryScoresCallback.
    /// </summary>
    private int getScoreFromEntry(object obj)
    {
        var entry = (Dictionary<string, object>)obj;
        return Convert.ToInt32(entry["score"]);
    }

    /// <summary>
    /// Returns null when the user's picture is not cached yet; callers test the result with Unity's
    /// implicit bool conversion.
    /// </summary>
    public Texture getFriendPhotoProfile(string userFriendId)
    {
        Texture picture = null;
        Debug.Log(userFriendId.ToString());
        if (FriendImages.ContainsKey(userFriendId))
        {
            Debug.Log("ContieneUser");
            picture = FriendImages[userFriendId];
        }

        if (!picture)
        {
            Debug.Log("HayTextura");
        }

        return picture;
    }

    public bool userGrantedPermission()
    {
        // An absent key reads as 0, which means the permission was not granted.
        return PlayerPrefs.GetInt("FBPermissionGranted", 0) == 1;
    }

    private void saveUserPermission()
    {
        PlayerPrefs.SetInt("FBPermissionGranted", 1);
        PlayerPrefs.Save();
    }

    private void deleteUserPermission()
    {
        PlayerPrefs.SetInt("FBPermissionGranted", 0);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Static, so the cache is shared by every FacebookManager and lasts for the whole process,
    /// across scene loads.
    /// </summary>
    private static Dictionary<string, Texture> FriendImages = new Dictionary<string, Texture>();
}
