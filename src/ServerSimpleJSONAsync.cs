/*
 * Parses JSON text whose top level must be an object into nested Dictionary<string, object>,
 * List<object>, string, long, float, bool and null values. The caller advances the parse step by
 * step through an IEnumerator. All parse methods share one cursor, iIndex, into the buffer; each
 * value parser starts on the value's first character and leaves the cursor just past the value.
 * Results travel upward through callbacks instead of return values: jObject and jArray hand a
 * callback to jValue, which dispatches to the typed parsers. After construction, enumerate
 * parseAsync to the end, then read ResultDictionary and Exception.
 */
using System;
using System.Text.RegularExpressions;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;

public class ServerSimpleJSONAsync
{
	//==========================================================================
	// メンバ変数
	//==========================================================================

	//! 対象文字列
	private string		stBuffer;

	//! 文字列の参照位置
	private int			iIndex;

	//! 行番号
	private int			iLine;

	//! 数値をstring型に変換するかどうか
	private bool		boolAllString;

	//! 結果
	private Dictionary<string, object>	oResultDictionary;

	//! 例外
	private Exception	oException;

	//==========================================================================
	// メソッド
	//==========================================================================
	/// <summary>
	/// json文字列を処理クラスのオブジェクトへ変換
	/// </summary>
	/// <returns>処理クラスのオブジェクト</returns>
	public ServerSimpleJSONAsync( string stJSONString, bool boolAllString )
	{
		// The cursor starts at 0 and the line count at 1; no parsing happens until parseAsync is
		// enumerated.
		stBuffer         = stJSONString;
		iIndex           = 0;
		iLine            = 1;
		this.boolAllString = boolAllString;

		// An empty string is rejected here with code 1; a null string fails earlier, at the Length
		// access, with a NullReferenceException.
		if( stBuffer.Length <= 0 )
		{
			throw new JSONFormatException( 1, 0, "*** NO RESPONSE ***" );
		}
	}

	/// <summary>
	/// Resultの参照
	/// </summary>
	/// <returns>Json文字列に対応した GenericDic型変数</returns>
	public Dictionary<string, object> ResultDictionary{ get{ return oResultDictionary; } }

	/// <summary>
	/// Exceptionの参照
	/// </summary>
	/// <returns>解析中に発生した例外</returns>
	public Exception Exception{ get{ return oException; } }

	/// <summary>
	/// json文字列を処理クラスのオブジェクトへ変換
	/// </summary>
	/// <returns>処理クラスのオブジェクト</returns>
	public IEnumerator parseAsync()
	{
		// 結果を返す変数にNULLを代入しておく
		oResultDictionary = null;
		
		// Clearing the result first means a failed or unfinished parse leaves ResultDictionary
		// null. CRLF and lone CR both become LF, so skipSpace counts exactly one line per break.
		try 
		{
			// 改行を\nに変換
			stBuffer = stBuffer.Replace( "\r\n", "\n" ).Replace( "\r", "\n" );
		} 
		catch( Exception e )
		{
			// Errors caught here are stored in Exception and the iteration simply ends, so callers
			// must check Exception after the loop.
			this.oException = e;
			yield break;
		}

		// This callback is the only place the result is assigned, and jObject calls it only after
		// the closing '}' has been consumed.
		IEnumerator en = jObject(
			delegate (object o) { oResultDictionary = o as Dictionary<string, object>; }
			);
		// Each inner step is passed up as the yielded value. Exceptions thrown by jValue, jArray,
		// jNumber and the literal parsers are not caught on this path and surface from the
		// caller's MoveNext.
		while( en.MoveNext() )
		{
			yield return en;
		}
	}

	/// <summary>
	/// 引数の指し示す位置を一つ進める
	/// </summary>
	public void	updateIndex()
	{
		++iIndex;
	}

	/// <summary>
	/// 引数の指し示す位置を一つ戻す
	/// </summary>
	public void	backwardIndex()
	{
		--iIndex;
	}

