/*
 * Holds the server's answer to an invite call, an invite URL and a friend code, both empty until
 * parsed. ParseResponse runs the shared helper's parser one step at a time; if a step throws, the
 * exception is kept through SetException and parsing ends without it escaping.
 */
using System.Collections.Generic;

/*
 * 
 * AtomAtomInviteResponceパーサー自動生成部分
 * csv形式のxmlファイル『api_Atom_atom_invite.xml』から生成。
 * GenerativeClassesに定義しているクラスにマッピングし、
 * responceへ置換する処理を生成。
 * 
 * 再度行う場合はapi_Atom_atom_invite.xml内のparam⇒responceへ
 * 必要事項を記入し、再生成する。
 * 
*/
public class AtomAtomInviteResponse : ServerWebResponse
{
    public AtomAtomInviteResponse()
    {
        this.invite_url = string.Empty;
        this.invite_code = string.Empty;
        this.__type = "AtomAtomInvite";
    }

    // REQUEST
    // RESPONCE
    public string invite_url = string.Empty; // 紹介URL
    public string invite_code = string.Empty; // フレンドコード

    public override System.Collections.IEnumerator ParseResponse(Dictionary<string, object> dictionary)
    {
        System.Collections.IEnumerator en = ServerResponseParseHelper.ParseClass_AtomAtomInviteResponse(dictionary, this);

        while (true)
        {
            // Only MoveNext sits inside the try, because C# forbids yield return inside a try
            // block that has a catch.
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

            yield return en;
        }
    }
}
