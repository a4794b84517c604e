/*
 * Posts an image to the logged-in Facebook user's photos with a caption picked by the saved
 * "Language" value. ShareRank and ShareStretch check the access token for publish_actions and
 * either start their upload coroutine at once or request the permission, letting AuthCallback or
 * AuthCallbackTwo start it after login. TakeScreenShot captures the screen and uses the stored
 * percent, while Sharetappa uploads a texture from PointsScript with level and length figures.
 * Both report to Callback.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using System.Collections.Generic;
using UnityEngine.UI;
using System.Linq;

using Facebook.Unity;

public class ShareFBScript : MonoBehaviour {

	/// <summary>
	/// Set by ShareRank and read by TakeScreenShot once the upload starts.
	/// </summary>
	private string percent;

	/// <summary>
	/// PNG-encoded for upload: filled from PointsScript in ShareStretch, or replaced by a screen
	/// capture in TakeScreenShot.
	/// </summary>
	public Texture2D text;

	void AuthCallback(ILoginResult result) {
		// Tests the SDK's login state, not the result, so the upload starts whenever a user is
		// logged in after the prompt; AuthCallbackTwo does the same for Sharetappa.
		if (FB.IsLoggedIn) {
			AccessToken aToken = AccessToken.CurrentAccessToken;
			Debug.Log(aToken.UserId);
			foreach (string perm in aToken.Permissions) {
				Debug.Log(perm);
			}
			StartCoroutine(TakeScreenShot());
		} else {
			Debug.Log("User cancelled login");
		}
	}

	void AuthCallbackTwo(ILoginResult result) {
		if (FB.IsLoggedIn) {
			AccessToken aToken = AccessToken.CurrentAccessToken;
			Debug.Log(aToken.UserId);
			foreach (string perm in aToken.Permissions) {
				Debug.Log(perm);
			}
			StartCoroutine(Sharetappa());
		} else {
			Debug.Log("User cancelled login");
		}
	}

	public void ShareRank(string level){
		percent = level;

		if(AccessToken.CurrentAccessToken.Permissions.Contains("publish_actions")){
			Debug.Log ("have publish actions");
			StartCoroutine(TakeScreenShot());
		}else{
			Debug.Log ("no publish actions");
			List<string> permissions = new List<string>();
			permissions.Add("publish_actions");
			FB.LogInWithPublishPermissions(permissions, AuthCallback);
		}
	}

	public void ShareStretch() {
		text = PointsScript.instance.giveTexture();

		// A missing token also leads to the permission prompt rather than a null access.
		if(AccessToken.CurrentAccessToken != null && AccessToken.CurrentAccessToken.Permissions.Contains("publish_actions")){
			Debug.Log ("have publish actions");
			StartCoroutine(Sharetappa());
		}else{
			Debug.Log ("no publish actions");
			List<string> permissions = new List<string>();
			permissions.Add("publish_actions");
			FB.LogInWithPublishPermissions(permissions, AuthCallbackTwo);
		}
	}

	IEnumerator Sharetappa() {
		yield return new WaitForEndOfFrame();
		byte[] screenshot = text.EncodeToPNG();
		var wwwForm = new WWWForm();
		wwwForm.AddBinaryData("image", screenshot, "share_image");
		// Values 1 to 4 each add a localized caption; any other value uploads the image without a
		// message.
		if(PlayerPrefs.GetInt("Language") == 1){
			// Level is the build index minus 13, so index 15 gives 2; length is venypituusfloat /
			// 100 in "#.##" form, so 1250 gives "12.5" and 50 gives ".5" with no leading zero.
			wwwForm.AddField("message", "Who else can Grab the Bottle on level " + (SceneManager.GetActiveScene().buildIndex-13).ToString() + " in "+ (GameObject.FindGameObjectWithTag("Player").GetComponent<RollBackPositions>().venypituusfloat/100).ToString("#.##") +" meters? #Grab_the_Bottle");
		}else if(PlayerPrefs.GetInt("Language") == 2){
			wwwForm.AddField("message", "谁能以" + (GameObject.FindGameObjectWithTag("Player").GetComponent<RollBackPositions>().venypituusfloat/100).ToString("#.##") +"米的成绩通过第" + (SceneManager.GetActiveScene().buildIndex-13).ToString() + "关呢？ #神偷妙手");
		}else if(PlayerPrefs.GetInt("Language") == 3){
			wwwForm.AddField("message", "誰能以" + (GameObject.FindGameObjectWithTag("Player").GetComponent<RollBackPositions>().venypituusfloat/100).ToString("#.##") +"米的成績通過第" + (SceneManager.GetActiveScene().buildIndex-13).ToString() + "關呢？ #神偷妙手");
		}else if(PlayerPrefs.GetInt("Language") == 4){
			wwwForm.AddField("message", "あなたも" +(SceneManager.GetActiveScene().buildIndex-13).ToString() + "ステージの" + (GameObject.FindGameObjectWithTag("Player").GetComponent<RollBackPositions>().venypituusfloat/100).ToString("#.##") + "メートルにわたってボトルをつかめるかな？#GrabTheBottle");
		}
		FB.API ("me/photos", HttpMethod.POST, Callback, wwwForm);
	}

	IEnumerator TakeScreenShot() {
		// The half-second pause comes first; ReadPixels then runs after the frame is rendered, so
		// it copies the finished image.
		yield return new WaitForSeconds(.5f);
		yield return new WaitForEndOfFrame();
		int width = Screen.width;
		int height = Screen.height;

		text = new Texture2D(width, height, TextureFormat.RGB24, false);
		text.ReadPixels(new Rect(0, 0, width, height), 0, 0);
		text.Apply();
		byte[] screenshot = text.EncodeToPNG();
		var wwwForm = new WWWForm();
		wwwForm.AddBinaryData("image", screenshot, "share_image");
			if(PlayerPrefs.GetInt("Language") == 1){
				// Exact string match: only "100%" picks the full-completion caption; anything else
				// is inserted into the challenge text.
				if(percent == "100%"){
					wwwForm.AddField("message", "I have completed 100% of Grab the Bottle! Can you do the same? #Grab_the_Bottle");
				}else{
					wwwForm.AddField("message", "I have completed " + percent + " of Grab the Bottle, can you beat me? #Grab_the_Bottle");
				}
			}else if(PlayerPrefs.GetInt("Language") == 2){
				if(percent=="100%"){
					wwwForm.AddField("message", "我已经通过了“神偷妙手”全部关卡，你也能做到吗？#神偷妙手");
				}else{
					wwwForm.AddField("message", "我已经通过了神偷妙手" + percent + "的关卡了，你能打败我么？ #神偷妙手");
				}
			}else if(PlayerPrefs.GetInt("Language") == 3) {
				if(percent=="100%"){
					wwwForm.AddField("message", "我已經通過了“神偷秒手”全部關卡，你也能做到嗎？#神偷妙手");
				}else{
					wwwForm.AddField("message", "我已經通過了神偷秒手" + percent + "的關卡了，你能打敗我麼？ #神偷妙手");
				}
			}else if(PlayerPrefs.GetInt("Language") == 4){
				if(percent=="100%"){
					wwwForm.AddField("message", "Grab the Bottleは全てクリアできた！マネできるかな？#GrabTheBottle");
				}else{
					wwwForm.AddField("message", "Grab the Bottleの" + percent + "がクリアできた！私に勝てるかな？　#GrabTheBottle");
				}
			}
		FB.API ("me/photos", HttpMethod.POST, Callback, wwwForm);
	}

	/// <summary>
	/// Handles both uploads; only an error changes the Successtext label, and values outside 1 to 4
	/// leave its text as it was, but the popup animation runs either way.
	/// </summary>
	void Callback(IGraphResult result) {
		if (result.Error != null) {
			print(result.Error);
			GameObject.Find("Successtext").GetComponent<LevelSelectTextScript>().enabled = false;
			if(PlayerPrefs.GetInt("Language") == 1){
				GameObject.Find("Successtext").GetComponent<Text>().text = "An error occured!";
			}else if(PlayerPrefs.GetInt("Language") == 2){
				GameObject.Find("Successtext").GetComponent<Text>().text = "发生错误";
			}else if(PlayerPrefs.GetInt("Language") == 3){
				GameObject.Find("Successtext").GetComponent<Text>().text = "發生錯誤";
			}else if(PlayerPrefs.GetInt("Language") == 4){
				GameObject.Find("Successtext").GetComponent<Text>().text = "エラーが発生しました";
			}
		} else if (result.Error == null) {
		}
		// Outside Ranking the popup is renamed "Poppaa2" first, so the lookup below finds it by
		// that name.
		if(SceneManager.GetActiveScene().name != "Ranking"){
			if(GameObject.Find("Poppaa")){
				GameObject.Find("Poppaa").name = "Poppaa2";
			}
		}
		if(SceneManager.GetActiveScene().name == "Ranking"){
			GameObject.Find("Poppaa").GetComponent<Animator>().SetTrigger("getu");
		}else{
			GameObject.Find("Poppaa2").GetComponent<Animator>().SetTrigger("getu");
		}
	}



	private void ShareCallback (IGraphResult result) {
		if (result.Cancelled || !string.IsNullOrEmpty(result.Error) ) {
			Debug.Log("Error: " + result.Error);
		}
		GameObject.Find("Scripts").GetComponent<RankingManager>().restartthis();
	}
}
