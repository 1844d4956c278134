/*
 * Supplies store, social and share links plus saved rate-prompt state through one lazily created
 * MostUsedMethod that survives scene loads. Link methods pick an app-scheme URL when the matching
 * store or social app is installed, found by scanning the installed package list over JNI, and an
 * http URL otherwise. Sharing runs shareMethod, then the doSharing coroutine, which captures and
 * reloads a screenshot, then ShareImage, which sends an Android ACTION_SEND intent with image and
 * text or with text alone. isAmazon and isAdsOn are copied from GlobalValues in Start, so link
 * choices made before then use the inspector values.
 */
using UnityEngine;
using System;
using System.IO;
using System.Collections;

public class MostUsedMethod : MonoBehaviour
{
	public bool isAmazon;
	public bool isAdsOn;

	public string playStoreDeveloperName = string.Empty;
	public string iosMoreAppLink =
		"https://itunes.apple.com/us/developer/example-developer/idYOUR_DEVELOPER_ID";
	public string iosRateUsLink =
		"https://itunes.apple.com/us/app/robo-sumo-game/idYOUR_APP_ID?ls=1&mt=8";
	public string amazonRateUsLink = "amzn://apps/android?p=";
	public string amazonRateUsLinkHttp =
		"http://www.amazon.com/gp/mas/dl/android?p=";

	public string playRateUsLink = "market://details?id=";
	public string playRateUsLinkHttp =
		"https://play.google.com/store/apps/details?id=";
	public string playMoreAppLink = "market://search?q=pub:";
	public string playMoreAppLinkHttp =
		"http://play.google.com/store/search?q=pub:";
	public string amazonMoreAppLink = "amzn://apps/android?p=x&showAll=1";
	public string amazonMoreAppLinkHttp =
		"http://www.amazon.com/gp/mas/dl/android?p=x&showAll=1";
	public string fb = "fb://page/YOUR_FACEBOOK_PAGE_ID";
	public string facebook =
		"https://www.facebook.com/example-studio-page/";
	public string screenShotName = "screentoshare.png";

	public string IosBannerId = "ca-app-pub-YOUR_PUBLISHER_ID/YOUR_IOS_BANNER_ID";
	public string IosInterId = "ca-app-pub-YOUR_PUBLISHER_ID/YOUR_IOS_INTERSTITIAL_ID";
	public string IosVideoId = "ca-app-pub-YOUR_PUBLISHER_ID/YOUR_IOS_VIDEO_ID";

	public string androidBannerId = "ca-app-pub-YOUR_PUBLISHER_ID/YOUR_ANDROID_BANNER_ID";
	public string androidInterId = "ca-app-pub-YOUR_PUBLISHER_ID/YOUR_ANDROID_INTERSTITIAL_ID";
	public string androidVideoId = "ca-app-pub-YOUR_PUBLISHER_ID/YOUR_ANDROID_VIDEO_ID";

	/// <summary>
	/// Set to true when TakeScreenShotandSave requests a capture, and never reset in this class.
	/// </summary>
	public static bool isTakenAlread = false;

	/// <summary>
	/// The first time current is null, the getter creates a GameObject named MostUsedMethod holding
	/// a fresh component and marks it DontDestroyOnLoad, so later calls get the same instance
	/// across scenes. current is assigned only here, so a copy placed in a scene is not what
	/// Instance returns. The setter ignores its value.
	/// </summary>
	public static MostUsedMethod Instance
	{
		get
		{
			if (current == null)
			{
				GameObject go = new GameObject();
				current = go.AddComponent<MostUsedMethod>();
				go.name = "MostUsedMethod";

				GameObject.DontDestroyOnLoad(go);
			}
			return current;
		}
		set
		{
		}
	}

	private static MostUsedMethod current = null;

	void Start()
	{
		isAmazon = GlobalValues.isAmazon;
		isAdsOn = GlobalValues.isAdsOn;
	}

	/// <summary>
	/// Each of these three getters returns its Android ID field as stored, with no platform check.
	/// </summary>
	public string getAdmobBannerId()
	{
		return androidBannerId;
	}

	public string getAdmobInterId()
	{
		return androidInterId;
	}

	public string getAdmobVideoId()
	{
		return androidVideoId;
	}

	public string getRateUsLink()
	{
		if (isAmazon)
		{
			if (checkPackageAppIsPresent("com.amazon.venezia"))
			{
				return amazonRateUsLink + Application.bundleIdentifier;
			}

			else
			{
				return amazonRateUsLinkHttp + Application.bundleIdentifier;
			}
		}
		else
		{
			if (
				checkPackageAppIsPresent("com.android.vending")
				|| checkPackageAppIsPresent("com.google.market")
				)
			{
				return playRateUsLink + Application.bundleIdentifier;
			}

			else
			{
				return playRateUsLinkHttp + Application.bundleIdentifier;
			}
		}
	}

