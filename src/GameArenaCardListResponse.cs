using System.Collections.Generic;

/*
 * 
 * GameArenaCardListResponceパーサー自動生成部分
 * csv形式のxmlファイル『api_Game_arena_card_list.xml』から生成。
 * GenerativeClassesに定義しているクラスにマッピングし、
 * responceへ置換する処理を生成。
 * 
 * 再度行う場合はapi_Game_arena_card_list.xml内のparam⇒responceへ
 * 必要事項を記入し、再生成する。
 * 
*/
public class GameArenaCardListResponse : ServerWebResponse
{
    /// <summary>
    /// The constructor assigns the same values as the field initializers. It sets __type last, to
    /// the name of this response kind without the "Response" suffix. The other response classes
    /// follow the same pattern.
    /// </summary>
    public GameArenaCardListResponse()
    {
        this.unit = null;
        // cap is the only member created up front, so it is never null before parsing. unit and
        // sup stay null until the helper fills them in.
        this.cap = new SSvCaptain();
        this.sup = null;
        this.__type = "GameArenaCardList";
    }

    // REQUEST
    // RESPONCE
    public SSvUnit[] unit;
    public SSvCaptain cap;
    public SSvSupport[] sup;

    /// <summary>
    /// The parse is driven step by step: each call to MoveNext on the helper's enumerator fills in
    /// some more fields of this object. The MoveNext call sits inside try, but the yield sits
    /// outside it, because C# does not allow yield return inside a try block that has a catch
    /// clause. The same shape repeats in every response class once kept with it in GenerativeClasses.cs.
    /// </summary>
    public override System.Collections.IEnumerator ParseResponse(Dictionary<string, object> dictionary)
    {
        System.Collections.IEnumerator en = ServerResponseParseHelper.ParseClass_GameArenaCardListResponse(dictionary, this);

        while (true)
        {
            try
            {
                // A false result means the helper has finished. The loop then ends without
                // yielding again, so whoever drives this enumerator sees completion on the same
                // step.
                if (!en.MoveNext())
                {
                    break;
                }
            }catch (System.Exception ex)
            {
                SetException(ex);
                break;
            }

            // Each step hands back the helper's own enumerator, not a value it produced. A driver
            // that advances this object one step at a time therefore spreads the parse over
            // several steps.
            yield return en;
        }
    }
}
