// Stand-in for the Noah SDK (NoahUnity: an ad, offer-wall and reward service). Inert: no banner,
// offer wall, review prompt or reward view is ever shown and nothing is sent anywhere. Every call
// that takes a callback answers it at once with the result FAIL (the service is not there), the
// offer flag is off, and the ID, version and token are empty.
using System.Collections;
using UnityEngine;

namespace NoahUnity
{
	/// <summary>
	/// Each callback runs at once, before the calling method returns, with a new table whose
	/// "result" key holds FAIL's number as text ("2", its place in ResultState), which
	/// ConvertResultState turns back into FAIL, as it does for any defined code, while an undefined
	/// one gives UNDEFINED. Commit also puts the given action ID under "action_id" (empty for
	/// null), and Instance makes one shared object on first use.
	/// </summary>
	public interface NoahHandlerInterface
	{
	}

	public class NoahPlugin
	{
		public delegate void ConnectCallback(Hashtable hashTable);
		public delegate void CommitCallback(Hashtable hashTable);
		public delegate void ShowBannerViewCallback(Hashtable hashTable);
		public delegate void OfferCallback(Hashtable hashTable);
		public delegate void GetRewardViewCallback(Hashtable hashTable);
		public delegate void GUIDCallback(Hashtable hashTable);
		public delegate void ReviewCallback(Hashtable hashTable);
		public delegate void DeleteCallback(Hashtable hashTable);
	}

	public class Noah
	{
		public enum ResultState
		{
			UNDEFINED,
			SUCCESS,
			FAIL,
			COMPLETELY,
			ACTION_COMPLETED,
			NGWORD,
			NO_BALANCE,
			OPEN_SUCCESS,
			OPEN_FAIL,
			SELECT_NO_CHOICES,
			CATEGORY_NOT_FOUND,
			FORMAT_IS_NOT_SUPPORTED,
			INCORRECT_SECRET_KEY,
			Unfinished,
			Success,
			HoursError,
			BannerAlreadyExist,
			ReviewOK,
		}

		public enum Orientation
		{
			Portrait,
			ReversePortrait,
			AutoRotationPortrait,
			Landscape,
			ReverseLandscape,
			AutoRotationLandscape,
			AutoRotation,
		}

		public enum BannerSize
		{
			ADVIEW_320x50,
			ADVIEW_320x100,
			ADVIEW_320x180,
			ADVIEW_g320x100,
			ADVIEW_g320x180,
		}

		public enum BannerEffect
		{
			TopCenter,
			BottomCenter,
		}

		public enum RewardEffect
		{
			UpTop,
		}

		private static Noah instance;

		public static Noah Instance
		{
			get
			{
				if (instance == null)
				{
					instance = new Noah();
				}
				return instance;
			}
		}

		public static ResultState ConvertResultState(int code)
		{
			if (System.Enum.IsDefined(typeof(ResultState), code))
			{
				return (ResultState)code;
			}
			return ResultState.UNDEFINED;
		}

		public void Connect(string consumerKey, string secretKey, string actionId, NoahPlugin.ConnectCallback connectCallback, NoahPlugin.CommitCallback commitCallback)
		{
			if (connectCallback != null)
			{
				connectCallback(Failed());
			}
		}

		public void Commit(string actionId, NoahPlugin.CommitCallback callback)
		{
			if (callback != null)
			{
				Hashtable result = Failed();
				result["action_id"] = actionId ?? string.Empty;
				callback(result);
			}
		}

		public void ShowBannerView(BannerSize size, int x, int y, NoahPlugin.ShowBannerViewCallback callback)
		{
			if (callback != null)
			{
				callback(Failed());
			}
		}

		public void Offer(string guid, Orientation orientation, NoahPlugin.OfferCallback callback)
		{
			if (callback != null)
			{
				callback(Failed());
			}
		}

		public void GetRewardView(int x, int y, NoahPlugin.GetRewardViewCallback callback)
		{
			if (callback != null)
			{
				callback(Failed());
			}
		}

		public void SetGUID(string guid, NoahPlugin.GUIDCallback callback)
		{
			if (callback != null)
			{
				callback(Failed());
			}
		}

		public void Review(NoahPlugin.ReviewCallback callback)
		{
			if (callback != null)
			{
				callback(Failed());
			}
		}

		public void Delete(NoahPlugin.DeleteCallback callback)
		{
			if (callback != null)
			{
				callback(Failed());
			}
		}

		/// <summary>The size in pixels that the banner size names.</summary>
		public Vector2 GetBannerSize(BannerSize size)
		{
			switch (size)
			{
				case BannerSize.ADVIEW_320x100:
				case BannerSize.ADVIEW_g320x100:
					return new Vector2(320, 100);
				case BannerSize.ADVIEW_320x180:
				case BannerSize.ADVIEW_g320x180:
					return new Vector2(320, 180);
			}
			return new Vector2(320, 50);
		}

		public bool GetOfferFlag()
		{
			return false;
		}

		public string GetNoahID()
		{
			return string.Empty;
		}

		public string GetVersion()
		{
			return string.Empty;
		}

		public string GetCheckToken()
		{
			return string.Empty;
		}

		public void SetBannerEffect(BannerEffect effect)
		{
		}

		public void SetRewardEffect(RewardEffect effect)
		{
		}

		public void SetDebugMode(bool isDebug)
		{
		}

		public void CloseBanner()
		{
		}

		public void AdAlert()
		{
		}

		public void Suspend()
		{
		}

		public void Resume()
		{
		}

		public void Close()
		{
		}

		private static Hashtable Failed()
		{
			Hashtable result = new Hashtable();
			result["result"] = ((int)ResultState.FAIL).ToString();
			return result;
		}
	}
}
