/*
 * Collects the asset paths a story needs by scanning its script text line by line, where section
 * tag lines switch between character and chapter parsing and an <END> line stops the scan.
 * Character lines register a chara texture path and remember the chara id; chapter lines add
 * background, item, voice cue sheet and face overlay paths, the last only for ids already seen in
 * a character section. Every path goes through AddSafely, so AssetList holds no nulls or
 * duplicates even across repeated IncrimentalParse calls, which share all state.
 */
using System;
using System.Collections.Generic;


public class EpisodeAssetInfo
{
	public enum SectionType : int
	{
		None = 0
		, Chara
		, Chapter
	}
	private const string CharacterDataTag = "<CharacterData>";
	private const string StoryChapterDataTag = "<StoryChapterData=";
	
	private const string DataEndTag = "<END>";
	
	private static readonly string[] SectionTags = new string[]{CharacterDataTag, StoryChapterDataTag};
	
	private static readonly string[] BgDataCommand = new string[]{"bg", "bg_cut"};
	private static readonly string[] ItemDataCommand = new string[]{"item", "itemBg"};
	private static readonly string VoiceDataCommand = "voice";
	
	
	
	private static readonly char[] LineSplitter = new char[]{'\r','\n'};
	private static readonly char DataSplitter = ',';
	
	private List<string> requiredAssetPathList = new List<string>();	// ストーリーで必要とするアセットのパスリスト
	
	private Dictionary<int, string> charaDataDict = new Dictionary<int, string>();	// key:CharaId, value:CharaFileName
	
	private List<string> voiceCharaList;
	
	/// <summary>
	/// Holds -999 until a background id is found; the chapter parser and IncrimentalParse both test
	/// for that value.
	/// </summary>
	private int startBgId;
	
	#region Properties
	public int StartBgID
	{
		get{ return startBgId;}
		private set{ startBgId = value;}
	}
	
	public List<string> VoiceCharaList
	{
		get { return voiceCharaList; }
		private set { voiceCharaList = value; }
	}
	#endregion
	
	public List<string> AssetList
	{
		get { return requiredAssetPathList; }
	}
	
	public EpisodeAssetInfo()
	{
		// 最初から必要な背景データ
		var backGroundPath = TextureUtil.GetFileFullPath(TextureUtil.Path.STORY_BG, 0, string.Empty);
		// Background 0 is required before any parsing, so AssetList starts with its path.
		requiredAssetPathList.AddSafely(backGroundPath);
		StartBgID = -999;
		VoiceCharaList = new List<string>();
	}
	
	/// <summary>
	/// ストーリアセット情報の（逐次的な）解析
	/// </summary>
	/// <param name="data">解析する文字列</param>
	public void IncrimentalParse(string data)
	{
		this.Parse(data);
		
		// After each chunk an unset start background becomes 0, so a bg command in a later chunk
		// can no longer set StartBgID.
		if( StartBgID == -999 )
		{
			StartBgID = 0;
		}
	}
	
	void Parse(string data)
	{
		if(string.IsNullOrEmpty(data))
		{
			return;
		}
		
		// RemoveEmptyEntries drops blank lines, including the empty entry between the two
		// characters of a CRLF pair.
		string[] lines = data.Split(LineSplitter, StringSplitOptions.RemoveEmptyEntries);
		
		// Each call starts outside any section, so lines before the first tag in a chunk are
		// skipped even if the previous chunk ended inside a section.
		SectionType section = SectionType.None;
		foreach( var line in lines)
		{
			if( IsDataEnd(line) )
			{
				// データ終端に到達したら解析を終了する
				break;
			}
			if( IsSectionTagLine(line) )
			{
				// セッションの切り替わりチェック
				section = GetCurrentSection(line);
				continue;
			}
			
			switch( section )
			{
			case SectionType.Chara:
				{
					// キャラクタデータの取得
					ReadCharacterDataLine(line);
				}
				break;
				
			case SectionType.Chapter:
				{
					// チャプターデータの取得
					ReadStoryChapterDataLine(line);
				}
				break;
				
			default:
				break;
			};
			
			
		}
	}
	
	
	bool IsDataEnd(string checkLine)
	{
		return (checkLine == EpisodeAssetInfo.DataEndTag);
	}
	
	bool IsSectionTagLine(string checkLine)
	{
		return checkLine.ContainsAny(SectionTags);
	}
	
