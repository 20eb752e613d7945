/*
 * Changes the color index of the NGUIWidgetColorSwitch components under this object, either all at
 * once or one group at a time. Awake collects the switches, including inactive ones, and groups
 * them by groupIndex. SetColor and SetAllColor push an index to the matching switches and record
 * it for NowGroupIndex and NowAllIndex.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public partial class NGUIWidgetColorSwitchController : MonoBehaviour
{
  private List<NGUIWidgetColorSwitch> all_list = new List<NGUIWidgetColorSwitch>();
  /// <summary>
  /// Stays -1 until SetAllColor is first called.
  /// </summary>
  private int nowIndex = -1;
  private Dictionary<int, List<NGUIWidgetColorSwitch>> groupList = new Dictionary<int, List<NGUIWidgetColorSwitch>>();
  private Dictionary<int, int> groupIndexList = new Dictionary<int, int>();

  private void Awake()
  {
    NGUIWidgetColorSwitch[] componentsInChildren = this.GetComponentsInChildren<NGUIWidgetColorSwitch>(true);
    this.all_list = ((IEnumerable<NGUIWidgetColorSwitch>) componentsInChildren).ToList<NGUIWidgetColorSwitch>();
    foreach (NGUIWidgetColorSwitch widgetColorSwitch in componentsInChildren)
    {
      if (this.groupList.ContainsKey(widgetColorSwitch.groupIndex))
      {
        this.groupList[widgetColorSwitch.groupIndex].Add(widgetColorSwitch);
      }
      else
      {
        List<NGUIWidgetColorSwitch> widgetColorSwitchList = new List<NGUIWidgetColorSwitch>();
        widgetColorSwitchList.Add(widgetColorSwitch);
        this.groupList.Add(widgetColorSwitch.groupIndex, widgetColorSwitchList);
        // Each group's recorded index starts at 0; SetAllColor does not change these values.
        this.groupIndexList[widgetColorSwitch.groupIndex] = 0;
      }
    }
  }

  public List<int> GetGroupList() => ((IEnumerable<int>) this.groupList.Keys).ToList<int>();

  public void SetColor(int group, int index)
  {
    // An unknown group is ignored and nothing is recorded.
    if (!this.groupList.ContainsKey(group))
      return;
    this.groupIndexList[group] = index;
    this.ChangeColor((IEnumerable<NGUIWidgetColorSwitch>) this.groupList[group], index);
  }

  /// <summary>
  /// The dictionary indexer throws KeyNotFoundException for a group that Awake did not find.
  /// </summary>
  public int NowGroupIndex(int group) => this.groupIndexList[group];

  public void SetAllColor(int index)
  {
    this.nowIndex = index;
    this.ChangeColor((IEnumerable<NGUIWidgetColorSwitch>) this.all_list, index);
  }

  public int NowAllIndex() => this.nowIndex;

  private void ChangeColor(IEnumerable<NGUIWidgetColorSwitch> list, int index)
  {
    foreach (NGUIWidgetColorSwitch all in list)
      all.NowColorIndex = index;
  }
}