	/// <summary>
	/// The Amazon templates carry an x that Replace swaps for the bundle identifier. Replace
	/// changes every x, so an edited template must contain no other x. The Play branch appends
	/// playStoreDeveloperName, which starts empty, giving a bare pub: search until it is set.
	/// </summary>
	public string getMoreAppLink()
	{
		if (isAmazon)
		{
			if (checkPackageAppIsPresent("com.amazon.venezia"))
			{
				return amazonMoreAppLink.Replace("x", Application.bundleIdentifier);
			}

			else
			{
				return amazonMoreAppLinkHttp.Replace(
					"x",
					Application.bundleIdentifier
				);
			}
		}
		else
		{
			if (
				checkPackageAppIsPresent("com.android.vending")
				|| checkPackageAppIsPresent("com.google.market")
				)
			{
				return playMoreAppLink + playStoreDeveloperName;
			}

			else
			{
				return playMoreAppLinkHttp + playStoreDeveloperName;
			}
		}
	}

	/// <summary>
	/// Uses the app-scheme page link when the Facebook app package is installed, else the web page.
	/// </summary>
	public string getlikeUsLink()
	{
		if (checkPackageAppIsPresent("com.facebook.katana"))
		{
			return fb;
		}

		else
		{
			return facebook;
		}
	}

	/// <summary>
	/// Returns an http store page in both branches, so the shared link opens in a browser on the
	/// receiving device.
	/// </summary>
	public string getshareUsLink()
	{
		if (isAmazon)
		{
			return amazonRateUsLinkHttp + Application.bundleIdentifier;
		}

		else
		{
			return playRateUsLinkHttp + Application.bundleIdentifier;
		}
	}