	SectionType GetCurrentSection(string sectionTagLine)
	{
		// Tag lines are found by substring, but the character tag must match the whole line; a
		// line containing it plus other text yields None and the following lines are skipped until
		// the next tag.
		if(sectionTagLine == CharacterDataTag)
		{
			return SectionType.Chara;
		}
		else if (sectionTagLine.Contains(StoryChapterDataTag))
		{
			return SectionType.Chapter;
		}
		else
		{
			// 対象外のセッション
			return SectionType.None;
		}
	}
	
	void ReadCharacterDataLine(string line)
	{
		var dataArray = line.Split(EpisodeAssetInfo.DataSplitter);
		// Needs exactly three comma-separated fields; field 1 must parse as a non-negative id, so
		// "Hero,5,x" registers id 5 and keeps "Hero" as its dictionary value.
		if(dataArray.Length != 3) // 3こしかない
		{
			return;
		}
		
		int charaId = 0;
		if( int.TryParse(dataArray[1], out charaId) && charaId >= 0 )
		{
			var path = TextureUtil.GetFileFullPath(TextureUtil.Path.STORY_CHARA, charaId, string.Empty);
			requiredAssetPathList.AddSafely(path);
			charaDataDict.AddSafely (charaId, dataArray [0]);
		}
	}
	
	void ReadStoryChapterDataLine(string line)
	{
		var dataArray = line.Split(EpisodeAssetInfo.DataSplitter);
		// Needs exactly five fields; field 0 selects the command and field 2 carries its id or
		// name.
		if(dataArray.Length != 5) // 5こしかない
		{
			return;
		}
		
		if(IsBgDataCommand(dataArray[0]))
		{	//背景データ
			int bgId = 0;
			// 背景データのチェック
			if( int.TryParse(dataArray[2], out bgId) && bgId >= 0)
			{
				// 最初の背景ID
				if( StartBgID == -999 )
				{
					// The first non-negative bg id seen wins; later ones only add paths.
					StartBgID = bgId;
				}
				
				var path = TextureUtil.GetFileFullPath(TextureUtil.Path.STORY_BG, bgId, string.Empty);
				requiredAssetPathList.AddSafely(path);
				
			}
		}
		else if( IsItemDataCommand(dataArray[0]) )
		{
			// Only text before the first colon counts, so "12:a" gives item id "12"; an empty
			// result is ignored.
			var itemId = dataArray[2].Split(':')[0];
			if(itemId.Length > 0)
			{
				var path = TextureUtil.GetFileFullPath(TextureUtil.Path.STORY_ITEM, itemId, string.Empty);
				requiredAssetPathList.AddSafely(path);
			}
		}
		else if( IsVoiceDataCommand(dataArray[0]) )
		{
			// Cuesheetを登録
			var cueSheetPath = dataArray[2].Split(':')[0];
			if(cueSheetPath.Length > 0)
			{
				var cueSheetName = AssetPathUtil.StoryVoiceCueSheetName(cueSheetPath);
				requiredAssetPathList.AddSafely(cueSheetName);
				// AssetList receives the cue sheet name derived from the path, while
				// VoiceCharaList keeps the plain path.
				voiceCharaList.AddSafely(cueSheetPath);
			}
		}
		else if( IsFaceOverlay(dataArray[0]) )
		{
			// A command field with at least four colon-separated parts is a face overlay;
			// "a:b:c:face" supplies the contents name "face", and the path is added only if field
			// 1 parses to an id from a character section.
			int charaId = 0;
			if( int.TryParse(dataArray[1], out charaId))
			{
				if( charaDataDict.ContainsKey(charaId) )
				{
					string contentsName = dataArray[0].Split(':')[3];
					
					var path = TextureUtil.GetFileFullPath(TextureUtil.Path.STORY_CHARA, charaId, contentsName);
					requiredAssetPathList.AddSafely(path);
				}
			}
		}
	}
	
	bool IsBgDataCommand(string data)
	{
		return data.IsMatchAny(BgDataCommand);
	}
	
	bool IsItemDataCommand(string data)
	{
		return data.IsMatchAny(ItemDataCommand);
	}
	
	bool IsVoiceDataCommand(string data)
	{
		return data == VoiceDataCommand;
	}
	
	bool IsFaceOverlay(string data)
	{
		var array = data.Split (':');
		if (array.Length > 3) {
			return true;
		}
		
		return false;
	}
}


/// <summary>
/// イベント時のドラマ性格
/// </summary>
public class SSvDramaBaseData
{
	public int id;          //INDEX:1     PK, イベントID
	public int timing;          //INDEX:2     Wave完了後のドラマタイミング. 100以上は最終ターン時. それ以外は対応Waveの内部ターン数
	public string story;          //INDEX:3     ストーリー
}
