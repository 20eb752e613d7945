/*
 * Indexes DownloadData entries in several ways: in arrival order, by full path (directory + file +
 * "." + ext), by FileName, by directory and by each tag. Add updates all these indexes together. A
 * repeated path or name overwrites the earlier dictionary entry, while the lists keep both.
 */
using UnityEngine ;
using System ;
using System.Collections.Generic;


public class PackData
{
    public List<DownloadData> data_list = new List<DownloadData>() ;
    public Dictionary<string,DownloadData> name_dic = new Dictionary<string,DownloadData>() ;
    public Dictionary< string, DownloadData > data_dic = new Dictionary<string, DownloadData>();
	public Dictionary<string,List<DownloadData>> directory_dic = new Dictionary<string, List<DownloadData>>() ;
    public Dictionary<string, List<DownloadData>> category_dic = new Dictionary<string, List<DownloadData>>() ;
    public Dictionary<string, List<DownloadData>> tag_dic = new Dictionary<string, List<DownloadData>>() ;

    public void Clear()
    {
        data_list.Clear() ;
        name_dic.Clear() ;
        data_dic.Clear() ;
        directory_dic.Clear() ;
        category_dic.Clear() ;
        tag_dic.Clear() ;
    }

    public void Add( DownloadData NewData )
    {
        data_list.Add( NewData ) ;

        if(NewData.directory.StartsWith("Assets/Design/Prefabs/BattleMovie"))
        {
            Debug.Log("!");
        }

        data_dic[NewData.directory + NewData.file + "." + NewData.ext] = NewData ;
        name_dic[NewData.FileName] = NewData;


        if( directory_dic.ContainsKey( NewData.directory ) )
        {
            directory_dic[NewData.directory].Add( NewData ) ;
        }
        else
        {
            directory_dic[NewData.directory] = new List<DownloadData>() ;
            directory_dic[NewData.directory].Add( NewData ) ;
        }

        // Adds the entry to the list for each of its tags. If the same tag appears twice in one
        // entry, that entry is listed twice under it.
        for( int i = 0; i < NewData.tags.Length ; i++)
        {
            if( tag_dic.ContainsKey( NewData.tags[i] ) )
            {
                tag_dic[NewData.tags[i]].Add( NewData ) ;
            }
            else
            {
                tag_dic[NewData.tags[i]] = new List<DownloadData>() ;
                tag_dic[NewData.tags[i]].Add( NewData ) ;
            }
        }
    }
}
