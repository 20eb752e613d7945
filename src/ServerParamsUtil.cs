/*
 * Builds the encrypted server_params string for a request parameter string. Encrypt picks the
 * account id, either the logged-in one from SaveContext or a fixed string. Encrypt_Core joins
 * three parts: a hex mask taken from a hash of the parameter, the parameter XORed with a hash of
 * that mask, and a hash of the parameter combined with part of the account id.
 */
using System;
using System.Text;

public class ServerParamsUtil
{
    // ======================================================
    // Public
    // ======================================================

    // バトル系以外はserver_paramsにアカウントIDが入る [AT-DIV]
    public static string Encrypt( string reqparam, bool account_in_session )
    {        
		string account_id = account_in_session ? SaveContext.loginAccount : "__PLACEHOLDER_KEY__";

		return Encrypt_Core( reqparam, account_id );
	}

	public static string Encrypt_Core( string reqparam, string account_id )
	{
		// reqパラメータのMD5ハッシュの16進数表記の上位32bit = 暗号化に(XOR)に使うマスク
        byte[] md5_hashed_req = Utility.GetMD5Value(reqparam);

        byte[] mask = new byte[4];

        StringBuilder mask_sb = new StringBuilder();
        for (int i=0; i<4; ++i)
        {
            mask[i] = md5_hashed_req[i];

            // Each byte becomes two lowercase hex digits, zero-padded, so 0x0a gives "0a" and the
            // mask string is always 8 characters.
            if( md5_hashed_req[i] < 16 )
            {
                mask_sb.Append('0');
            }

            mask_sb.Append(Convert.ToString(md5_hashed_req[i], 16));
        }

        string mask_str = mask_sb.ToString();

        // maskのハッシュ値でreqparamを暗号化
        byte[] md5_hashed_mask = Utility.GetMD5Value(mask);

        // Encoding.ASCII turns any non-ASCII character into '?', so the XOR sees one byte per
        // character.
        byte[] crypted_reqparam = Encoding.ASCII.GetBytes(reqparam);

        StringBuilder crypted_sb = new StringBuilder();
        // The mask hash repeats as the key, so byte i uses hash byte i modulo the hash length.
        for (int i=0; i<crypted_reqparam.Length; ++i)
        {
            // XOR
            crypted_reqparam[i] = (byte)(crypted_reqparam[i] ^ md5_hashed_mask[i % md5_hashed_mask.Length]);

            if( crypted_reqparam[i] < 16 )
            {
                crypted_sb.Append('0');
            }

            crypted_sb.Append(Convert.ToString(crypted_reqparam[i], 16));
        }

        string crypted_req = crypted_sb.ToString();


        // account_id + [magic string] からつくったキー文字列で、server_paramsを作る
        string magic_string = String.Format("{0}ABCDEFGHIJKL", account_id);

        // SIDの[2, 9) が key
        string seed_string = magic_string.Substring(2,7) + " ";

        // The fixed suffix keeps the string at least 12 characters long, so Substring(2,7) has
        // enough characters; for account "12345678" the seed is "345678A " with its trailing
        // space.
        string key_string = Utility.GetMD5String(reqparam + seed_string);


        // An n-character input yields 8 + 2n hex characters followed by the key string.
        string req_body = (mask_str + crypted_req + key_string);

		return req_body;
    }
}
