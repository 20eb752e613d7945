/*
 * Turns guild settings and member data into localized display strings and fits comments into NGUI
 * labels. Numeric codes map to localization keys through switches, and a code with no case yields
 * an empty string; elapsed time is measured against TimeManager.CurrentTime; the comment helpers
 * trim or cut text and write it back into the label.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

//ギルドに関わる描画を行うユーティリティクラス
public class GuildUtil
{
	//入会に必要なランク設定(限界突破)
	public static string GetConditionText( int _condition )
	{
		string text = string.Empty;
		// Zero or a negative value gives the any-rank text; a positive value is formatted into the
		// limit text.
		if( _condition > 0 )
		{
			text = string.Format( Localization.Get( "GUILD_INFO_LIMIT" ),	_condition );
		}
		else
		{
			text = Localization.Get( "GUILD_INFO_LIMIT_ANY" );
		}
		return	text;
	}

	//戦闘カテゴリ
	public static string GetPolicyText( int _policy )
	{
		string text = string.Empty;
		switch( _policy )
		{
			case -1:	text = Localization.Get( "GUILD_INFO_POLICY_NONE" );	break;
			case 0:		text = Localization.Get( "GUILD_INFO_POLICY_FREE" );	break;
			case 1:		text = Localization.Get( "GUILD_INFO_POLICY_EVENT" );	break;
			case 2:		text = Localization.Get( "GUILD_INFO_POLICY_CONQUEST" );break;
			case 3:		text = Localization.Get( "GUILD_INFO_POLICY_ARENA" );	break;
			case 4:		text = Localization.Get( "GUILD_INFO_POLICY_ANNIHILATE" );	break;
			case 5:		text = Localization.Get( "GUILD_INFO_POLICY_CHAT" );	break;
		}
		return	text;
	}

	//入会申請制
	public static string GetApproveText( int _approve )
	{
		string text = string.Empty;
		switch( _approve)
		{
			case -1:	text = Localization.Get( "GUILD_INFO_APPROVAL_NONE" );	break;
			case 0:		text = Localization.Get( "GUILD_INFO_APPROVAL_MANUAL" );break;
			case 1:		text = Localization.Get( "GUILD_INFO_APPROVAL_AUTO" );	break;
		}
		return	text;
	}

	//チャットの有無
	public static string GetChatLimitText( int _c_limit )
	{
		string text = string.Empty;
		switch( _c_limit )
		{
			case -1:	text = Localization.Get( "GUILD_INFO_CHAT_LIMIT_NONE" );break;
			case 0:		text = Localization.Get( "GUILD_INFO_CHAT_LIMIT_OFF" );	break;
			case 1:		text = Localization.Get( "GUILD_INFO_CHAT_LIMIT_ON" );	break;
		}
		return	text;
	}

	//コメント表示に文字数制限を書ける処理( コメントが_limit以上の文句である場合、"…"を追加して制限以下の文字列を返す )
	public static string GetCommentLimitText( string _comment, int _limit )
	{
		int		length	= _comment.Length;
		string	result	= string.Empty;
		// Keeps _limit - 1 characters plus the ellipsis, so the result is exactly _limit long,
		// e.g. "abcdefg" with 5 gives "abcd…"; limits of 2 or less return the comment unchanged,
		// and a null comment throws on Length.
		if( _limit > 2 && length > _limit )
		{
			result = _comment.Substring( 0, ( _limit - 1 ) ) + "…";
		}
		else
		{
			result = _comment;
		}
		return result;
	}
	
	//権限の表示
	public static string GetAuthorityText( int _authority )
	{
		string text = string.Empty;
		switch( _authority )
		{
			case 0:	text = Localization.Get( "GUILD_MEMBER_AUTHORITY_GUEST" );		break;
			case 1:	text = Localization.Get( "GUILD_MEMBER_AUTHORITY_MASTER" );		break;
			case 2:	text = Localization.Get( "GUILD_MEMBER_AUTHORITY_SUB_MASTER" );	break;
			case 3:	text = Localization.Get( "GUILD_MEMBER_AUTHORITY_MEMBER" );		break;
		}
		return	text;
	}

	//最後にプレイしてからの時間
	public static string GetElapsedPlayTime( long lgTime )
	{
		// gt is in seconds; days and hours are whole totals by integer division, while min is the
		// minute within the hour, e.g. 5400 gives hours 1 and min 90 - 60 = 30.
		long   gt    = TimeManager.CurrentTime - lgTime;
		long   days  = gt / 86400;
		long   hours = gt / 3600;
		long   min   = gt / 60 - 60 * hours;

		// Anything past 100 days is shown as a fixed 100.
		if( 100 < days )
		{
			return	string.Format( Localization.Get( "GUILD_MEMBER_LAST_PLAY_DAY_100" ), 100 );
		}
		if( 0 < days )
		{
			return	string.Format( Localization.Get( "GUILD_MEMBER_LAST_PLAY_DAY" ), days );
		}

		// Once gt is non-negative, days is 0 here, so hours is already under 24.
		hours = hours - days * 24;
		if( 0 < hours )
		{
			return	string.Format( Localization.Get( "GUILD_MEMBER_LAST_PLAY_HOUR" ), hours );
		}

		if( 0 < min )
		{
			return	string.Format( Localization.Get( "GUILD_MEMBER_LAST_PLAY_MIN" ), min );
		}
		
		// Reached for under a minute and also for an lgTime in the future, since a negative gt
		// makes every count zero or less.
		return( Localization.Get( "GUILD_MEMBER_LAST_PLAY_LESS_THEN_ONE_MINUTE" ) );
	}

	//ユーザーレベルの表示
	public static string GetUserLevelText( int _lv )
	{
		return string.Format( Localization.Get( "GUILD_REQUEST_LIST_MEMBER_LV" ), _lv );
	}

	//マスターお気に入りアイコンテクスチャのロード
	public static bool TexLoardMasterFavoriteIcon( ref UITexture _texFavorite, int _IconType, int _IconBaseId ) 
	{
		// Returns true when _IconType is 0 to 4 and a texture was requested, false for any other
		// type with the texture left untouched.
		bool bSetError = true;
		switch( _IconType )
		{
			case 0:
			{
				TextureLoader.SetID( _texFavorite, TextureUtil.Path.UNIT_ICON, _IconBaseId );
				break;
			}
			case 1:
			{
				TextureLoader.SetID( _texFavorite, TextureUtil.Path.CAPTAIN_ICON, _IconBaseId );
				break;
			}
			case 2:
			{
				TextureLoader.SetID( _texFavorite, TextureUtil.Path.SUPPORT_ICON, _IconBaseId );
				break;
			}
			case 3:
			{
				TextureLoader.SetID( _texFavorite, TextureUtil.Path.REINFORCE_ICON,	_IconBaseId );
				break;
			}
			case 4:
			{
				TextureLoader.SetID( _texFavorite, TextureUtil.Path.PILOT_ELEMENT_ICON, _IconBaseId );
				break;
			}
			default:
			{
				bSetError = false;
				break;
			}
		}
		return( bSetError );
	}

	//コメントの表示.末尾の空白やスペースを削除して取得する
	public static void GetCommentText( UILabel _label, ref string _comment, int _maxLine = 0 )
	{
		if( !string.IsNullOrEmpty( _label.text ) )
		{
			string	comment = string.Copy( _label.text );
			bool	isBreak = false;
			// Each pass removes one character: first from the end until the length is down to
			// _maxLine, then one trailing space, full-width space, LF or CR, and only once the end
			// is clean one leading one. The loop stops when both ends are clean or the text is
			// empty; e.g. " ab \n" loses "\n", then " ", then the leading " ", giving "ab".
			do
			{
				if( !string.IsNullOrEmpty( comment ) )
				{
					int tmpPid = comment.Length - 1;

					// Here _maxLine counts characters, not lines.
					if( _maxLine > 0 && comment.Length > _maxLine )
					{	//_maxLine以上の場合の処理が必要な場合
						comment = comment.Remove( tmpPid, 1 );
					}
					else
					{	//_maxLine以上の場合の処理が必要ない場合
						switch( comment[ tmpPid ].ToString() )
						{
							case " ":
							case "　":
							case "\n":
							case "\r":
								comment = comment.Remove( tmpPid, 1 );
								break;

							default:
								switch( comment[ 0 ].ToString() )
								{
									case " ":
									case "　":
									case "\n":
									case "\r":
										isBreak = false;
										comment = comment.Remove( 0, 1 );
										break;

									default:
										isBreak = true;
										break;
								}
								break;
						}
					}
				}
				else
				{
					isBreak = true;
					comment = string.Empty;
				}
			} while( !isBreak );

			// The ref output and the label both receive the trimmed text.
			_comment		= comment;
			_label.text		= comment;
		}
		else
		{
			_comment		= string.Empty;
			_label.text		= string.Empty;
		}
	}

	//コメントをラベルに収まるように"…"を足して表示する
	public static void SetCommentText( UILabel _label, string _comment, int _maxLine )
	{
		// Line breaks become spaces so the text wraps only by width.
		string set_text = _comment.Replace("\r\n", " ").Replace("\r", " ").Replace("\n", " ");
		_label.text		= set_text;

		bool isBreak = false;
		// relativeSize.y is re-measured after each assignment, and characters are dropped from the
		// end until it is no more than _maxLine.
		while( _label.relativeSize.y > _maxLine )
		{
			isBreak				= true;
			int len				= set_text.Length;
			set_text			= set_text.Substring( 0, len - 1 );
			_label.text			= set_text;
		}
		if( isBreak )
		{
			// One more character is dropped to make room for the ellipsis added after it.
			int	length	= set_text.Length;
			set_text	= set_text.Substring( 0, ( length - 1 ) );
			_label.text	= set_text + "…";
		}
	}
}
