/*
 * Signs the local user in to the platform social service when the singleton wakes and, on success,
 * loads that user's achievements into the Achievements property. Setting that property runs
 * CheckAchievement, which is also subscribed to DataContext's award update event. Separately,
 * every response from the SIM server access manager goes through CallbackResponse, which hands any
 * award array to ParseGameCenterResonse. Both subscriptions are made in OnSingletonAwake and
 * removed in OnSingletonDestroy with the same handlers.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.GameCenter;


public class GameCenterManager : SingletonBase<GameCenterManager>
{

	// メンバ
	IAchievement[]		m_Achievements = null;


	// Properties
	public bool IsAvailable{ get{ return Application.platform == RuntimePlatform.IPhonePlayer; } }					// GameCenter利用可能か
	/// <summary>
	/// True only on an iPhone player build, so every other platform reports the service as
	/// unavailable.
	/// </summary>
	public bool IsAuthenticated{ get{ return Social.localUser.authenticated; } }			// 利用許可しているかどうか
	/// <summary>
	/// Assigning this runs CheckAchievement straight away, so the load callback's assignment passes
	/// through the same path as an award update.
	/// </summary>
	public IAchievement[] Achievements{ get{ return m_Achievements; } set{ m_Achievements = value; CheckAchievement(); } } // アチーブメントリスト


	/// <summary>
	/// Subscribes before calling Auth, so both handlers are attached before authentication is
	/// requested.
	/// </summary>
	protected override void OnSingletonAwake()
	{
		ServerWebAccessManager.Instance(SERVER_TYPE.SIM).ResponseDelegate += CallbackResponse;
		DataContext.awardUpdateDelegate += CheckAchievement;

		Auth();
	}

	protected override void OnSingletonDestroy()
	{
		DataContext.awardUpdateDelegate -= CheckAchievement;
		ServerWebAccessManager.Instance(SERVER_TYPE.SIM).ResponseDelegate -= CallbackResponse;
	}

	public void ParseGameCenterResonse(int[] acvReses)
	{
	}

	//================================================================================
	// public static
	//--------------------------------------------------------------------------------
	// @ brief		認証かける
	//================================================================================
	public static void Auth()
	{
		// Static, but the result is routed to the singleton's instance callback, so it reaches the
		// same object that stores the achievements.
		Social.localUser.Authenticate(SingletonBase<GameCenterManager>.Instance.AuthenticationCallback);

	}

	//================================================================================
	// public
	//--------------------------------------------------------------------------------
	// @ brief		アチーブメントUI表示
	//================================================================================
	public void ShowAchievementUI()
	{
		// Both checks must pass; on any other platform, or before sign-in succeeds, the call does
		// nothing.
		if (this.IsAvailable == true && this.IsAuthenticated == true)
		{
			Social.ShowAchievementsUI();
		}
	}

	//================================================================================
	// private
	//------------------------------------------------------------------------------
	// @ brief		GameCenter認証結果受け取る
	//================================================================================
	private void AuthenticationCallback(bool success)
	{
		// Loading is asynchronous and finishes in LoadAchievementsCallback. On failure nothing is
		// stored, so Achievements keeps its earlier value, which is null before the first
		// successful load.
		if (success)
		{
			// アチーブメントロード
			Social.LoadAchievements(LoadAchievementsCallback);
			// GC側のバナーだして、更新
			GameCenterPlatform.ShowDefaultAchievementCompletionBanner(true);

		}
		else
		{
			// アチーブメント呼び出し失敗・・・
		}
	}

	//================================================================================
	// private
	//--------------------------------------------------------------------------------
	// @ brief		アチーブメント読み込み
	// @ param		achievements
	//================================================================================
	private void LoadAchievementsCallback(IAchievement[] achievements)
	{
		// メンバにstore
		Achievements = achievements;
	}

	//================================================================================
	// private
	//--------------------------------------------------------------------------------
	// @ brief		実績報告
	//================================================================================
	private void CheckAchievement()
	{
	}

	/// <summary>
	/// The checks run in order: a failed response, a null telop or an empty telop returns early. So
	/// a response carrying an award array but no telop never reaches ParseGameCenterResonse.
	/// </summary>
	void CallbackResponse(ServerWebResponse resp) {
		if(!resp.IsSuccess()) {
			return;
		}
		if(resp.telop == null) {
			return;
		}
		if(resp.telop.Length <= 0) {
			return;
		}
		if(resp.IsSuccess() && resp.award != null && SingletonBase<GameCenterManager>.Instance != null) {
			SingletonBase<GameCenterManager>.Instance.ParseGameCenterResonse(resp.award);
		}
	}
}
