/*
 * Holds the chat fetch reply, the SSvChatList messages in chat and the server's fetch interval,
 * both set by ServerResponseParseHelper as ParseResponse is stepped.
 */
using System.Collections.Generic;

/*
 * 
 * ChatChatResponceパーサー自動生成部分
 * csv形式のxmlファイル『api_Chat_chat.xml』から生成。
 * GenerativeClassesに定義しているクラスにマッピングし、
 * responceへ置換する処理を生成。
 * 
 * 再度行う場合はapi_Chat_chat.xml内のparam⇒responceへ
 * 必要事項を記入し、再生成する。
 * 
*/
public class ChatChatResponse : ServerWebResponse
{
    public ChatChatResponse()
    {
        this.chat = null;
        // Until a reply is parsed, interval stays 0 and chat stays null.
        this.interval = 0;
        this.__type = "ChatChat";
    }

    // REQUEST
    // RESPONCE
    public SSvChatList[] chat = null; // チャット内容
    /// <summary>
    /// The interval between chat fetches, as sent by the server.
    /// </summary>
    public int interval = 0; // チャット取得間隔

    public override System.Collections.IEnumerator ParseResponse(Dictionary<string, object> dictionary)
    {
        System.Collections.IEnumerator en = ServerResponseParseHelper.ParseClass_ChatChatResponse(dictionary, this);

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
                // Recording the exception through SetException and then breaking ends the
                // enumeration normally, so the iterating caller sees no throw.
                SetException(ex);
                break;
            }

            yield return en;
        }
    }
}
