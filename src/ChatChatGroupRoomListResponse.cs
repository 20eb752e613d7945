/*
 * Holds the group room list reply, an array of SSvChatRoomList that stays null until
 * ServerResponseParseHelper fills it while ParseResponse is iterated.
 */
using System.Collections.Generic;

/*
 * 
 * ChatChatGroupRoomListResponceパーサー自動生成部分
 * csv形式のxmlファイル『api_Chat_chat_group_room_list.xml』から生成。
 * GenerativeClassesに定義しているクラスにマッピングし、
 * responceへ置換する処理を生成。
 * 
 * 再度行う場合はapi_Chat_chat_group_room_list.xml内のparam⇒responceへ
 * 必要事項を記入し、再生成する。
 * 
*/
public class ChatChatGroupRoomListResponse : ServerWebResponse
{
    public ChatChatGroupRoomListResponse()
    {
        // Before parsing, list is null rather than an empty array, so code reading it has to allow
        // for null.
        this.list = null;
        this.__type = "ChatChatGroupRoomList";
    }

    // REQUEST
    // RESPONCE
    public SSvChatRoomList[] list = null; // ルーム情報

    public override System.Collections.IEnumerator ParseResponse(Dictionary<string, object> dictionary)
    {
        System.Collections.IEnumerator en = ServerResponseParseHelper.ParseClass_ChatChatGroupRoomListResponse(dictionary, this);

        while (true)
        {
            try
            {
                if (!en.MoveNext())
                {
                    // The loop ends when the helper's enumerator is exhausted, and each earlier
                    // step yields once.
                    break;
                }
            }
            catch (System.Exception ex)
            {
                SetException(ex);
                break;
            }

            yield return en;
        }
    }
}
