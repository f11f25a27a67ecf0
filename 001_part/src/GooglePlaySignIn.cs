/*
 * At Awake, sets up and activates Play Games as the Social platform with debug logging, then signs
 * the local user in and stores the result in UIManager.Show; any exception thrown by the sign-in
 * call is dropped.
 */
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.SocialPlatforms;
public class GooglePlaySignIn : MonoBehaviour {


	public void Awake () {
		
			PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder().Build();
			PlayGamesPlatform.InitializeInstance(config);
			PlayGamesPlatform.DebugLogEnabled = true;
			PlayGamesPlatform.Activate ();
			
		try{
		Social.localUser.Authenticate((bool success) =>
		{ UIManager.Show = success; });
		
		}catch(System.Exception){
			
		}
			
	}
	
		// Update is called once per frame
	void Update () {
		
	}

    private static System.Action<bool> _successEventHandler;
}
