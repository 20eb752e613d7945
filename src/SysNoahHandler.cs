/*
 * Receives Noah SDK callbacks as JSON strings, decodes each one into a Hashtable, reads its
 * "result" code and converts it to a ResultState. Connect, commit, delete, GUID, banner view,
 * review, reward view, offer and widget results go to the matching public delegate when one is
 * subscribed. Get-point, purchased, used-point and shop results are decoded and classified, but
 * nothing is forwarded. The switch blocks on each result take no action, so only the delegate
 * calls change behaviour. The fifteen-minute notice is relayed through an Action.
 */
using System;
using System.Collections;

public class SysNoahHandler : SingletonBase<SysNoahHandler> , NoahUnity.NoahHandlerInterface
{
	/// <summary>
	/// Invoked by On15minutes only when it is non-null.
	/// </summary>
	public Action On15minutesPaased;

	/// <summary>
	/// Each delegate is a public field raised by the matching callback method. Assigning with =
	/// replaces every earlier subscriber, while += adds another one.
	/// </summary>
	public OnHandlerCompleted OnConnectCompleted;
	public OnHandlerCompleted OnCommitCompleted;
	public OnHandlerCompleted OnBannerViewCompleted;
	public OnHandlerCompleted OnReviewCompleted;
	public OnHandlerCompleted OnSetGUIDCompleted;

	/// <summary>
	/// OnRewardCompleted is raised from Callback_RewardView.
	/// </summary>
	public OnHandlerCompleted OnOfferCompleted;
	public OnHandlerCompleted OnRewardCompleted;
	public OnHandlerCompleted OnDeleteCompleted;
	public OnHandlerCompleted OnWidgetCompleted;

	/// <summary>
	/// The message carries action_id for commit results and string.Empty for every other callback
	/// here.
	/// </summary>
	public delegate void OnHandlerCompleted(NoahUnity.Noah.ResultState result, string message);

	public void On15minutes()
	{
		if (On15minutesPaased != null)
		{
			On15minutesPaased();
		}
	}

	public void OnCommit(string arg)
	{
		// The cast uses as, so a payload that does not decode to a Hashtable arrives as null and
		// Callback_Commit returns early.
		Hashtable hashTable = NewJSON.JsonDecode(arg) as Hashtable;
        Callback_Commit(hashTable);
	}
    /// <summary>
    /// Public, so a table that is already decoded can be passed in directly without the JSON step.
    /// </summary>
    public void Callback_Commit(Hashtable hashTable)
    {
        if (hashTable == null)
        {
            return;
        }
        // Both keys must be present, because a missing key gives null from the Hashtable indexer
        // and ToString then throws.
        string arg   = hashTable["result"].ToString();
        string arg_2 = hashTable["action_id"].ToString();
        // The result goes through ToString and then int.Parse, so a stored 3 becomes "3" and then
        // 3. Text that is not an integer makes int.Parse throw before any delegate is raised.
        switch (NoahUnity.Noah.ConvertResultState(int.Parse(arg)))
        {
            case NoahUnity.Noah.ResultState.SUCCESS:
                break;
            case NoahUnity.Noah.ResultState.FAIL:
                break;
            case NoahUnity.Noah.ResultState.COMPLETELY:
                break;
            case NoahUnity.Noah.ResultState.ACTION_COMPLETED:
                break;
        }
        // The code is converted a second time for the delegate, and action_id is passed as the
        // message.
        if (OnCommitCompleted != null)
        {
            OnCommitCompleted(NoahUnity.Noah.ConvertResultState(int.Parse(arg)), arg_2);
        }
    }

	public void OnConnect(string arg)
	{
		Hashtable hashTable = NewJSON.JsonDecode(arg) as Hashtable;
        // Same decode-then-handle split as commit; a null table stops in Callback_Connect.
        Callback_Connect(hashTable);
	}
    public void Callback_Connect(Hashtable hashTable)
    {
        if (hashTable == null)
        {
            return;
        }
        string arg = hashTable["result"].ToString();
        switch (NoahUnity.Noah.ConvertResultState(int.Parse(arg)))
        {
            case NoahUnity.Noah.ResultState.SUCCESS:
                break;
            case NoahUnity.Noah.ResultState.FAIL:
                break;
            case NoahUnity.Noah.ResultState.COMPLETELY:
                break;
        }
        // Connect outcomes of every state, including ones the switch does not list, reach
        // OnConnectCompleted.
        if (OnConnectCompleted != null)
        {
            OnConnectCompleted(NoahUnity.Noah.ConvertResultState(int.Parse(arg)), string.Empty);
        }
    }


