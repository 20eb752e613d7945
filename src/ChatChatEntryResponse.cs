/*
 * Holds the chat entry reply, one string key, which ServerResponseParseHelper fills while
 * ParseResponse is iterated step by step.
 */
using System.Collections.Generic;

/*
 * 
 * ChatChatEntryResponceパーサー自動生成部分
 * csv形式のxmlファイル『api_Chat_chat_entry.xml』から生成。
 * GenerativeClassesに定義しているクラスにマッピングし、
 * responceへ置換する処理を生成。
 * 
 * 再度行う場合はapi_Chat_chat_entry.xml内のparam⇒responceへ
 * 必要事項を記入し、再生成する。
 * 
*/
public class ChatChatEntryResponse : ServerWebResponse
{
    public ChatChatEntryResponse()
    {
        // Starts empty rather than null.
        this.key = string.Empty;
        this.__type = "ChatChatEntry";
    }

    // REQUEST
    // RESPONCE
    public string key = string.Empty;

    public override System.Collections.IEnumerator ParseResponse(Dictionary<string, object> dictionary)
    {
        System.Collections.IEnumerator en = ServerResponseParseHelper.ParseClass_ChatChatEntryResponse(dictionary, this);

        while (true)
        {
            // Only MoveNext sits in the try, since C# allows no yield return inside a try that has
            // a catch; a thrown exception goes to SetException and ends parsing.
            try
            {
                if (!en.MoveNext())
                {
                    break;
                }
            }
            catch (System.Exception ex)
            {
                SetException(ex);
                break;
            }

            // Yields the helper's enumerator itself, not its Current value.
            yield return en;
        }
    }
}
