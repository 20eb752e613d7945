/*
 * Shows a posting confirmation dialog with an input field above a fixed message, keeps a live
 * character count against a 140-character limit, and hands the combined text to the caller's OK
 * action. Open builds the dialog from its prefab and then calls Init; Update rebuilds the text
 * every frame.
 */
using UnityEngine;

public class TwitterPostsConfirmation : CommonDialog
{
    const int TWITTER_WORD_MAX_NUM = 140;
    private const string winPath = "Assets/Resources/Prefabs/Common/Twitter/twitter_posting_confirmation.prefab";
    [SerializeField]
    private UIInput inputData; 
    [SerializeField]
    private UILabel wordNum; 

    /// <summary>
    /// Static so the OK callback in Open, which holds no reference to the dialog, can read the
    /// latest text: the input, a newline, then the default message.
    /// </summary>
    static string postTxt;
    private string defaultMessage;

    static public void Open(string message, System.Action<string> OKAction)
    {
        TwitterPostsConfirmation twitterDialog = CommonDialog.ShowOKDialogBase(winPath,
                                       Localization.Get("TWITTER_POST_CONFIRMATION_TITLE"),
                                       message,
                                       null,
                                       null,
                                       Localization.Get("TWITTER_POST_CONFIRMATION_YES"),
                                       () =>
                                       {
                                           // The dialog is closed before OKAction runs, and
                                           // OKAction receives postTxt as last set by Update.
                                           CommonDialog.ClosePeekDialog();
                                           if (OKAction != null)
                                           {
                                               OKAction(postTxt);
                                           }
                                       },
                                       Localization.Get("TWITTER_POST_CONFIRMATION_NO"),
                                       null).GetComponent<TwitterPostsConfirmation>();

        if (twitterDialog != null)
        {
            twitterDialog.Init(message);
        }
    }

    void Init(string defaultMessage)
    {
        this.defaultMessage = defaultMessage;
        postTxt = string.Format("{0}\n{1}", inputData.value, defaultMessage);
        // Newlines count as two characters. For input "" and message "ab\ncd", the text "\nab\ncd"
        // becomes "  ab  cd", which gives 8/140 and leaves a limit of 132 more characters.
        var wordCount = postTxt.Replace("\n", "  ").Length;
        wordNum.text = string.Format("{0}/{1}", wordCount, TWITTER_WORD_MAX_NUM);
        // The input's character limit is set only here, from the initial count.
        inputData.characterLimit = TWITTER_WORD_MAX_NUM - wordCount;
    }

    void Update()
    {
        postTxt = string.Format("{0}\n{1}", inputData.value, defaultMessage);
        var inputCount = inputData.value.Length;
        var defaultWordCount = defaultMessage.Replace("\n", "  ").Length;
        // The input counts by its plain length, the message counts each newline as two, and two
        // more are added for the separator. For input "hi" and message "ab\ncd" that is 2 + 6 + 2
        // = 10.
        wordNum.text = string.Format("{0}/{1}", inputCount + defaultWordCount + 2, TWITTER_WORD_MAX_NUM);
    }
}