	public void OnDelete(string arg)
	{
		Hashtable hashTable = NewJSON.JsonDecode(arg) as Hashtable;
        Callback_Delete(hashTable);
	}
    public void Callback_Delete(Hashtable hashTable)
    {
        if (hashTable == null)
        {
            return;
        }
        // As elsewhere, a missing "result" key throws in ToString, and a non-numeric one throws in
        // int.Parse.
        string arg = hashTable["result"].ToString();
        switch (NoahUnity.Noah.ConvertResultState(int.Parse(arg)))
        {
            case NoahUnity.Noah.ResultState.SUCCESS:
                break;
            case NoahUnity.Noah.ResultState.FAIL:
                break;
            case NoahUnity.Noah.ResultState.COMPLETELY:
                break;
        }
        // Delete outcomes are forwarded with an empty message.
        if (OnDeleteCompleted != null)
        {
            OnDeleteCompleted(NoahUnity.Noah.ConvertResultState(int.Parse(arg)), string.Empty);
        }
    }

	/// <summary>
	/// Decodes and classifies the result but raises no delegate, so get-point outcomes stay inside
	/// this method.
	/// </summary>
	public void OnGetPoint(string arg)
	{
		Hashtable hashTable = NewJSON.JsonDecode(arg) as Hashtable;
		if (hashTable == null)
		{
			return;
		}
		string result = hashTable["result"].ToString();
		switch (NoahUnity.Noah.ConvertResultState(int.Parse(result)))
		{
		case NoahUnity.Noah.ResultState.SUCCESS:
			break;
		case NoahUnity.Noah.ResultState.FAIL:
			break;
		case NoahUnity.Noah.ResultState.COMPLETELY:
			break;
		}
    }

	public void OnGUID(string arg)
	{
		Hashtable hashTable = NewJSON.JsonDecode(arg) as Hashtable;
        Callback_GUID(hashTable);
    }
    /// <summary>
    /// The facade's GUID step waits on this path; a null table returns without raising
    /// OnSetGUIDCompleted, so no completion is reported for it.
    /// </summary>
    public void Callback_GUID(Hashtable hashTable)
    {
        if (hashTable == null)
        {
            return;
        }
        string arg = hashTable["result"].ToString();
        switch (NoahUnity.Noah.ConvertResultState(int.Parse(arg)))
        {
            case NoahUnity.Noah.ResultState.SUCCESS:
                break;
            case NoahUnity.Noah.ResultState.FAIL:
                break;
            case NoahUnity.Noah.ResultState.COMPLETELY:
                break;
        }
        if (OnSetGUIDCompleted != null)
        {
            OnSetGUIDCompleted(NoahUnity.Noah.ConvertResultState(int.Parse(arg)), string.Empty);
        }
    }

	/// <summary>
	/// Purchase results are parsed but not forwarded anywhere.
	/// </summary>
	public void OnPurchased(string arg)
	{
		Hashtable hashTable = NewJSON.JsonDecode(arg) as Hashtable;
		if (hashTable == null)
		{
			return;
		}
		string result = hashTable["result"].ToString();
		switch (NoahUnity.Noah.ConvertResultState(int.Parse(result)))
		{
		case NoahUnity.Noah.ResultState.SUCCESS:
			break;
		case NoahUnity.Noah.ResultState.FAIL:
			break;
		case NoahUnity.Noah.ResultState.COMPLETELY:
			break;
		}
	}

	public void OnBannerClickOfferUnity(string arg)
	{
	}

	public void OnWidgetOpenUnity(string arg)
	{
	}

	/// <summary>
	/// Separates secret-key and balance failures in the switch, but like OnGetPoint it forwards
	/// nothing.
	/// </summary>
	public void OnUsedPoint(string arg)
	{
		Hashtable hashTable = NewJSON.JsonDecode(arg) as Hashtable;
		if (hashTable == null)
		{
			return;
		}
		string result = hashTable["result"].ToString();
		switch (NoahUnity.Noah.ConvertResultState(int.Parse(result)))
		{
		case NoahUnity.Noah.ResultState.SUCCESS:
			break;
		case NoahUnity.Noah.ResultState.FAIL:
			break;
		case NoahUnity.Noah.ResultState.COMPLETELY:
			break;
		case NoahUnity.Noah.ResultState.INCORRECT_SECRET_KEY:
			break;
		case NoahUnity.Noah.ResultState.NO_BALANCE:
			break;
		}
	}

	public void OnBannerView(string arg)
	{
		Hashtable hashTable = NewJSON.JsonDecode(arg) as Hashtable;
        Callback_BannerView(hashTable);
    }
    /// <summary>
    /// Besides the usual three states, banner results can report open success, open failure or an
    /// unsupported format, and all of them are forwarded unchanged.
    /// </summary>
    public void Callback_BannerView(Hashtable hashTable)
    {
        if (hashTable == null)
        {
            return;
        }
        string arg = hashTable["result"].ToString();

        switch (NoahUnity.Noah.ConvertResultState(int.Parse(arg)))
        {
            case NoahUnity.Noah.ResultState.SUCCESS:
                break;
            case NoahUnity.Noah.ResultState.FAIL:
                break;
            case NoahUnity.Noah.ResultState.COMPLETELY:
                break;
            case NoahUnity.Noah.ResultState.FORMAT_IS_NOT_SUPPORTED:
                break;
            case NoahUnity.Noah.ResultState.OPEN_SUCCESS:
                break;
            case NoahUnity.Noah.ResultState.OPEN_FAIL:
                break;
        }
        if (OnBannerViewCompleted != null)
        {
            OnBannerViewCompleted(NoahUnity.Noah.ConvertResultState(int.Parse(arg)), string.Empty);
        }
    }


