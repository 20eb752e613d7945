/*
 * Holds the chat start reply, a session id (sid) and an SSvChatBlackList array, which
 * ServerResponseParseHelper sets while ParseResponse is iterated.
 */
using System.Collections.Generic;

/*
 * 
 * ChatChatStartResponceパーサー自動生成部分
 * csv形式のxmlファイル『api_Chat_chat_start.xml』から生成。
 * GenerativeClassesに定義しているクラスにマッピングし、
 * responceへ置換する処理を生成。
 * 
 * 再度行う場合はapi_Chat_chat_start.xml内のparam⇒responceへ
 * 必要事項を記入し、再生成する。
 * 
*/
public class ChatChatStartResponse : ServerWebResponse
{
    public ChatChatStartResponse()
    {
        // The session id. black_list stays null when the reply has none.
        this.sid = 0; // セッションID
        this.black_list = null;
        this.__type = "ChatChatStart";
    }

    // REQUEST
    // RESPONCE
    public int sid = 0; // セッションID
    public SSvChatBlackList[] black_list = null;

    public override System.Collections.IEnumerator ParseResponse(Dictionary<string, object> dictionary)
    {
        // The helper is handed this instance together with the parsed dictionary, and
        // ParseResponse only drives the enumerator it returns.
        System.Collections.IEnumerator en = ServerResponseParseHelper.ParseClass_ChatChatStartResponse(dictionary, this);

        while (true)
        {
            try
            {
                if (!en.MoveNext())
                {
                    break;
                }
            }
            catch (System.Exception ex)
            {
                // A failure inside a MoveNext call goes to SetException and ends parsing, so any
                // field not yet set keeps its constructor value: sid 0, black_list null.
                SetException(ex);
                break;
            }

            yield return en;
        }
    }
}
