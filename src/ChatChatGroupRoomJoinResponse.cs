/*
 * Holds the group room join reply, a room_name string, filled by ServerResponseParseHelper as
 * ParseResponse is stepped through.
 */
using System.Collections.Generic;

/*
 * 
 * ChatChatGroupRoomJoinResponceパーサー自動生成部分
 * csv形式のxmlファイル『api_Chat_chat_group_room_join.xml』から生成。
 * GenerativeClassesに定義しているクラスにマッピングし、
 * responceへ置換する処理を生成。
 * 
 * 再度行う場合はapi_Chat_chat_group_room_join.xml内のparam⇒responceへ
 * 必要事項を記入し、再生成する。
 * 
*/
public class ChatChatGroupRoomJoinResponse : ServerWebResponse
{
    public ChatChatGroupRoomJoinResponse()
    {
        // room_name begins as an empty string, so reading it before any reply is parsed gives no
        // null.
        this.room_name = string.Empty;
        this.__type = "ChatChatGroupRoomJoin";
    }

    // REQUEST
    // RESPONCE
    public string room_name = string.Empty;

    public override System.Collections.IEnumerator ParseResponse(Dictionary<string, object> dictionary)
    {
        System.Collections.IEnumerator en = ServerResponseParseHelper.ParseClass_ChatChatGroupRoomJoinResponse(dictionary, this);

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
                // An exception from the helper is stored through SetException rather than thrown
                // to whoever iterates, and it stops the loop at once.
                SetException(ex);
                break;
            }

            yield return en;
        }
    }
}