	/// <summary>
	/// 空白をスキップする
	/// </summary>
	public void	skipSpace()
	{
		// Reads stBuffer[iIndex] without a bounds check, so whitespace that runs to the end of the
		// buffer throws IndexOutOfRangeException. Only '\n' advances iLine; after parseAsync's
		// normalisation, '\r' no longer occurs.
		while(
			stBuffer[iIndex] == ' '                // 半角スペース
			|| stBuffer[iIndex] == '\t'            // 水平タブ
			|| stBuffer[iIndex] == '\r'            // 復帰
			|| stBuffer[iIndex] == '\n'            // 改行
		)
		{
			if( stBuffer[iIndex] == '\n' )
			{
				++iLine;
			}
			updateIndex();
		}
	}

	/// <summary>
	/// 指定文字を判定し、一致すればTrue、次の文字に進める
	/// 不一致であればFalseを返す
	/// </summary>
	/// <returns>True:一致/False:不一致</returns>
	public bool	checkChar( char chKeyword )
	{
		// The character is consumed only on a match; on a mismatch the cursor stays put, so the
		// caller's error message can show the offending character.
		if( stBuffer[iIndex] == chKeyword )
		{
			// 合致する文字
			updateIndex();
			return true;
		}
		else
		{
			// 合致しない場合はFalse
			return false;
		}
	}

	/// <summary>
	/// Json文字列をオブジェクトへ変換します
	/// </summary>
	/// <returns>Json文字列に対応したオブジェクト</returns>
	public IEnumerator jObject( Action<object> callback )
	{
		// 結果を格納する変数
		Dictionary<string, object>	oObject = new Dictionary<string, object>();
		
		// C# forbids yield return inside a try block that has a catch clause, so each group of
		// checks gets its own try and the yields sit between them. Failures in these blocks go to
		// Exception and end the iteration without calling the callback.
		try 
		{
			// 先頭文字'{'のチェック
			if( checkChar( '{' ) == false )
			{
				// 記号'{'が存在しない場合は例外
				throw new JSONFormatException( 16, iIndex, iIndex + ": オブジェクトは '{' ではじまるべきです、'{' がありません (" + stBuffer[iIndex] + ")" );
			}

			// 空白文字のスキップ
			skipSpace();
		} 
		catch( Exception e )
		{
			this.oException = e;
			yield break;
		}
		
		// This pause after the opening brace gives the caller one step before any member is read.
		yield return null;
		
		// ループ 最後のCOMMAは存在しないので、存在するのはStringのみ
		while( stBuffer[iIndex] != '}' )
		{
			// Each member must begin with a quoted name; the loop ends only when the cursor is on
			// '}' at the top of an iteration.
			try{
				// 空白文字のスキップ
				skipSpace();
				
				// 文字の先頭チェック'"'
				if( checkChar( '"' ) == false )
				{
					// 記号'"'が存在しない場合は例外
					throw new JSONFormatException( 17, iIndex, iIndex + ": オブジェクトの最初の要素はダブルクォートで囲まれたオブジェクト名であるべきです、ダブルクォートがありません (" + stBuffer[iIndex] + ")" );
				}
			}catch( Exception e ){
				this.oException = e;
				yield break;
			}
			
			// 文字取得
			string stName = null;
			// The name is parsed to completion here without yielding. jString expects the cursor
			// just past the opening quote, which checkChar consumed. Example: at "id":5 the name
			// comes back as "id" and the cursor stops on ':'.
			IEnumerator en = jString(
				delegate (object o) { stName = o as string; } 
				);
			while( en.MoveNext() ){}
			
			try{
				// 空白文字のスキップ
				skipSpace();
				
				// コロンのチェック
				if( checkChar( ':' ) == false )
				{
					// 記号':'が存在しない場合は例外
					throw new JSONFormatException( 18, iIndex, iIndex + ": オブジェクト名の次はコロンであるべきです、コロンがありません (" + stBuffer[iIndex] + ")" );
				}
				
				// バリュー値抽出
				skipSpace();
			}catch( Exception e ){
				this.oException = e;
				yield break;
			}

			// Storing by indexer means a repeated name keeps its last value, e.g. {"a":1,"a":2}
			// stores a = 2 as a long.
			en = jValue(
				delegate (object o) { oObject[stName] = o; } 
				);
			while( en.MoveNext() )
			{
				yield return en;
			}

			try{
				// 空白文字のスキップ
				skipSpace();
				
				// A comma is consumed when present; the next iteration then skips whitespace and
				// expects the next quoted name.
				if( stBuffer[iIndex] == ',' )
				{
					// 最後の要素に','が存在すれば次の位置へ
					updateIndex();
				}
			}catch( Exception e ){
				this.oException = e;
				yield break;
			}
		}
		
		try{
			// 空白文字のスキップ
			skipSpace();
			
			// 最後の"}"のチェック
			if( checkChar( '}' ) == false )
			{
				// 記号'}'が存在しない場合は例外
				throw new JSONFormatException( 19, iIndex, iIndex + ": オブジェクトの最後は '}' であるべきです、'}'がありません (" + stBuffer[iIndex] + ")" );
			}
		}catch( Exception e ){
			this.oException = e;
			yield break;
		}

		// The callback runs only after the closing brace, so a nested object reaches its parent
		// only once it is complete.
		callback( oObject );
		yield return null;
	}

