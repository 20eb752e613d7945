/*
 * Shows the app-review dialog either after a mission step or at most once per build version. Both
 * paths store the build version in SaveContext and set the OnReviewEnd handler, which runs when
 * the dialog reports back.
 */
using UnityEngine;

public class ReviewDialogManager : SingletonBase< ReviewDialogManager >
{
	delegate void VoidHandle(string btn_index);
	
	VoidHandle OnReviewEnd;

	public void ShowReview_AtClearQuest(System.Action okDlgt) {
		// The version is stored before the dialog opens, so the once-per-version path will not
		// show it again for this build.
		SaveContext.ReviewPopupVersion = BundleVersion.GetBuildVersion();
		NewReviewDialogMission (okDlgt);
	}
	
	public void ShowReview_OnceCurrentVersion(bool isShowReviewDialog) {
		// A matching stored version means the dialog has already been handled for this build, and
		// the call does nothing.
		if (SaveContext.ReviewPopupVersion != BundleVersion.GetBuildVersion()) {
			SaveContext.ReviewPopupVersion = BundleVersion.GetBuildVersion();
			if (isShowReviewDialog) {
				NewReviewDialog (null);
			} else {
				Debug.Log("review flg is none");
			}
		}
	}
	
	/// <summary>
	/// This method's name is the one passed to AppReviewDialog.Init, so the dialog's result arrives
	/// here by that name; renaming it breaks the link. The button status is ignored by both
	/// handlers.
	/// </summary>
	public void OnAppReviewComplete(string button_status) {
		if (OnReviewEnd != null) OnReviewEnd(button_status);
	}
	
	void NewReviewDialogMission(System.Action okDlgt) {
		OnReviewEnd = delegate(string btn_index) {
			Debug.Log("review end");
			
			if (okDlgt != null) okDlgt();
			
		};
		// The dialog opens only inside the callback of VariousMission, with the mission-specific
		// text keys.
		MissionDataManager.Inst.VariousMission (102, () => {
			AppReviewDialog.Init("ReviewDialog", "OnAppReviewComplete");
			AppReviewDialog.Open(Localization.Get("MISSION_REVIEW_DIALOG_TITLE"), Localization.Get("MISSION_REVIEW_DIALOG_MESSAGE"),
			                     Localization.Get("MISSION_REVIEW_DIALOG_OK"), Localization.Get("MISSION_REVIEW_DIALOG_CANCEL"), 
			                     Localization.Get("MISSION_REVIEW_DIALOG_ANDROID_URL"));
		});

	}
	void NewReviewDialog(System.Action okDlgt) {
		OnReviewEnd = delegate(string btn_index) {
			Debug.Log("review end");
			
			if (okDlgt != null) okDlgt();
			
		};
		
		AppReviewDialog.Init("ReviewDialog", "OnAppReviewComplete");
		AppReviewDialog.Open(Localization.Get("REVIEW_DIALOG_TITLE"), Localization.Get("REVIEW_DIALOG_MESSAGE"),
		                     Localization.Get("REVIEW_DIALOG_OK"), Localization.Get("REVIEW_DIALOG_CANCEL"), 
		                     Localization.Get("REVIEW_DIALOG_ANDROID_URL"));
		
	}

}
