/*
 * Shows a campaign dialog with a banner, a tweet count message, a details link and a post button.
 * Open first asks the server for the count through the nested ConnectBase subclass. The dialog
 * opens only from the success callback, so a failed request shows nothing. OpenStart splits the
 * param string into a twitter ID and an optional web URL and instantiates the panel in its own UI
 * group. It wires Init to run once the window has opened and the group to be cleared on close.
 */
using System;
using UnityEngine;

public class TwitterCampaignInfo : MonoBehaviour
{
	private class TwitterCampaignConnect : ConnectBase
	{
		/// <summary>
		/// Calls onFinished with the response's t_cont value only on success; a failure invokes
		/// nothing.
		/// </summary>
		public bool GetTweetNum(Action<int> onFinished)
		{
			return base.Request(SnsSNSTweetCountRequest.Create(), delegate(bool success, ServerWebResponse response)
			{
				if (success)
				{
					SnsSNSTweetCountResponse snsSNSTweetCountResponse = response as SnsSNSTweetCountResponse;
					if (onFinished != null)
					{
						onFinished(snsSNSTweetCountResponse.t_cont);
					}
				}
			}, true);
		}
	}

	private const string winPath = "Assets/Design/MenuUI/MenuFlow/MyPage/Prefab/twitter_dialog_campaign.prefab";

	private const string GROUP = "twitter_campaign_info";

	[SerializeField]
	private UIEventListener detailBtn;

	[SerializeField]
	private UIEventListener postBtn;

	[SerializeField]
	private UILabel postBtnTxt;

	[SerializeField]
	private UILabel postInfoTxt;

	[SerializeField]
	private UITexture tex;

	[SerializeField]
	private WindowBase winBase;

	public static void Open(string bannerName, string param, Action okAction)
	{
		TwitterCampaignInfo.GetTweetCount(delegate(int num)
		{
			TwitterCampaignInfo.OpenStart(num, bannerName, param, okAction);
		});
	}

	private static void GetTweetCount(Action<int> OnFinished)
	{
		TwitterCampaignInfo.TwitterCampaignConnect twitterCampaignConnect = new TwitterCampaignInfo.TwitterCampaignConnect();
		twitterCampaignConnect.GetTweetNum(OnFinished);
	}

	private static void OpenStart(int num, string bannerName, string param, Action okAction)
	{
		// param must start with an integer ID, optionally followed by a comma and a URL: "5,x"
		// gives ID 5 and URL x, while "5" gives ID 5 and an empty URL.
		string[] array = param.Split(new char[]
		{
			','
		});
		int twitterID = int.Parse(array[0]);
		string webURL = (array.Length <= 1) ? string.Empty : array[1];
		GameObject gameObject = UIManager.InstantiatePanel("Assets/Design/MenuUI/MenuFlow/MyPage/Prefab/twitter_dialog_campaign.prefab", "twitter_campaign_info");
		if (gameObject != null)
		{
			TwitterCampaignInfo win = gameObject.GetComponent<TwitterCampaignInfo>();
			win.winBase.OpenedDelegate = delegate(WindowBase self)
			{
				win.Init(bannerName, webURL, twitterID, num, okAction);
			};
			win.winBase.ClosedDelegate = delegate(WindowBase self)
			{
				UIManager.ClearGroup("twitter_campaign_info");
			};
			win.winBase.Open(SECommonDef.NONE, true);
		}
	}

	private void Init(string bannerName, string webURL, int twitterID, int postNum, Action okAction)
	{
		// The details button does nothing when no URL was supplied.
		this.detailBtn.onClick = delegate(GameObject self)
		{
			if (string.IsNullOrEmpty(webURL))
			{
				return;
			}
			WebViewWin.Open(Localization.Get("TWITTER_CAM_TITLE"), webURL, null, null);
		};
		this.postBtn.onClick = delegate(GameObject self)
		{
			TwitterPosts.PostMyPageStart(twitterID, null);
		};
		this.postBtnTxt.text = Localization.Get("TWITTER_CAM_BUTTON");
		this.postInfoTxt.text = string.Format(Localization.Get("TWITTER_CAM_MESSAGE"), postNum);
		TextureLoader.Set(this.tex, TextureUtil.Path.BANNER, bannerName, null, false);
	}
}