	/// <summary>
	/// Json文字列を文字列へ変換します
	/// </summary>
	/// <returns>Json文字列に対応した string型変数</returns>
	public IEnumerator jString( Action<object> callback )
	{
		// Scans from just after the opening quote to the next unescaped quote. A backslash makes
		// the scan step over the following character, so \" does not end the string. An
		// unterminated string runs off the buffer and throws IndexOutOfRangeException.
		int	iStart = iIndex;

		// 文字列を検索するが、エラー処理は実装しない
		while( stBuffer[iIndex] != '"' ){
			if( stBuffer[iIndex] == '\\' ){ updateIndex(); }
			updateIndex();
		}
		// クォートスキップ
		updateIndex();
		
		// 文字列を出力
		string str = Regex.Unescape( stBuffer.Substring( iStart, iIndex - iStart - 1 ) );

		// str leaves out the closing quote. For hi" starting at index 10, the scan stops on the
		// quote at 12 and moves to 13, then takes 13-10-1 = 2 characters, "hi". Regex.Unescape
		// then turns sequences such as \n or \" into their characters.
		callback( str );
		yield return null;
	}

	/// <summary>
	/// Json文字列をオブジェクトへ変換します
	/// </summary>
	/// <returns>Json文字列に対応したオブジェクト</returns>
	public IEnumerator jValue( Action<object> callback )
	{
		// Dispatches on the current character, so callers skip whitespace first. The caller's
		// callback is passed straight through, so the typed parser reports directly to the
		// containing object or array.
		IEnumerator en = null;
		// 値の先頭がどの型かによって初めの処理を分岐させる
		switch( stBuffer[iIndex] )
		{
		// 文字列
		case '"' :
			// 文字列を表現するので最初の"はスキップ
			updateIndex();
			// The opening quote is consumed here because jString starts scanning after it.
			en = jString(callback);
			break;
		// 数値
		case '-':
		// Only '-' and digits reach jNumber; a leading '+' or '.' falls to the default branch.
		case '0':
		case '1':
		case '2':
		case '3':
		case '4':
		case '5':
		case '6':
		case '7':
		case '8':
		case '9':
			// パースへ分岐
			en = jNumber(callback);
			break;
		// オブジェクト
		case '{':
			// パースへ分岐
			en = jObject(callback);
			break;
		// 配列
		case '[':
			// パースへ分岐
			en = jArray(callback);
			break;
		// true
		case 't':
		// Literals are matched case-insensitively. The first letter is consumed here in either
		// case, and jTrue, jFalse and jNull compare the rest after ToUpper, so "True" and "TRUE"
		// both parse.
		case 'T':
			// 真値を表現するので"t"はスキップ
			updateIndex();
			en = jTrue(callback);
			break;
		// false
		case 'f':
		case 'F':
			// 偽値を表現するので"f"はスキップ
			updateIndex();
			en = jFalse(callback);
			break;
		// null
		case 'n':
		case 'N':
			// NULLを表現するので"n"はスキップ
			updateIndex();
			en = jNull(callback);
			break;
		// Because jValue is an iterator, this throw happens on its first MoveNext, not when jValue
		// is called, and jObject does not store it in Exception.
		default:
			throw new JSONFormatException( 32, iIndex, iIndex + ": 値の最初の文字は、'\"', '-', '0～9', '{', '[', 't', 'f', 'n' であるべきです、構文解析を中止します (" + stBuffer[iIndex] + ")" );
		}

		if( en == null ){ yield break; }
		// Each step of the chosen parser is forwarded upward.
		while( en.MoveNext() ) {
			yield return en;
		}
	}

