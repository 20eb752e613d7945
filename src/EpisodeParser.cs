/*
 * Turns episode script text into a list of character ids and an ordered list of tagged story
 * chapters, each holding its lines as EpisodeItems. The constructor parses everything at once. The
 * getters then find chapters by index or tag, and return a new "empty"-tagged chapter instead of
 * null when nothing matches. Character lines must appear before the chapter lines that use them,
 * because an episode line with a positive id is dropped unless that id is already listed. The
 * Is*Command methods map a command word to its enum by the word's position in the matching string
 * table.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EpisodeParser
{
    #region Constructor

    /// <summary>
    /// Holds the ids from the &lt;CharacterData&gt; section, each stored once as a boxed int.
    /// </summary>
    public ArrayList _charaList = null;
    private ArrayList _storychapterList = null;
    private int _chapter;

    /// <summary>
    /// In each command table, a word's index is the enum value returned for it, so the order must
    /// follow the matching enum.
    /// </summary>
    private readonly string[] _spCommand = { "select", "selectA", "selectB", "selectLoop", "selectEnd", "null", "auto", "empty" };
    private readonly string[] _charaComand = {"in","out","dmg", "shake_v", "shake_h", "shake_random", "hide","show","slide_to_l","slide_to_c","slide_to_r","slide_to_ml","slide_to_mr","slide_to_up","slide_to_down", "EmissionOfTaw"};
    private readonly string[] _normalCommand = {"bgm","se","bg","bg_cut","bg_color","bg_fire","fadeIn","fadeOut","reset_effect","FaceClear","FaceClearAll","flash", "alert", "wait","item","itemBg","itemOut", 
                                                "quake", "quakeStart", "quakeEnd", "QuakeBGTime", "Bomb", "Impulse", "VaneineSympathies", "VaneineLuminous", "NewtypeSympathies", "voice"};
    private readonly string[] _tutorialCommand = {"setWindowPosition", "execSeqCommand", "setTutorialTitle", "setPointer", "hold", "waitOnTap", "disableInputExcept", "disableAllInput", "enableFadeBG"};

    /// <summary>
    /// The text is parsed here and not kept afterwards.
    /// </summary>
    public EpisodeParser(string episodeTxt)
    {
        _charaList = new ArrayList();
        _storychapterList = new ArrayList();
        ParseData(episodeTxt);
    }
    #endregion

    #region Component Function

    #region Function Public

    public ArrayList GetCharaList()
    {
        return _charaList;
    }

    public int GetChapterID()
    {
        return _chapter;
    }

    public int GetStoryChapterNum()
    {
        return _storychapterList.Count;
    }
    /// <summary>
    /// Returns the index of the first chapter with this exact tag, or -1 if none matches.
    /// </summary>
    public int GetStoryChapterIndex(string name)
    {
        int idx = 0;
        foreach (StoryChapterData tagStory in _storychapterList)
        {
            if (tagStory._tag == name)
            {
                return idx;
            }
            idx++;
        }

        return -1;
    }
    public string GetStoryChapterName(int idx)
    {
        if (idx < 0 || idx >= _storychapterList.Count)
        {
            return string.Empty;
        }

        StoryChapterData tagStory = (StoryChapterData)_storychapterList[idx];
        // ConnectTextなら一つ後を返す
        if (tagStory._tag.Contains("E"))
        {
            // A tag containing an uppercase E anywhere is treated as a connector, and the next
            // chapter's tag is returned instead. If the connector is the last chapter, the result
            // is an empty string. Example: for tags A, E1, B, idx 1 gives "B".
            if (idx == _storychapterList.Count - 1)
            {
                return string.Empty;
            }
            tagStory = (StoryChapterData)_storychapterList[idx + 1];
        }

        return tagStory._tag;
    }
    public StoryChapterData GetStoryChapterData(int idx)
    {
        if (idx < 0 || idx >= _storychapterList.Count)
        {
            // Out-of-range indices get a fresh chapter with no items rather than null, and so do
            // unknown tags below.
            return new StoryChapterData("empty");
        }
        return (StoryChapterData)_storychapterList[idx];
    }
    public StoryChapterData GetStoryChapterData(string name)
    {
        foreach (StoryChapterData tagStory in _storychapterList)
        {
            if (tagStory._tag == name)
            {
                return tagStory;
            }
        }
        return new StoryChapterData("empty");
    }


    public bool IsStoryChapterExist(string name)
    {
        foreach (StoryChapterData tagStory in _storychapterList)
        {
            if (tagStory._tag == name)
            {
                return true;
            }
        }
        return false;
    }

    #endregion

    #region Data
    /// <summary>
    /// Holds one script line: a speaker name or a command word (optionally followed by ':' and
    /// more), a character id, dialog with line breaks, a slot and a window type.
    /// </summary>
    public struct EpisodeItem
    {
        public int _charaID;
        public string _charaNickName;
        public string _dialog;
        public CharaPosType _charaPosType;
        public int _windowType;

        public EpisodeItem(int id, string nickName, string dialog, CharaPosType type, int window)
        {
            _charaID = id;
            _charaNickName = nickName;
            _dialog = dialog;
            _charaPosType = type;
            _windowType = window;
        }
    }

    public class StoryChapterData
    {
        public string _tag;
        public List<EpisodeItem> _episodeList;

        public StoryChapterData(string tag)
        {
            _tag = tag;
            _episodeList = new List<EpisodeItem>();
        }
        public void AddEpisode(EpisodeItem item)
        {
            // flash command
            System.Func<EpisodeItem, string, bool> is_command_name = (input_item, command_name) =>
            {
                // Only the text before the first ':' is compared, with an exact, case-sensitive
                // match, so "bg:..." counts as bg.
                string[] splitedNickName = input_item._charaNickName.Split(':');
                if (splitedNickName.Length > 0 && splitedNickName[0] == command_name)
                {
                    return true;
                }
                return false;
            };
            // flash命令の場合は、bg命令と同時実行させるため前にwaitを挿入する.
            if (is_command_name(item, "flash"))
            {
                // The wait is added only if every item already in the chapter is one of the seven
                // background or sound commands below, which is also true for an empty chapter.
                // Example: [bg, bgm] followed by flash becomes [bg, bgm, wait "1", flash]. [bg, a
                // dialog line] followed by flash gets no wait.
                bool is_wait_needless = true;
                if (_episodeList.Count > 0)
                {
                    foreach (EpisodeItem listItem in _episodeList)
                    {
                        if (is_command_name(listItem, "bg") == false
                            && is_command_name(listItem, "bg_cut") == false
                            && is_command_name(listItem, "bg_color") == false
                            && is_command_name(listItem, "bg_fire") == false
                            && is_command_name(listItem, "bgm") == false
                            && is_command_name(listItem, "se") == false
                            && is_command_name(listItem, "voice") == false)
                        {
                            is_wait_needless = false;
                            break;
                        }
                    }
                }
                if (is_wait_needless)
                {
                    EpisodeItem waitItem = new EpisodeItem(0, "wait", "1", CharaPosType.Center, 0);
                    _episodeList.Add(waitItem);
                }
            }

            _episodeList.Add(item);
        }
    }

    /// <summary>
    /// GetCharaPosType returns Max for any code other than L, C, R, ML or MR.
    /// EpisodeCharaTransformer uses Max as its initial value.
    /// </summary>
    public enum CharaPosType
    {
        Left = 0,
        Center,
        Right,
        MidLeft,
        MidRight,
        Max,
    }
    private enum DataType
    {
        CharacterData = 0,
        StoryChapterData,
        EpisodeItem,
        Max
    }
    public enum Chara_CommandType
    {
        In = 0,
        Out,
        Damage,
        Shake_V,
        Shake_H,
        Shake_Random,
        Hide,
        Show,
        SlideTo_L,
        SlideTo_C,
        SlideTo_R,
        SlideTo_ML,
        SlideTo_MR,
        SlideTo_UP,
        SlideTo_DOWN,
        EmissionOfTaw,
        Max
    }
    public enum SP_CommandType
    {
        Select = 0,
        SelectA,
        SelectB,
        SelectLoop,
        SelectEnd,
        Null,
        Auto,
        Empty,
        Max
    }
    public enum Normal_CommandType
    {
        BGM = 0,
        SE,
        BG,
        BG_CUT,
        BG_COLOR,
        BG_FIRE,
        FadeIn,
        FadeOut,
        ResetEffect,
        FaceClear,
        FaceClearAll,
        Flash,
        Alert,
        Wait,
        Item,
        ItemBG,
        ItemOut,
        Quake,
        QuakeStart,
        QuakeEnd,
        QuakeBGTime,
        Bomb,
        Impulse,
        VaneineSympathies,
        VaneineLuminous,
        NewtypeSympathies,
        Voice,
        Max
    }
    public enum Tutorial_CommandType
    {
        SetWindowPosition = 0,
        ExecSeqCommand,
        SetTutorialTitle,
        SetPointer,
        HoldDrama,
        WaitOnTap,
        DisableInputExcept,
        EnableTouchBlock,
        EnableFadeBG,
        Max
    }
    public enum Window_CmmandType
    {
        None = 0,
        Loud,
        TutorialPilica,
        FadeFront,
        Dialog_Fastest,
        Dialog_Faster,
        Dialog_Fast,
        Max
    }
    #endregion
    #endregion

    #region Local Function
    private void ParseData(string data)
    {
        if (data.Length == 0)
        {
            return;
        }
        char[] separator = new char[] { '\r', '\n' };
        // Splitting on both CR and LF with RemoveEmptyEntries handles either line-ending style and
        // drops blank lines.
        string[] splitToken = data.Split(separator, System.StringSplitOptions.RemoveEmptyEntries);
        string token = string.Empty;
        int line = -1;
        // Max means no section has started yet, so lines before the first header fall through the
        // switch and are ignored.
        DataType type = DataType.Max;

        foreach (string currentLine in splitToken)
        {
            line++;
            if (currentLine == null ||
                currentLine.Length == 0)
            {
                continue;
            }

            // Everything after an exact "<END>" line is ignored.
            if (currentLine == "<END>")
            {
                break;
            }

            if (currentLine.Contains("<StoryChapterData="))
            {
                type = DataType.StoryChapterData;

                // The tag is the text after the first '=', minus the final character. Example:
                // "<StoryChapterData=A01>" gives "A01". A repeated tag still starts a new chapter,
                // but lookups by tag find the first one.
                token = currentLine.Remove(0, currentLine.IndexOf('=') + 1);
                token = token.Substring(0, token.Length - 1);
                AddStoryChapter(token);
                continue;
            }

            if (currentLine == "<CharacterData>")
            {
                type = DataType.CharacterData;
                continue;
            }

            switch (type)
            {
                case DataType.CharacterData:
                    {
                        // A character line needs exactly three comma fields. Only the second
                        // field, an int id, is kept, and duplicate ids are skipped.
                        string[] items = currentLine.Split(',');
                        if (items.Length != 3)
                        {
                            continue;
                        }

                        int id = 0;
                        if (Int32.TryParse(items[1], out id) == false)
                        {
                            continue;
                        }
                        if (IsCharaExist(id) == false)
                        {
                            _charaList.Add(id);
                        }
                    }
                    break;
                case DataType.StoryChapterData:
                    {
                        // An episode line needs exactly five fields, so a comma inside the dialog
                        // causes the whole line to be dropped.
                        string[] items = currentLine.Split(',');
                        if (items.Length != 5)
                        {
                            continue;
                        }
                        EpisodeItem item;

                        item._charaNickName = items[0];

                        int charaID;
                        if (Int32.TryParse(items[1], out charaID) == false)
                        {
                            continue;
                        }

                        // A positive id must already be listed in the character section unless the
                        // name is "null". Ids of 0 or below always pass.
                        if (charaID > 0 && item._charaNickName != "null" && _charaList.Contains(charaID) == false)
                        {
                            continue;
                        }
                        item._charaID = charaID;

                        token = items[2];
                        // Only <br> and <BR> become newlines; any other casing stays as literal
                        // text.
                        token = token.Replace("<br>", "\n");
                        token = token.Replace("<BR>", "\n");
                        item._dialog = token;


                        // An unknown position code stores Max rather than skipping the line.
                        item._charaPosType = GetCharaPosType(items[3]);

                        int windowType;
                        if (Int32.TryParse(items[4], out windowType) == false)
                        {
                            continue;
                        }
                        item._windowType = windowType;

                        // The item goes into the most recent chapter. type only becomes
                        // StoryChapterData after a header has added a chapter, so the list is
                        // never empty here.
                        int index = _storychapterList.Count - 1;
                        StoryChapterData story = (StoryChapterData)_storychapterList[index];
                        story.AddEpisode(item);
                    }
                    break;
            }
        }
    }

    private StoryChapterData AddStoryChapter(string tag)
    {
        StoryChapterData story = new StoryChapterData(tag);
        _storychapterList.Add(story);
        return story;
    }
    private bool IsCharaExist(int id)
    {
        foreach (int charaID in _charaList)
        {
            if (charaID == id)
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// Looks up the word with an exact, case-sensitive match and returns Max when it is not in the
    /// table.
    /// </summary>
    public SP_CommandType IsSpCommand(string cmd)
    {
        for (int i = 0; i < _spCommand.Length; i++)
        {
            if (cmd == _spCommand[i])
            {
                return (SP_CommandType)(i);
            }
        }
        return SP_CommandType.Max;
    }
    public Chara_CommandType IsCharaCommand(string cmd)
    {
        for (int i = 0; i < _charaComand.Length; i++)
        {
            if (cmd == _charaComand[i])
            {
                return (Chara_CommandType)(i);
            }
        }
        return Chara_CommandType.Max;
    }
    public Normal_CommandType IsNormalCommand(string cmd)
    {
        for (int i = 0; i < _normalCommand.Length; i++)
        {
            if (cmd == _normalCommand[i])
            {
                return (Normal_CommandType)(i);
            }
        }
        return Normal_CommandType.Max;
    }
    /// <summary>
    /// Matching goes by index alone, so "hold" returns HoldDrama and "disableAllInput" returns
    /// EnableTouchBlock.
    /// </summary>
    public Tutorial_CommandType IsTutorialCommand(string cmd)
    {
        for (int i = 0; i < _tutorialCommand.Length; i++)
        {
            if (cmd == _tutorialCommand[i])
            {
                return (Tutorial_CommandType)(i);
            }
        }
        return Tutorial_CommandType.Max;
    }

    private CharaPosType GetCharaPosType(string type)
    {
        if (type == "L")
        {
            return CharaPosType.Left;
        }
        else if (type == "C")
        {
            return CharaPosType.Center;
        }
        else if (type == "R")
        {
            return CharaPosType.Right;
        }
        else if (type == "ML")
        {
            return CharaPosType.MidLeft;
        }
        else if (type == "MR")
        {
            return CharaPosType.MidRight;
        }

        return CharaPosType.Max;
    }
    #endregion
}