	public void OnReview(string arg)
	{
		Hashtable hashTable = NewJSON.JsonDecode(arg) as Hashtable;
        Callback_Review(hashTable);
	}
    /// <summary>
    /// Review results may also report a missing category or no selection; each is passed to
    /// OnReviewCompleted with an empty message.
    /// </summary>
    public void Callback_Review(Hashtable hashTable)
    {
        if (hashTable == null)
        {
            return;
        }
        string arg = hashTable["result"].ToString();
        switch (NoahUnity.Noah.ConvertResultState(int.Parse(arg)))
        {
            case NoahUnity.Noah.ResultState.SUCCESS:
                break;
            case NoahUnity.Noah.ResultState.FAIL:
                break;
            case NoahUnity.Noah.ResultState.COMPLETELY:
                break;
            case NoahUnity.Noah.ResultState.CATEGORY_NOT_FOUND:
                break;
            case NoahUnity.Noah.ResultState.SELECT_NO_CHOICES:
                break;
        }
        if (OnReviewCompleted != null)
        {
            OnReviewCompleted(NoahUnity.Noah.ConvertResultState(int.Parse(arg)), string.Empty);
        }
    }

	public void OnRewardView(string arg)
	{
		// Decoding failures give null here and end silently in Callback_RewardView.
		Hashtable hashTable = NewJSON.JsonDecode(arg) as Hashtable;
        Callback_RewardView(hashTable);
	}
    /// <summary>
    /// Reward-view results are raised on OnRewardCompleted with an empty message.
    /// </summary>
    public void Callback_RewardView(Hashtable hashTable)
    {
        if (hashTable == null)
        {
            return;
        }
        string arg = hashTable["result"].ToString();
        switch (NoahUnity.Noah.ConvertResultState(int.Parse(arg)))
        {
            case NoahUnity.Noah.ResultState.SUCCESS:
                break;
            case NoahUnity.Noah.ResultState.FAIL:
                break;
            case NoahUnity.Noah.ResultState.COMPLETELY:
                break;
        }
        if (OnRewardCompleted != null)
        {
            OnRewardCompleted(NoahUnity.Noah.ConvertResultState(int.Parse(arg)), string.Empty);
        }
    }

	public void OnOffer(string arg)
	{
		Hashtable hashTable = NewJSON.JsonDecode(arg) as Hashtable;
        Callback_Offer(hashTable);
	}
    /// <summary>
    /// Offer outcomes are forwarded whatever their state, not only the COMPLETELY and UNDEFINED
    /// cases listed.
    /// </summary>
    public void Callback_Offer(Hashtable hashTable)
    {
        if (hashTable == null)
        {
            return;
        }
        string arg = hashTable["result"].ToString();
        switch (NoahUnity.Noah.ConvertResultState(int.Parse(arg)))
        {
            case NoahUnity.Noah.ResultState.COMPLETELY:
                break;
            case NoahUnity.Noah.ResultState.UNDEFINED:
                break;
        }
        if (OnOfferCompleted != null)
        {
            OnOfferCompleted(NoahUnity.Noah.ConvertResultState(int.Parse(arg)), string.Empty);
        }
    }

	/// <summary>
	/// Shop results are decoded and classified only, with no delegate raised.
	/// </summary>
	public void OnShop(string arg)
	{
		Hashtable hashTable = NewJSON.JsonDecode(arg) as Hashtable;
		if (hashTable == null)
		{
			return;
		}
		string result = hashTable["result"].ToString();
		switch (NoahUnity.Noah.ConvertResultState(int.Parse(result)))
		{
		case NoahUnity.Noah.ResultState.COMPLETELY:
			break;
		case NoahUnity.Noah.ResultState.UNDEFINED:
			break;
		}
	}

	public void NoahBannerWallViewControllerDidFnish(string arg)
	{
	}

	public void NoahOfferViewControllerDidDisappear(string arg)
	{
	}

	/// <summary>
	/// Decoding and forwarding are done in one method here, with no separate callback entry point
	/// that takes a decoded table.
	/// </summary>
	public void OnWidget(string arg)
	{
		Hashtable hashTable = NewJSON.JsonDecode(arg) as Hashtable;
		if (hashTable == null)
		{
			return;
		}
		string str = hashTable["result"].ToString();
		switch (NoahUnity.Noah.ConvertResultState(int.Parse(str)))
		{
		case NoahUnity.Noah.ResultState.COMPLETELY:
			break;
		case NoahUnity.Noah.ResultState.UNDEFINED:
			break;
		case NoahUnity.Noah.ResultState.SUCCESS:
			break;
		}
		// Widget results reach OnWidgetCompleted with an empty message, like the other non-commit
		// callbacks.
		if (OnWidgetCompleted != null)
		{
			OnWidgetCompleted(NoahUnity.Noah.ConvertResultState(int.Parse(str)), string.Empty);
		}
	}
}