	/// <summary>
	/// Json文字列を数値へ変換します
	/// </summary>
	/// <returns>Json文字列に対応した整数値、もしくは浮動小数点数値</returns>
	public IEnumerator jNumber( Action<object> callback )
	{
		// The number text runs up to the next ']', '}' or ',', so any whitespace before that
		// delimiter stays in the text; the TryParse styles used below accept trailing white space.
		// A number with no delimiter after it runs off the buffer and throws.
		int		iStart = iIndex;

		// 数字を拾う
		while(
			stBuffer[iIndex] != ']'
			&& stBuffer[iIndex] != '}'
			&& stBuffer[iIndex] != ','
		)
		{
			updateIndex();
		}

		string		stNumber = stBuffer.Substring( iStart, iIndex - iStart );

		// With boolAllString the raw text is returned as a string, e.g. "12.50" stays "12.50"
		// instead of becoming 12.5f.
		if( boolAllString == true )
		{
			// 数値を文字列変わりに返す
			callback( stNumber );
			yield break;
		}

		long		iNumber = 0;
		float		fNumber = 0;

		// A '.' anywhere selects float parsing with the invariant culture; otherwise the text is
		// read as a long with the current culture. Example: "1.5" gives 1.5f, "42" gives 42L, and
		// "1e3" fails the integer parse with code 34.
		if( stNumber.IndexOf( '.' ) >= 0 )
		{
			// 文字列全体に"." が含まれる場合は浮動小数点数として取得を試みる
			if( float.TryParse( stNumber, NumberStyles.Float, CultureInfo.InvariantCulture, out fNumber ) == false )
			{
				throw new JSONFormatException( 33, iIndex,  iIndex + ": 値（浮動小数点）の取得に失敗しました、構文解析を中止します" );
			}

			callback( fNumber );
			yield return null;
		}
		else
		{
			// 含まれずに空白文字、記号に当るまで読み進めた文字列から整数値で取得を試みる
			if( long.TryParse( stNumber, out iNumber ) == false )
			{
				throw new JSONFormatException( 34, iIndex,  iIndex + ": 値（整数）の取得に失敗しました、構文解析を中止します" );
			}

			callback( iNumber );
			yield return null;
		}
	}