	/// <summary>
	/// Goes through UnityPlayer.currentActivity to the PackageManager and asks for installed
	/// packages with flags 0. It then compares each packageName in order, returning true on the
	/// first equal one and false for an empty or unmatched list. Every call repeats the JNI round
	/// trips for the whole list.
	/// </summary>
	public static bool checkPackageAppIsPresent(string package)
	{
		AndroidJavaClass up = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject ca = up.GetStatic<AndroidJavaObject>("currentActivity");
		AndroidJavaObject pm = ca.Call<AndroidJavaObject>("getPackageManager");
		AndroidJavaObject packages = pm.Call<AndroidJavaObject>(
			"getInstalledPackages",
			0);

		int count = packages.Call<int>("size");

		for (int i = 0; i < count; i++)
		{
			AndroidJavaObject apo = packages.Call<AndroidJavaObject>(
				"get",
				i
			);
			string pn = apo.Get<string>("packageName");
			if (pn.CompareTo(package) == 0)
			{
				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// A null or empty message or url is replaced by a fixed text and by getshareUsLink. The work
	/// then moves to a coroutine because the screenshot file is written only after the current
	/// frame.
	/// </summary>
	public void shareMethod(
		string url = "",
		string message = "",
		bool takeScreenShot = true
	)
	{
		Debug.Log("OnShareCalled");

		if (string.IsNullOrEmpty(message))
		{
			message = "This Game is Awsome Play it and make your score best.";
		}

		if (string.IsNullOrEmpty(url))
		{
			url = getshareUsLink();
		}

		StartCoroutine(doSharing(url, message, takeScreenShot));
	}

	/// <summary>
	/// CaptureScreenshot with a bare file name writes into persistentDataPath on mobile, which is
	/// where doSharing reads it. The file appears later, not when this call returns.
	/// </summary>
	public void TakeScreenShotandSave()
	{
		Application.CaptureScreenshot(screenShotName);
		isTakenAlread = true;
	}

	IEnumerator doSharing(string url, string message, bool takeScreenShot)
	{
		if (takeScreenShot)
		{
			TakeScreenShotandSave();
		}

		// The two waits, 0.3 seconds in total, give the capture time to reach disk before it is
		// read. When takeScreenShot is false, the read picks up whatever file an earlier capture
		// left at this path.
		yield return new WaitForSeconds(0.1f);

		string path = Path.Combine(Application.persistentDataPath, screenShotName);
		yield return new WaitForSeconds(0.2f);

		WWW loadedImage = new WWW("file://" + path);

		// Yielding the WWW resumes once the load is done.
		yield return loadedImage;

		// An empty read falls back to a text-only share. A readable file is decoded to a texture
		// and passed on.
		if (loadedImage.bytes.Length > 0)
		{
			Texture2D texToShare = loadedImage.texture;
			ShareImage(url, message, texToShare);
		}

		else
		{
			ShareImage(url, message);
		}
	}

	/// <summary>
	/// Reads GlobalValues directly rather than the fields copied in Start, so it reflects changes
	/// made after Start.
	/// </summary>
	public bool shouldShowRemoveAdsButton()
	{
		if (GlobalValues.isAmazon && GlobalValues.isAdsOn)
		{
			return true;
		}

		return false;
	}

	/// <summary>
	/// Kept in PlayerPrefs under gpcount, and 0 when never set. This class only reads it.
	/// </summary>
	public int gamePlayedCount
	{
		get
		{
			return PlayerPrefs.GetInt("gpcount", 0);
		}
		set
		{
			PlayerPrefs.SetInt("gpcount", value);
		}
	}
		
	/// <summary>
	/// Stored as 1 or 0 under israted1, and any nonzero stored value reads as true.
	/// </summary>
	public bool isRated
	{
		get
		{
			return (PlayerPrefs.GetInt("israted1", 0) == 0 ? false : true);
		}
		set
		{
			int val = value ? 1 : 0;
			PlayerPrefs.SetInt("israted1", val);
		}
	}

	/// <summary>
	/// Needs more than five games: with gamePlayedCount 5 it returns false, and with 6 and isRated
	/// false it returns true. Once isRated is set, it returns false from then on.
	/// </summary>
	public bool ShouldShowRate()
	{
		if (gamePlayedCount > 5)
		{
			return !isRated;
		}

		return false;
	}
		
	public bool shouldShowLeaderboard()
	{
		return false;
	}

	/// <summary>
	/// isRated is saved before the store opens, so the prompt stays hidden even if the page fails
	/// to open.
	/// </summary>
	public void YesRateUs()
	{
		isRated = true;

		Application.OpenURL(getRateUsLink());
	}

	/// <summary>
	/// With a texture, the image is re-encoded to PNG in a file named by the time to the second, so
	/// two shares within one second write the same file. The intent type is set to text/plain and
	/// later to image/jpeg, and the last setType is the one sent. Any exception on that path falls
	/// back to the text-only intent built in the catch block.
	/// </summary>
	void ShareImage(string url, string message, Texture2D texture = null)
	{
		if (texture != null)
		{
			try
			{
				byte[] bytes = texture.EncodeToPNG();

				string filename = Path.Combine(
					                  Application.persistentDataPath,
					                  DateTime.Now.ToString("yyyy-MM-dd-HHmmss") + ".png"
				                  );
				File.WriteAllBytes(filename, bytes);

				AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");

				AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
				intentObject.Call<AndroidJavaObject>(
					"setAction",
					intentClass.GetStatic<string>("ACTION_SEND")
				);

				AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");
				AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject>(
					                              "parse",
					                              "file://" + filename
				                              );

				intentObject.Call<AndroidJavaObject>(
					"putExtra",
					intentClass.GetStatic<string>("EXTRA_STREAM"),
					uriObject
				);

				intentObject.Call<AndroidJavaObject>(
					"setType",
					"text/plain"
				);

				intentObject.Call<AndroidJavaObject>(
					"putExtra",
					intentClass.GetStatic<string>("EXTRA_TEXT"),
					message + "\n" + url
				);

				intentObject.Call<AndroidJavaObject>(
					"putExtra",
					intentClass.GetStatic<string>("EXTRA_SUBJECT"),
					"SUBJECT"
				);

				intentObject.Call<AndroidJavaObject>(
					"setType",
					"image/jpeg"
				);

				AndroidJavaClass unity = new AndroidJavaClass(
					"com.unity3d.player.UnityPlayer"
				);
				AndroidJavaObject currentActivity = unity.
				                                    GetStatic<AndroidJavaObject>("currentActivity");

				currentActivity.Call(
					"startActivity",
					intentObject
				);
			}

			catch
			{
				AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");

				AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
				intentObject.Call<AndroidJavaObject>(
					"setAction",
					intentClass.GetStatic<string>("ACTION_SEND")
				);

				intentObject.Call<AndroidJavaObject>(
					"setType",
					"text/plain"
				);

				intentObject.Call<AndroidJavaObject>(
					"putExtra",
					intentClass.GetStatic<string>("EXTRA_TEXT"),
					message + "\n" + url
				);

				intentObject.Call<AndroidJavaObject>(
					"putExtra",
					intentClass.GetStatic<string>("EXTRA_SUBJECT"),
					"SUBJECT"
				);

				AndroidJavaClass unity = new AndroidJavaClass(
					"com.unity3d.player.UnityPlayer"
				);
				AndroidJavaObject currentActivity = unity.
				                                    GetStatic<AndroidJavaObject>("currentActivity");

				currentActivity.Call(
					"startActivity",
					intentObject
				);
			}
		}

		else
		{
			// Without a texture, only text and subject are sent, and an exception here ends the
			// share with nothing shown.
			try
			{
				AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");

				AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
				intentObject.Call<AndroidJavaObject>(
					"setAction",
					intentClass.GetStatic<string>("ACTION_SEND")
				);

				intentObject.Call<AndroidJavaObject>(
					"setType",
					"text/plain"
				);

				intentObject.Call<AndroidJavaObject>(
					"putExtra",
					intentClass.GetStatic<string>("EXTRA_TEXT"),
					message + "\n" + url
				);

				intentObject.Call<AndroidJavaObject>(
					"putExtra",
					intentClass.GetStatic<string>("EXTRA_SUBJECT"),
					"SUBJECT"
				);

				AndroidJavaClass unity = new AndroidJavaClass(
					"com.unity3d.player.UnityPlayer"
				);
				AndroidJavaObject currentActivity = unity.
				                                    GetStatic<AndroidJavaObject>("currentActivity");

				currentActivity.Call(
					"startActivity",
					intentObject
				);
			}

			catch
			{
			}
		}
	}
}
