/*
 * Converts server data that has already been parsed into string-keyed dictionaries of objects,
 * with lists for arrays, into the SSv record types for skills, remodel, parts and pilot chips.
 * Most record types get a private Core method that copies named keys into the fields of a target
 * passed by ref. Public wrappers locate one record, a flat array or a jagged array under a key and
 * pass every element to that Core method. All methods share one StringBuilder passed by ref, and a
 * wrapper appends "convert error" and the key when the key is absent. The methods shown keep no
 * state of their own, so they can be called in any order.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;


public partial class ServerResponseParseHelper {
    /// <summary>
    /// Reads a list of lists under stName into a jagged array, sizing each level from its list
    /// count before filling it. For example, {"k":[[{..},{..}],[]]} yields target.Length 2,
    /// target[0].Length 2 and target[1].Length 0. An empty outer list gives a zero-length array and
    /// no error text. Each element is filled by ParseStruct_SSvSkillSupportBaseData_Core.
    /// </summary>
    public static void ParseStructArrayArray_SSvSkillSupportBaseData(Dictionary<string, System.Object> dictionary, string stName, ref SSvSkillSupportBaseData[][] target, ref StringBuilder stringBuilder){
        if(dictionary.ContainsKey(stName)){
            // This cast throws InvalidCastException if the value under stName is not a
            // List<System.Object>, such as a single object or a plain number. Nothing is appended
            // to the builder in that case; the exception simply propagates to the caller.
            List<System.Object> jsonArray1 = (List<System.Object>)dictionary[stName];
            // target is reassigned before any element is parsed. If a later cast throws, the
            // caller's variable therefore already holds this new, partly filled array rather than
            // its old value.
            target = new SSvSkillSupportBaseData[jsonArray1.Count][];
            int count1 = 0;
            // A foreach with a typed iteration variable casts each outer item to
            // List<System.Object>. A non-list item throws here. A null item passes the cast but
            // fails at co1.Count with NullReferenceException.
            foreach(List<System.Object> co1 in jsonArray1){
                target[count1] = new SSvSkillSupportBaseData[co1.Count];
                int count2 = 0;
                foreach(System.Object co2 in co1){
                    // A fresh instance goes into the slot before Core runs, so Core fills a new
                    // value and nothing from an earlier occupant of the slot carries over.
                    target[count1][count2] = new SSvSkillSupportBaseData();
                    Dictionary<string,System.Object> jsonMember =(Dictionary<string,System.Object>)co2;
                    // Passing ref target[count1][count2] gives Core the array slot itself. Its
                    // field writes land directly in the jagged array, with no copy-back step
                    // afterwards.
                    ParseStruct_SSvSkillSupportBaseData_Core(jsonMember, ref target[count1][count2],ref stringBuilder);
                    count2++;
                }
                count1++;
            }
        } else { 
            // A missing key only appends this line and returns, and target keeps whatever the
            // caller passed in. The builder text is the only sign that distinguishes a missing key
            // from a present but empty list.
            stringBuilder.AppendLine("convert error " + stName); 
        }
        
    }
    /// <summary>
    /// Copies 24 integer keys into target: lv, fifteen f_ keys (three numbered keys for each of the
    /// ssr, sr, r, uc and c suffixes), mind_a to mind_e, and finish_1 to finish_3. Each call reads
    /// one key independently, so the order of the calls carries no meaning. The dictionary is the
    /// record's own object; the wrappers below do the lookup under stName first. The same builder
    /// reaches every helper call.
    /// </summary>
    private static void ParseStruct_SSvSkillExperienceBaseData_Core(Dictionary<string, System.Object> dictionary, ref SSvSkillExperienceBaseData target,ref StringBuilder stringBuilder){ 
        ParseInt(dictionary,"lv", ref target.lv, ref stringBuilder ); 
        ParseInt(dictionary,"f_1_ssr", ref target.f_1_ssr, ref stringBuilder ); 
        ParseInt(dictionary,"f_2_ssr", ref target.f_2_ssr, ref stringBuilder ); 
        ParseInt(dictionary,"f_3_ssr", ref target.f_3_ssr, ref stringBuilder ); 
        ParseInt(dictionary,"f_1_sr", ref target.f_1_sr, ref stringBuilder ); 
        ParseInt(dictionary,"f_2_sr", ref target.f_2_sr, ref stringBuilder ); 
        ParseInt(dictionary,"f_3_sr", ref target.f_3_sr, ref stringBuilder ); 
        ParseInt(dictionary,"f_1_r", ref target.f_1_r, ref stringBuilder ); 
        ParseInt(dictionary,"f_2_r", ref target.f_2_r, ref stringBuilder ); 
        ParseInt(dictionary,"f_3_r", ref target.f_3_r, ref stringBuilder ); 
        ParseInt(dictionary,"f_1_uc", ref target.f_1_uc, ref stringBuilder ); 
        ParseInt(dictionary,"f_2_uc", ref target.f_2_uc, ref stringBuilder ); 
        ParseInt(dictionary,"f_3_uc", ref target.f_3_uc, ref stringBuilder ); 
        ParseInt(dictionary,"f_1_c", ref target.f_1_c, ref stringBuilder ); 
        ParseInt(dictionary,"f_2_c", ref target.f_2_c, ref stringBuilder ); 
        ParseInt(dictionary,"f_3_c", ref target.f_3_c, ref stringBuilder ); 
        ParseInt(dictionary,"mind_a", ref target.mind_a, ref stringBuilder ); 
        ParseInt(dictionary,"mind_b", ref target.mind_b, ref stringBuilder ); 
        ParseInt(dictionary,"mind_c", ref target.mind_c, ref stringBuilder ); 
        ParseInt(dictionary,"mind_d", ref target.mind_d, ref stringBuilder ); 
        ParseInt(dictionary,"mind_e", ref target.mind_e, ref stringBuilder ); 
        ParseInt(dictionary,"finish_1", ref target.finish_1, ref stringBuilder ); 
        ParseInt(dictionary,"finish_2", ref target.finish_2, ref stringBuilder ); 
        ParseInt(dictionary,"finish_3", ref target.finish_3, ref stringBuilder ); 
        } 
    /// <summary>
    /// Parses one record that is stored as a nested object under stName. The value must be a
    /// Dictionary&lt;string, System.Object&gt;; anything else throws at the cast.
    /// </summary>
    public static void ParseStruct_SSvSkillExperienceBaseData(Dictionary<string, System.Object> dictionary, string stName, ref SSvSkillExperienceBaseData target, ref StringBuilder stringBuilder){
        if(dictionary.ContainsKey(stName)){
            // This assignment runs only when the key exists. On a missing key target is left
            // exactly as passed in, and only the error line records the miss.
            target = new SSvSkillExperienceBaseData();
            Dictionary<string,System.Object> jsonChild1 = (Dictionary<string,System.Object>)dictionary[stName];
            ParseStruct_SSvSkillExperienceBaseData_Core(jsonChild1, ref target, ref stringBuilder);
        } else { 
            stringBuilder.AppendLine("convert error " + stName); 
        }
    }

    /// <summary>
    /// Flat-array form: a list of objects under stName becomes an array of the same length and
    /// order, with element i taken from list item i. For example, three objects give target.Length
    /// 3, and count1 runs 0, 1, 2.
    /// </summary>
    public static void ParseStructArray_SSvSkillExperienceBaseData(Dictionary<string, System.Object> dictionary, string stName, ref SSvSkillExperienceBaseData[] target, ref StringBuilder stringBuilder){
        if(dictionary.ContainsKey(stName)){
            List<System.Object> jsonArray1 = (List<System.Object>)dictionary[stName];
            // Sizing from jsonArray1.Count keeps count1 in range, because the loop visits exactly
            // Count items.
            target = new SSvSkillExperienceBaseData[jsonArray1.Count];
            int count1 = 0;
            foreach(System.Object co in jsonArray1){
                target[count1] = new SSvSkillExperienceBaseData();
                // Each list item must itself be an object dictionary. A number, string or nested
                // list here throws InvalidCastException and stops the whole array part-way.
                Dictionary<string,System.Object> jsonMember =(Dictionary<string,System.Object>)co;
                ParseStruct_SSvSkillExperienceBaseData_Core(jsonMember, ref target[count1],ref stringBuilder);
                count1++;
            }
        } else { 
            stringBuilder.AppendLine("convert error " + stName); 
        }
    }

    /// <summary>
    /// Jagged form for experience records, built in the same way as the skill support version
    /// above. Rows are allocated one at a time while the outer list is walked.
    /// </summary>
    public static void ParseStructArrayArray_SSvSkillExperienceBaseData(Dictionary<string, System.Object> dictionary, string stName, ref SSvSkillExperienceBaseData[][] target, ref StringBuilder stringBuilder){
        if(dictionary.ContainsKey(stName)){
            List<System.Object> jsonArray1 = (List<System.Object>)dictionary[stName];
            target = new SSvSkillExperienceBaseData[jsonArray1.Count][];
            int count1 = 0;
            foreach(List<System.Object> co1 in jsonArray1){
                // Inner lists may differ in length, so each row is sized from its own co1.Count.
                // For example, [[a],[b,c,d]] gives rows of length 1 and 3.
                target[count1] = new SSvSkillExperienceBaseData[co1.Count];
                int count2 = 0;
                foreach(System.Object co2 in co1){
                    target[count1][count2] = new SSvSkillExperienceBaseData();
                    Dictionary<string,System.Object> jsonMember =(Dictionary<string,System.Object>)co2;
                    // count2 restarts at zero for every row, so the row index (count1) and the
                    // element index (count2) stay independent.
                    ParseStruct_SSvSkillExperienceBaseData_Core(jsonMember, ref target[count1][count2],ref stringBuilder);
                    count2++;
                }
                count1++;
            }
        } else { 
            stringBuilder.AppendLine("convert error " + stName); 
        }
        
    }
    /// <summary>
    /// Fills a gekitai bonus record from mixed types. id and the cond1 and prm type codes go
    /// through ParseInt, their paired values through ParseFloat, and name, image, icon and detail
    /// through ParseString. Each type key is read just before its matching value, keeping the cond1
    /// pair and the five prm pairs together.
    /// </summary>
    private static void ParseStruct_SSvSkillGekitaiBonusBaseData_Core(Dictionary<string, System.Object> dictionary, ref SSvSkillGekitaiBonusBaseData target,ref StringBuilder stringBuilder){ 
        ParseInt(dictionary,"id", ref target.id, ref stringBuilder ); 
        ParseString(dictionary,"name", ref target.name, ref stringBuilder ); 
        ParseInt(dictionary,"cond1_type", ref target.cond1_type, ref stringBuilder ); 
        ParseFloat(dictionary,"cond1_val", ref target.cond1_val, ref stringBuilder ); 
        ParseInt(dictionary,"prm1_type", ref target.prm1_type, ref stringBuilder ); 
        ParseFloat(dictionary,"prm1_val", ref target.prm1_val, ref stringBuilder ); 
        ParseInt(dictionary,"prm2_type", ref target.prm2_type, ref stringBuilder ); 
        ParseFloat(dictionary,"prm2_val", ref target.prm2_val, ref stringBuilder ); 
        ParseInt(dictionary,"prm3_type", ref target.prm3_type, ref stringBuilder ); 
        ParseFloat(dictionary,"prm3_val", ref target.prm3_val, ref stringBuilder ); 
        ParseInt(dictionary,"prm4_type", ref target.prm4_type, ref stringBuilder ); 
        ParseFloat(dictionary,"prm4_val", ref target.prm4_val, ref stringBuilder ); 
        ParseInt(dictionary,"prm5_type", ref target.prm5_type, ref stringBuilder ); 
        ParseFloat(dictionary,"prm5_val", ref target.prm5_val, ref stringBuilder ); 
        ParseString(dictionary,"image", ref target.image, ref stringBuilder ); 
        ParseString(dictionary,"icon", ref target.icon, ref stringBuilder ); 
        ParseString(dictionary,"detail", ref target.detail, ref stringBuilder ); 
        } 
    /// <summary>
    /// Single-record wrapper for gekitai bonus data. It expects an object under stName and leaves
    /// target unchanged when the key is missing.
    /// </summary>
    public static void ParseStruct_SSvSkillGekitaiBonusBaseData(Dictionary<string, System.Object> dictionary, string stName, ref SSvSkillGekitaiBonusBaseData target, ref StringBuilder stringBuilder){
        if(dictionary.ContainsKey(stName)){
            target = new SSvSkillGekitaiBonusBaseData();
            Dictionary<string,System.Object> jsonChild1 = (Dictionary<string,System.Object>)dictionary[stName];
            ParseStruct_SSvSkillGekitaiBonusBaseData_Core(jsonChild1, ref target, ref stringBuilder);
        } else { 
            stringBuilder.AppendLine("convert error " + stName); 
        }
    }

    /// <summary>
    /// Items keep their list order, so target[i] comes from the i-th object. Duplicate objects
    /// produce duplicate entries; nothing is merged or checked by id.
    /// </summary>
    public static void ParseStructArray_SSvSkillGekitaiBonusBaseData(Dictionary<string, System.Object> dictionary, string stName, ref SSvSkillGekitaiBonusBaseData[] target, ref StringBuilder stringBuilder){
        if(dictionary.ContainsKey(stName)){
            List<System.Object> jsonArray1 = (List<System.Object>)dictionary[stName];
            target = new SSvSkillGekitaiBonusBaseData[jsonArray1.Count];
            int count1 = 0;
            foreach(System.Object co in jsonArray1){
                // A new record is placed in the slot before Core fills it, matching the pattern
                // used for every other array element in this class.
                target[count1] = new SSvSkillGekitaiBonusBaseData();
                Dictionary<string,System.Object> jsonMember =(Dictionary<string,System.Object>)co;
                ParseStruct_SSvSkillGekitaiBonusBaseData_Core(jsonMember, ref target[count1],ref stringBuilder);
                count1++;
            }
        } else { 
            stringBuilder.AppendLine("convert error " + stName); 
        }
    }

    /// <summary>
    /// Jagged wrapper for gekitai bonus data. An empty inner list yields a zero-length row rather
    /// than a null row.
    /// </summary>
    public static void ParseStructArrayArray_SSvSkillGekitaiBonusBaseData(Dictionary<string, System.Object> dictionary, string stName, ref SSvSkillGekitaiBonusBaseData[][] target, ref StringBuilder stringBuilder){
        if(dictionary.ContainsKey(stName)){
            List<System.Object> jsonArray1 = (List<System.Object>)dictionary[stName];
            target = new SSvSkillGekitaiBonusBaseData[jsonArray1.Count][];
            int count1 = 0;
            // Each outer item must be a list. Mixing objects and lists at this level throws at the
            // implicit foreach cast.
            foreach(List<System.Object> co1 in jsonArray1){
                target[count1] = new SSvSkillGekitaiBonusBaseData[co1.Count];
                int count2 = 0;
                foreach(System.Object co2 in co1){
                    target[count1][count2] = new SSvSkillGekitaiBonusBaseData();
                    Dictionary<string,System.Object> jsonMember =(Dictionary<string,System.Object>)co2;
                    ParseStruct_SSvSkillGekitaiBonusBaseData_Core(jsonMember, ref target[count1][count2],ref stringBuilder);
                    count2++;
                }
                count1++;
            }
        } else { 
            stringBuilder.AppendLine("convert error " + stName); 
        }
        
    }
    /// <summary>
    /// Apart from the integer id, every field is a float. They are read as fifteen values: the n,
    /// hn, r, sr and ssr prefixes, each with fast, normal and slow keys.
    /// </summary>
    private static void ParseStruct_SSvRemodelGrowthBaseData_Core(Dictionary<string, System.Object> dictionary, ref SSvRemodelGrowthBaseData target,ref StringBuilder stringBuilder){ 
        ParseInt(dictionary,"id", ref target.id, ref stringBuilder ); 
        ParseFloat(dictionary,"n_fast", ref target.n_fast, ref stringBuilder ); 
        ParseFloat(dictionary,"n_normal", ref target.n_normal, ref stringBuilder ); 
        ParseFloat(dictionary,"n_slow", ref target.n_slow, ref stringBuilder ); 
        ParseFloat(dictionary,"hn_fast", ref target.hn_fast, ref stringBuilder ); 
        ParseFloat(dictionary,"hn_normal", ref target.hn_normal, ref stringBuilder ); 
        ParseFloat(dictionary,"hn_slow", ref target.hn_slow, ref stringBuilder ); 
        ParseFloat(dictionary,"r_fast", ref target.r_fast, ref stringBuilder ); 
        ParseFloat(dictionary,"r_normal", ref target.r_normal, ref stringBuilder ); 
        ParseFloat(dictionary,"r_slow", ref target.r_slow, ref stringBuilder ); 
        ParseFloat(dictionary,"sr_fast", ref target.sr_fast, ref stringBuilder ); 
        ParseFloat(dictionary,"sr_normal", ref target.sr_normal, ref stringBuilder ); 
        ParseFloat(dictionary,"sr_slow", ref target.sr_slow, ref stringBuilder ); 
        ParseFloat(dictionary,"ssr_fast", ref target.ssr_fast, ref stringBuilder ); 
        ParseFloat(dictionary,"ssr_normal", ref target.ssr_normal, ref stringBuilder ); 
        ParseFloat(dictionary,"ssr_slow", ref target.ssr_slow, ref stringBuilder ); 
        } 
    /// <summary>
    /// Reads one growth record from the object under stName into a newly created target.
    /// </summary>
    public static void ParseStruct_SSvRemodelGrowthBaseData(Dictionary<string, System.Object> dictionary, string stName, ref SSvRemodelGrowthBaseData target, ref StringBuilder stringBuilder){
        if(dictionary.ContainsKey(stName)){
            target = new SSvRemodelGrowthBaseData();
            Dictionary<string,System.Object> jsonChild1 = (Dictionary<string,System.Object>)dictionary[stName];
            ParseStruct_SSvRemodelGrowthBaseData_Core(jsonChild1, ref target, ref stringBuilder);
        } else { 
            stringBuilder.AppendLine("convert error " + stName); 
        }
    }

    /// <summary>
    /// Array wrapper for growth records. An empty list yields a zero-length array and appends
    /// nothing to the builder.
    /// </summary>
    public static void ParseStructArray_SSvRemodelGrowthBaseData(Dictionary<string, System.Object> dictionary, string stName, ref SSvRemodelGrowthBaseData[] target, ref StringBuilder stringBuilder){
        if(dictionary.ContainsKey(stName)){
            List<System.Object> jsonArray1 = (List<System.Object>)dictionary[stName];
            target = new SSvRemodelGrowthBaseData[jsonArray1.Count];
            int count1 = 0;
            foreach(System.Object co in jsonArray1){
                target[count1] = new SSvRemodelGrowthBaseData();
                Dictionary<string,System.Object> jsonMember =(Dictionary<string,System.Object>)co;
                // Core writes into target[count1] through ref, so the array element is filled in
                // place.
                ParseStruct_SSvRemodelGrowthBaseData_Core(jsonMember, ref target[count1],ref stringBuilder);
                count1++;
            }
        } else { 
            stringBuilder.AppendLine("convert error " + stName); 
        }
    }

    /// <summary>
    /// Jagged wrapper for growth records, built row by row from nested lists.
    /// </summary>
    public static void ParseStructArrayArray_SSvRemodelGrowthBaseData(Dictionary<string, System.Object> dictionary, string stName, ref SSvRemodelGrowthBaseData[][] target, ref StringBuilder stringBuilder){
        if(dictionary.ContainsKey(stName)){
            List<System.Object> jsonArray1 = (List<System.Object>)dictionary[stName];
            target = new SSvRemodelGrowthBaseData[jsonArray1.Count][];
            int count1 = 0;
            foreach(List<System.Object> co1 in jsonArray1){
                // Row length comes from the inner list, so ragged input is kept as is; no padding
                // or truncation happens.
                target[count1] = new SSvRemodelGrowthBaseData[co1.Count];
                int count2 = 0;
                foreach(System.Object co2 in co1){
                    target[count1][count2] = new SSvRemodelGrowthBaseData();
                    Dictionary<string,System.Object> jsonMember =(Dictionary<string,System.Object>)co2;
                    ParseStruct_SSvRemodelGrowthBaseData_Core(jsonMember, ref target[count1][count2],ref stringBuilder);
                    count2++;
                }
                count1++;
            }
        } else { 
            stringBuilder.AppendLine("convert error " + stName); 
        }
        
    }
    /// <summary>
    /// Reads four fields: an integer id, a string name, an integer type code and a float val.
    /// </summary>
    private static void ParseStruct_SSvRemodelBonusBaseData_Core(Dictionary<string, System.Object> dictionary, ref SSvRemodelBonusBaseData target,ref StringBuilder stringBuilder){ 
        ParseInt(dictionary,"id", ref target.id, ref stringBuilder ); 
        ParseString(dictionary,"name", ref target.name, ref stringBuilder ); 
        ParseInt(dictionary,"type", ref target.type, ref stringBuilder ); 
        ParseFloat(dictionary,"val", ref target.val, ref stringBuilder ); 
        } 
    /// <summary>
    /// Single-record wrapper for remodel bonus data. A missing key leaves target as the caller
    /// supplied it.
    /// </summary>
    public static void ParseStruct_SSvRemodelBonusBaseData(Dictionary<string, System.Object> dictionary, string stName, ref SSvRemodelBonusBaseData target, ref StringBuilder stringBuilder){
        if(dictionary.ContainsKey(stName)){
            target = new SSvRemodelBonusBaseData();
            Dictionary<string,System.Object> jsonChild1 = (Dictionary<string,System.Object>)dictionary[stName];
            ParseStruct_SSvRemodelBonusBaseData_Core(jsonChild1, ref target, ref stringBuilder);
        } else { 
            stringBuilder.AppendLine("convert error " + stName); 
        }
    }

    /// <summary>
    /// Array wrapper for remodel bonus data; element order follows the source list.
    /// </summary>
    public static void ParseStructArray_SSvRemodelBonusBaseData(Dictionary<string, System.Object> dictionary, string stName, ref SSvRemodelBonusBaseData[] target, ref StringBuilder stringBuilder){
        if(dictionary.ContainsKey(stName)){
            List<System.Object> jsonArray1 = (List<System.Object>)dictionary[stName];
            target = new SSvRemodelBonusBaseData[jsonArray1.Count];
            int count1 = 0;
            foreach(System.Object co in jsonArray1){
                target[count1] = new SSvRemodelBonusBaseData();
                Dictionary<string,System.Object> jsonMember =(Dictionary<string,System.Object>)co;
                ParseStruct_SSvRemodelBonusBaseData_Core(jsonMember, ref target[count1],ref stringBuilder);
                count1++;
            }
        } else { 
            stringBuilder.AppendLine("convert error " + stName); 
        }
    }

    /// <summary>
    /// Jagged wrapper for remodel bonus data. The outer array length equals the number of inner
    /// lists.
    /// </summary>
    public static void ParseStructArrayArray_SSvRemodelBonusBaseData(Dictionary<string, System.Object> dictionary, string stName, ref SSvRemodelBonusBaseData[][] target, ref StringBuilder stringBuilder){
        if(dictionary.ContainsKey(stName)){
            List<System.Object> jsonArray1 = (List<System.Object>)dictionary[stName];
            target = new SSvRemodelBonusBaseData[jsonArray1.Count][];
            int count1 = 0;
            foreach(List<System.Object> co1 in jsonArray1){
                target[count1] = new SSvRemodelBonusBaseData[co1.Count];
                int count2 = 0;
                foreach(System.Object co2 in co1){
                    target[count1][count2] = new SSvRemodelBonusBaseData();
                    Dictionary<string,System.Object> jsonMember =(Dictionary<string,System.Object>)co2;
                    ParseStruct_SSvRemodelBonusBaseData_Core(jsonMember, ref target[count1][count2],ref stringBuilder);
                    count2++;
                }
                count1++;
            }
        } else { 
            stringBuilder.AppendLine("convert error " + stName); 
        }
        
    }
    /// <summary>
    /// Reads an integer type plus val, which ParseIntArray fills as an int array. One cost record
    /// can therefore carry several integers against a single type.
    /// </summary>
    private static void ParseStruct_SSvRemodelCostBaseData_Core(Dictionary<string, System.Object> dictionary, ref SSvRemodelCostBaseData target,ref StringBuilder stringBuilder){ 
        ParseInt(dictionary,"type", ref target.type, ref stringBuilder ); 
        ParseIntArray(dictionary,"val", ref target.val, ref stringBuilder ); 
        } 
    /// <summary>
    /// Single-record wrapper for cost data. The nested val list is handled inside Core, not by this
    /// wrapper.
    /// </summary>
    public static void ParseStruct_SSvRemodelCostBaseData(Dictionary<string, System.Object> dictionary, string stName, ref SSvRemodelCostBaseData target, ref StringBuilder stringBuilder){
        if(dictionary.ContainsKey(stName)){
            target = new SSvRemodelCostBaseData();
            Dictionary<string,System.Object> jsonChild1 = (Dictionary<string,System.Object>)dictionary[stName];
            ParseStruct_SSvRemodelCostBaseData_Core(jsonChild1, ref target, ref stringBuilder);
        } else { 
            stringBuilder.AppendLine("convert error " + stName); 
        }
    }

    /// <summary>
    /// An outer list of cost objects, each holding its own list under val, gives two levels of
    /// arrays. The wrapper builds target, and Core builds target[i].val for each item.
    /// </summary>
    public static void ParseStructArray_SSvRemodelCostBaseData(Dictionary<string, System.Object> dictionary, string stName, ref SSvRemodelCostBaseData[] target, ref StringBuilder stringBuilder){
        if(dictionary.ContainsKey(stName)){
            List<System.Object> jsonArray1 = (List<System.Object>)dictionary[stName];
            target = new SSvRemodelCostBaseData[jsonArray1.Count];
            int count1 = 0;
            foreach(System.Object co in jsonArray1){
                target[count1] = new SSvRemodelCostBaseData();
                Dictionary<string,System.Object> jsonMember =(Dictionary<string,System.Object>)co;
                ParseStruct_SSvRemodelCostBaseData_Core(jsonMember, ref target[count1],ref stringBuilder);
                count1++;
            }
        } else { 
            stringBuilder.AppendLine("convert error " + stName); 
        }
    }

    /// <summary>
    /// Jagged wrapper for cost records, which makes three levels once each record's val array is
    /// counted. For example, [[{"type":1,"val":[2,3]}]] gives target[0][0].val with length 2.
    /// </summary>
    public static void ParseStructArrayArray_SSvRemodelCostBaseData(Dictionary<string, System.Object> dictionary, string stName, ref SSvRemodelCostBaseData[][] target, ref StringBuilder stringBuilder){
        if(dictionary.ContainsKey(stName)){
            List<System.Object> jsonArray1 = (List<System.Object>)dictionary[stName];
            target = new SSvRemodelCostBaseData[jsonArray1.Count][];
            int count1 = 0;
            foreach(List<System.Object> co1 in jsonArray1){
                target[count1] = new SSvRemodelCostBaseData[co1.Count];
                int count2 = 0;
                foreach(System.Object co2 in co1){
                    target[count1][count2] = new SSvRemodelCostBaseData();
                    Dictionary<string,System.Object> jsonMember =(Dictionary<string,System.Object>)co2;
                    ParseStruct_SSvRemodelCostBaseData_Core(jsonMember, ref target[count1][count2],ref stringBuilder);
                    count2++;
                }
                count1++;
            }
        } else { 
            stringBuilder.AppendLine("convert error " + stName); 
        }
        
    }
    /// <summary>
    /// Reads id, name and slot, then five type/value pairs (an int p_type and a float p_val each).
    /// After those come type, sell_ring, sell_gold, the ma to md integers, detail and open_qid.
    /// Every field is read independently from the same dictionary.
    /// </summary>
    private static void ParseStruct_SSvPartsBaseData_Core(Dictionary<string, System.Object> dictionary, ref SSvPartsBaseData target,ref StringBuilder stringBuilder){ 
        ParseInt(dictionary,"id", ref target.id, ref stringBuilder ); 
        ParseString(dictionary,"name", ref target.name, ref stringBuilder ); 
        ParseInt(dictionary,"slot", ref target.slot, ref stringBuilder ); 
        ParseInt(dictionary,"p1_type", ref target.p1_type, ref stringBuilder ); 
        ParseFloat(dictionary,"p1_val", ref target.p1_val, ref stringBuilder ); 
        ParseInt(dictionary,"p2_type", ref target.p2_type, ref stringBuilder ); 
        ParseFloat(dictionary,"p2_val", ref target.p2_val, ref stringBuilder ); 
        ParseInt(dictionary,"p3_type", ref target.p3_type, ref stringBuilder ); 
        ParseFloat(dictionary,"p3_val", ref target.p3_val, ref stringBuilder ); 
        ParseInt(dictionary,"p4_type", ref target.p4_type, ref stringBuilder ); 
        ParseFloat(dictionary,"p4_val", ref target.p4_val, ref stringBuilder ); 
        ParseInt(dictionary,"p5_type", ref target.p5_type, ref stringBuilder ); 
        ParseFloat(dictionary,"p5_val", ref target.p5_val, ref stringBuilder ); 
        ParseInt(dictionary,"type", ref target.type, ref stringBuilder ); 
        ParseInt(dictionary,"sell_ring", ref target.sell_ring, ref stringBuilder ); 
        ParseInt(dictionary,"sell_gold", ref target.sell_gold, ref stringBuilder ); 
        ParseInt(dictionary,"ma", ref target.ma, ref stringBuilder ); 
        ParseInt(dictionary,"mb", ref target.mb, ref stringBuilder ); 
        ParseInt(dictionary,"mc", ref target.mc, ref stringBuilder ); 
        ParseInt(dictionary,"md", ref target.md, ref stringBuilder ); 
        ParseString(dictionary,"detail", ref target.detail, ref stringBuilder ); 
        ParseInt(dictionary,"open_qid", ref target.open_qid, ref stringBuilder ); 
        } 
    /// <summary>
    /// Reads one parts record under stName. A non-dictionary value throws at the cast before any
    /// field is read.
    /// </summary>
    public static void ParseStruct_SSvPartsBaseData(Dictionary<string, System.Object> dictionary, string stName, ref SSvPartsBaseData target, ref StringBuilder stringBuilder){
        if(dictionary.ContainsKey(stName)){
            target = new SSvPartsBaseData();
            Dictionary<string,System.Object> jsonChild1 = (Dictionary<string,System.Object>)dictionary[stName];
            ParseStruct_SSvPartsBaseData_Core(jsonChild1, ref target, ref stringBuilder);
        } else { 
            stringBuilder.AppendLine("convert error " + stName); 
        }
    }

    /// <summary>
    /// Array wrapper for parts records. target is replaced by a new array even when the list is
    /// empty.
    /// </summary>
    public static void ParseStructArray_SSvPartsBaseData(Dictionary<string, System.Object> dictionary, string stName, ref SSvPartsBaseData[] target, ref StringBuilder stringBuilder){
        if(dictionary.ContainsKey(stName)){
            List<System.Object> jsonArray1 = (List<System.Object>)dictionary[stName];
            target = new SSvPartsBaseData[jsonArray1.Count];
            int count1 = 0;
            foreach(System.Object co in jsonArray1){
                target[count1] = new SSvPartsBaseData();
                Dictionary<string,System.Object> jsonMember =(Dictionary<string,System.Object>)co;
                ParseStruct_SSvPartsBaseData_Core(jsonMember, ref target[count1],ref stringBuilder);
                count1++;
            }
        } else { 
            stringBuilder.AppendLine("convert error " + stName); 
        }
    }

    /// <summary>
    /// Jagged wrapper for parts records, with the same row-by-row allocation as the other jagged
    /// wrappers.
    /// </summary>
    public static void ParseStructArrayArray_SSvPartsBaseData(Dictionary<string, System.Object> dictionary, string stName, ref SSvPartsBaseData[][] target, ref StringBuilder stringBuilder){
        if(dictionary.ContainsKey(stName)){
            List<System.Object> jsonArray1 = (List<System.Object>)dictionary[stName];
            target = new SSvPartsBaseData[jsonArray1.Count][];
            int count1 = 0;
            foreach(List<System.Object> co1 in jsonArray1){
                target[count1] = new SSvPartsBaseData[co1.Count];
                int count2 = 0;
                foreach(System.Object co2 in co1){
                    target[count1][count2] = new SSvPartsBaseData();
                    Dictionary<string,System.Object> jsonMember =(Dictionary<string,System.Object>)co2;
                    // The elements of each row are filled in place through ref, so no copy of the
                    // record has to be stored back into the array.
                    ParseStruct_SSvPartsBaseData_Core(jsonMember, ref target[count1][count2],ref stringBuilder);
                    count2++;
                }
                count1++;
            }
        } else { 
            stringBuilder.AppendLine("convert error " + stName); 
        }
        
    }
    /// <summary>
    /// Uses five helpers: ParseInt for ids and gold amounts, ParseString for name, image, detail
    /// and live2d, ParseShort for voice, and ParseByte for rank_max, skill_cost and skill_table_id.
    /// A ref argument must match the parameter type exactly, so changing a field's type means
    /// switching to the matching helper. The m_skill keys come in three groups of id, serif id and
    /// omega id.
    /// </summary>
    private static void ParseStruct_SSvPilotChipBaseData_Core(Dictionary<string, System.Object> dictionary, ref SSvPilotChipBaseData target,ref StringBuilder stringBuilder){ 
        ParseInt(dictionary,"pilot_chip_id", ref target.pilot_chip_id, ref stringBuilder ); 
        ParseString(dictionary,"pilot_chip_name", ref target.pilot_chip_name, ref stringBuilder ); 
        ParseInt(dictionary,"pilot_rarity", ref target.pilot_rarity, ref stringBuilder ); 
        ParseInt(dictionary,"l_skill_id", ref target.l_skill_id, ref stringBuilder ); 
        ParseInt(dictionary,"m_skill_id1", ref target.m_skill_id1, ref stringBuilder ); 
        ParseInt(dictionary,"m_skill_serif1_id", ref target.m_skill_serif1_id, ref stringBuilder ); 
        ParseInt(dictionary,"m_skill_id1_omega", ref target.m_skill_id1_omega, ref stringBuilder ); 
        ParseInt(dictionary,"m_skill_id2", ref target.m_skill_id2, ref stringBuilder ); 
        ParseInt(dictionary,"m_skill_serif2_id", ref target.m_skill_serif2_id, ref stringBuilder ); 
        ParseInt(dictionary,"m_skill_id2_omega", ref target.m_skill_id2_omega, ref stringBuilder ); 
        ParseInt(dictionary,"m_skill_id3", ref target.m_skill_id3, ref stringBuilder ); 
        ParseInt(dictionary,"m_skill_serif3_id", ref target.m_skill_serif3_id, ref stringBuilder ); 
        ParseInt(dictionary,"m_skill_id3_omega", ref target.m_skill_id3_omega, ref stringBuilder ); 
        ParseString(dictionary,"image", ref target.image, ref stringBuilder ); 
        ParseInt(dictionary,"sale_gold", ref target.sale_gold, ref stringBuilder ); 
        ParseInt(dictionary,"exchange_gold", ref target.exchange_gold, ref stringBuilder ); 
        ParseInt(dictionary,"title_id", ref target.title_id, ref stringBuilder ); 
        ParseString(dictionary,"detail", ref target.detail, ref stringBuilder ); 
        ParseString(dictionary,"live2d", ref target.live2d, ref stringBuilder ); 
        ParseShort(dictionary,"voice", ref target.voice, ref stringBuilder ); 
        ParseByte(dictionary,"rank_max", ref target.rank_max, ref stringBuilder ); 
        ParseByte(dictionary,"skill_cost", ref target.skill_cost, ref stringBuilder ); 
        ParseInt(dictionary,"growth_id", ref target.growth_id, ref stringBuilder ); 
        ParseByte(dictionary,"skill_table_id", ref target.skill_table_id, ref stringBuilder ); 
        } 
    /// <summary>
    /// Single-record wrapper for pilot chip data. It creates target only when stName is present.
    /// </summary>
    public static void ParseStruct_SSvPilotChipBaseData(Dictionary<string, System.Object> dictionary, string stName, ref SSvPilotChipBaseData target, ref StringBuilder stringBuilder){
        if(dictionary.ContainsKey(stName)){
            target = new SSvPilotChipBaseData();
            Dictionary<string,System.Object> jsonChild1 = (Dictionary<string,System.Object>)dictionary[stName];
            ParseStruct_SSvPilotChipBaseData_Core(jsonChild1, ref target, ref stringBuilder);
        } else { 
            stringBuilder.AppendLine("convert error " + stName); 
        }
    }

    /// <summary>
    /// Array wrapper for pilot chip data. The array length equals the list count, and index i maps
    /// to list item i.
    /// </summary>
    public static void ParseStructArray_SSvPilotChipBaseData(Dictionary<string, System.Object> dictionary, string stName, ref SSvPilotChipBaseData[] target, ref StringBuilder stringBuilder){
        if(dictionary.ContainsKey(stName)){
            List<System.Object> jsonArray1 = (List<System.Object>)dictionary[stName];
            target = new SSvPilotChipBaseData[jsonArray1.Count];
            int count1 = 0;
            foreach(System.Object co in jsonArray1){
                target[count1] = new SSvPilotChipBaseData();
                Dictionary<string,System.Object> jsonMember =(Dictionary<string,System.Object>)co;
                // Core fills the slot in place, so its writes to narrow fields such as voice and
                // rank_max go straight into the array element.
                ParseStruct_SSvPilotChipBaseData_Core(jsonMember, ref target[count1],ref stringBuilder);
                count1++;
            }
        } else { 
            stringBuilder.AppendLine("convert error " + stName); 
        }
    }

    /// <summary>
    /// Jagged wrapper for pilot chip data. An empty outer list yields a zero-length array with no
    /// error line.
    /// </summary>
    public static void ParseStructArrayArray_SSvPilotChipBaseData(Dictionary<string, System.Object> dictionary, string stName, ref SSvPilotChipBaseData[][] target, ref StringBuilder stringBuilder){
        if(dictionary.ContainsKey(stName)){
            List<System.Object> jsonArray1 = (List<System.Object>)dictionary[stName];
            target = new SSvPilotChipBaseData[jsonArray1.Count][];
            int count1 = 0;
            foreach(List<System.Object> co1 in jsonArray1){
                // Each row is sized from its own inner list before the row's elements are created.
                target[count1] = new SSvPilotChipBaseData[co1.Count];
                int count2 = 0;
                foreach(System.Object co2 in co1){
                    target[count1][count2] = new SSvPilotChipBaseData();
                    Dictionary<string,System.Object> jsonMember =(Dictionary<string,System.Object>)co2;
                    ParseStruct_SSvPilotChipBaseData_Core(jsonMember, ref target[count1][count2],ref stringBuilder);
                    count2++;
                }
                count1++;
            }
        } else { 
            stringBuilder.AppendLine("convert error " + stName); 
        }
        
    }
    /// <summary>
    /// Reads unit_id and pilot_chip_id, then three skill ids, each followed by its serif id, all
    /// through ParseInt. Like the other Core methods, it reads the record's own dictionary and uses
    /// no stName lookup.
    /// </summary>
    private static void ParseStruct_SSvPilotChipDetailBaseData_Core(Dictionary<string, System.Object> dictionary, ref SSvPilotChipDetailBaseData target,ref StringBuilder stringBuilder){ 
        ParseInt(dictionary,"unit_id", ref target.unit_id, ref stringBuilder ); 
        ParseInt(dictionary,"pilot_chip_id", ref target.pilot_chip_id, ref stringBuilder ); 
        ParseInt(dictionary,"skl1_id", ref target.skl1_id, ref stringBuilder ); 
        ParseInt(dictionary,"serif1_id", ref target.serif1_id, ref stringBuilder ); 
        ParseInt(dictionary,"skl2_id", ref target.skl2_id, ref stringBuilder ); 
        ParseInt(dictionary,"serif2_id", ref target.serif2_id, ref stringBuilder ); 
        ParseInt(dictionary,"skl3_id", ref target.skl3_id, ref stringBuilder ); 
        ParseInt(dictionary,"serif3_id", ref target.serif3_id, ref stringBuilder ); 
    }

}