	/// <summary>
	/// Json文字列を配列へ変換します
	/// </summary>
	/// <returns>Json文字列に対応した GenericList型のオブジェクト</returns>
	public IEnumerator jArray( Action<object> callback )
	{
		// 結果を格納する変数
		List<object>	lsObject = new List<object>();
		
		// 先頭文字'['のチェック
		if( checkChar( '[' ) == false )
		{
			// 記号'['が存在しない場合は例外
			throw new JSONFormatException( 40, iIndex, iIndex + ": 配列は '[' ではじまるべきです、'[' がありません (" + stBuffer[iIndex] + ")" );
		}

		// 空白文字のスキップ
		skipSpace();
		
		// Unlike jObject, the checks in this method sit outside any try, so a missing '[' or ']'
		// throws out of MoveNext rather than setting Exception.
		yield return null;
		
		// Elements are read until the cursor is on ']' at the top of an iteration.
		while( stBuffer[iIndex] != ']' )
		{
			// 空白文字のスキップ
			skipSpace();

			// 配列要素取得
			IEnumerator en = jValue(
				delegate (object o) { lsObject.Add( o ); }
				);
			while( en.MoveNext() )
			{
				yield return en;
			}

			// 空白文字のスキップ
			skipSpace();
			
			// A comma is consumed when present; the next iteration skips whitespace before reading
			// the next value.
			if( stBuffer[iIndex] == ',' )
			{
				// 要素の最後に','が存在すれば次の位置へ
				updateIndex();
			}
		}
		
		// 空白文字のスキップ
		skipSpace();
		
		// 最後の"]"のチェック
		if( checkChar( ']' ) == false )
		{
			// 記号']'が存在しない場合は例外
			throw new JSONFormatException( 41, iIndex,  iIndex + ": 配列の最後は ']' であるべきです、']'がありません (" + stBuffer[iIndex] + ")" );
		}

		// The list is handed up only after ']', e.g. [1,"a",true] becomes a List<object> holding
		// 1L, "a" and true.
		callback( lsObject );
		yield return null;
	}

	/// <summary>
	/// Json文字列を真値へ変換します
	/// </summary>
	/// <returns>真値を示す boolean型の変数</returns>
	public IEnumerator jTrue( Action<object> callback )
	{
		// 先頭1文字は検査済みなので、残り3文字を判定
		if( stBuffer.Substring( iIndex, 3 ).ToUpper() == "RUE" )
		{
			// 合致した場合は文字の数、INDEXを進める
			iIndex += 3;
			// Reached only when the next three characters, upper-cased, equal "RUE"; if fewer than
			// three remain, Substring throws ArgumentOutOfRangeException instead.
			callback( true );
		}
		else
		{
			// 合致しない場合は例外
			throw new JSONFormatException( 35, iIndex, iIndex + ": true を検知できませんでした" );
		}
		yield return null;
	}

	/// <summary>
	/// Json文字列を偽値へ変換します
	/// </summary>
	/// <returns>偽値を示す boolean型の変数</returns>
	public IEnumerator jFalse( Action<object> callback )
	{
		// 先頭1文字は検査済みなので、残り4文字を判定
		if( stBuffer.Substring( iIndex, 4 ).ToUpper() == "ALSE" )
		{
			// 合致した場合は文字の数、INDEXを進める
			iIndex += 4;
			// Same pattern as jTrue, with the four characters after 'f' compared against "ALSE".
			callback( false );
		}
		else
		{
			// 合致しない場合は例外
			throw new JSONFormatException( 36, iIndex, iIndex + ": false を検知できませんでした" );
		}
		yield return null;
	}
	
	/// <summary>
	/// Json文字列をNULLへ変換します
	/// </summary>
	/// <returns>NULL</returns>
	public IEnumerator jNull( Action<object> callback )
	{
		// 先頭1文字は検査済みなので、残り3文字を判定
		if( stBuffer.Substring( iIndex, 3 ).ToUpper() == "ULL" )
		{
			// 合致した場合は文字の数、INDEXを進める
			iIndex += 3;
			// The callback receives null, so the parent still gets an entry: a key mapped to null,
			// or a null list element.
			callback( null );
		}
		else
		{
			// 合致しない場合は例外
			throw new JSONFormatException( 37, iIndex, iIndex + ": null を検知できませんでした" );
		}
		yield return null;
	}
}
