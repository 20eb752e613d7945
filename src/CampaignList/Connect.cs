/*
 * Wraps two server requests, the campaign list and the contents status, on top of
 * ConnectBase.Request. Each request method stores the caller's callback only when Request accepts
 * the call. The matching finish handler caches the typed response on success, then calls and
 * clears that callback so it runs once per request. A failed or mistyped response leaves the
 * earlier cached value in place for the properties.
 */
using System;
using CampaignList;

namespace CampaignList
{
	public class Connect : ConnectBase
	{
		private Action<bool> m_onFinishedRequestGameCampaignGetList;

		private GameCampaignGetListResponse m_responseGameCampaignGetList;

		private Action<bool> m_onFinishedRequestGameContentsStatus;

		private GameContentsStatusResponse m_responseGameContentsStatus;

		public GameCampaignGetListResponse ResponseGameCampaignGetList
		{
			get
			{
				return this.m_responseGameCampaignGetList;
			}
		}

		public GameContentsStatusResponse ResponseGameContentsStatus
		{
			get
			{
				return this.m_responseGameContentsStatus;
			}
		}

		/// <summary>
		/// Returns false without storing onFinished_ when the request is not accepted, so the
		/// callback is never called in that case.
		/// </summary>
		public bool RequestGameCampaignGetList(Action<bool> onFinished_)
		{
			bool flag = base.Request(GameCampaignGetListRequest.Create(), new Action<bool, ServerWebResponse>(this.OnFinishedRequestGameCampaignGetList), true);
			if (flag)
			{
				this.m_onFinishedRequestGameCampaignGetList = onFinished_;
			}
			return flag;
		}

		public bool RequestGameContentsStatus(Action<bool> onFinished_)
		{
			bool flag = base.Request(GameContentsStatusRequest.Create(), new Action<bool, ServerWebResponse>(this.OnFinishedRequestGameContentsStatus), true);
			if (flag)
			{
				this.m_onFinishedRequestGameContentsStatus = onFinished_;
			}
			return flag;
		}

		/// <summary>
		/// Passes isSuccess_ to the callback even when the response is not a
		/// GameCampaignGetListResponse; in that case the property keeps its earlier value. The
		/// contents-status handler below follows the same pattern.
		/// </summary>
		private void OnFinishedRequestGameCampaignGetList(bool isSuccess_, ServerWebResponse response_)
		{
			if (isSuccess_)
			{
				GameCampaignGetListResponse gameCampaignGetListResponse = response_ as GameCampaignGetListResponse;
				if (gameCampaignGetListResponse != null)
				{
					this.m_responseGameCampaignGetList = gameCampaignGetListResponse;
				}
			}
			if (this.m_onFinishedRequestGameCampaignGetList != null)
			{
				this.m_onFinishedRequestGameCampaignGetList(isSuccess_);
				this.m_onFinishedRequestGameCampaignGetList = null;
			}
		}

		private void OnFinishedRequestGameContentsStatus(bool isSuccess_, ServerWebResponse response_)
		{
			if (isSuccess_)
			{
				GameContentsStatusResponse gameContentsStatusResponse = response_ as GameContentsStatusResponse;
				if (gameContentsStatusResponse != null)
				{
					this.m_responseGameContentsStatus = gameContentsStatusResponse;
				}
			}
			if (this.m_onFinishedRequestGameContentsStatus != null)
			{
				this.m_onFinishedRequestGameContentsStatus(isSuccess_);
				this.m_onFinishedRequestGameContentsStatus = null;
			}
		}
	}
}
