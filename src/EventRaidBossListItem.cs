/*
 * Renders one raid boss row. The first Draw works out a participation status and a discoverer type
 * from server boss data, then passes them to the second Draw, which fills the icon, name, level,
 * status text, HP bar and discoverer sprite. SetUpper toggles a caption strip that shows at most
 * one of three icons. SetLower stores two deadlines, and RefreshLowerData turns them into
 * countdown labels on every Update. A tap on the row's UIEventListener is forwarded to onClick.
 */
using System;
using Heaven.Linq;
using UnityEngine;

public class EventRaidBossListItem : MonoBehaviour
{
  /// <summary>
  /// Read at tap time rather than captured in Awake, so it can be set or replaced after the row
  /// exists; null makes taps do nothing.
  /// </summary>
  public Action onClick;
  [SerializeField]
  private IconBaseV2 textureIcon;
  [SerializeField]
  private UITexture textureUnitIcon;
  [SerializeField]
  private UILabel textBossName;
  [SerializeField]
  private UILabel textLevel;
  [SerializeField]
  private UILabel textStatus;
  [SerializeField]
  private UIProgressBar progressBar;
  [SerializeField]
  private UILabel textBossHP;
  [SerializeField]
  private UILabel textBossHPMAX;
  [SerializeField]
  private UILabel textDiscovererName;
  [SerializeField]
  private UISprite sprDiscovererType;
  [SerializeField]
  private GameObject[] rootBackPattern;
  [SerializeField]
  private GameObject rootUpperParts;
  [SerializeField]
  private UISprite sprUpperBg;
  [SerializeField]
  private GameObject rootHelpIcon;
  [SerializeField]
  private GameObject rootRareIcon;
  [SerializeField]
  private GameObject rootBothDisp;
  [SerializeField]
  private UILabel textUpper;
  [SerializeField]
  private GameObject rootLowerParts;
  [SerializeField]
  private UISprite sprLowerBg;
  [SerializeField]
  private UILabel textLowerL;
  [SerializeField]
  private UILabel textLowerR;
  /// <summary>
  /// The left countdown shows only while TimeManager.CurrentTime is below this value, so 0 hides
  /// it.
  /// </summary>
  private long speedClearExpire;
  /// <summary>
  /// Any value above 0 shows the right countdown; 0 hides it.
  /// </summary>
  private long bossExpire;

  public void Draw(
    EventRaidBossListItem.BG_PATTERN bgPattern,
    SSvRaidBossInfo bossInfo)
  {
    EventRaidBossListItem.STATUS status = EventRaidBossListItem.STATUS.NONE;
    // The checks run in this order, so a smashed boss reads as cleared even if the player attacked
    // it. Participation needs an attacker entry with the player's uid and a damage of 0 or more;
    // an entry with negative damage does not count.
    if (bossInfo.smashed > 0)
      status = EventRaidBossListItem.STATUS.CLEARD;
    else if (!bossInfo.attacker.IsNullOrEmpty<SSvAttacker>() && bossInfo.attacker.FirstIndex<SSvAttacker>(new Predicate<SSvAttacker>(attacker => attacker.uid == PlayerContext.userID && !(attacker.damage < 0))) >= 0)
      status = EventRaidBossListItem.STATUS.PARTICIPATION;
    else
      status = EventRaidBossListItem.STATUS.NON_PARTICIPATION;
    EventRaidBossListItem.USER_TYPE type = EventRaidBossListItem.USER_TYPE.NONE;
    // First match wins: a boss the player owns shows MINE even if the other flags are set. With
    // none of the three flags set, the type stays NONE and the discoverer sprite is hidden.
    if (bossInfo.own > 0)
      type = EventRaidBossListItem.USER_TYPE.MINE;
    else if (bossInfo.is_member > 0)
      type = EventRaidBossListItem.USER_TYPE.GUILD;
    else if (bossInfo.is_friend > 0)
      type = EventRaidBossListItem.USER_TYPE.FRIEND;
    this.Draw(bgPattern, bossInfo.boss_param.boss_eneid, bossInfo.boss_param.lv, status, bossInfo.discoverer_name, type, bossInfo.boss_param.hp, bossInfo.boss_param.hp_max);
    // An empty caption with LABEL_ICON.NONE makes SetUpper hide the upper strip and all three
    // icons.
    string empty = string.Empty;
    EventRaidBossListItem.LABEL_ICON icon = EventRaidBossListItem.LABEL_ICON.NONE;
    this.SetUpper(!string.IsNullOrEmpty(empty), empty, icon);
    long expireDate = 0;
    // Once the boss is smashed, 0 is passed, and RefreshLowerData treats 0 as no timer.
    long speedClearDate = bossInfo.smashed == 0 ? bossInfo.validtime : 0L;
    this.SetLower(expireDate, speedClearDate);
  }

  public void Draw(
    EventRaidBossListItem.BG_PATTERN bg,
    int unitBaseID,
    int difficultyLv,
    EventRaidBossListItem.STATUS status,
    string userName,
    EventRaidBossListItem.USER_TYPE type,
    int bossHp,
    int bossHPMax)
  {
    // NORMAL uses the framed window sprite on both strips; BOSS and CLEARD share the plain one.
    switch (bg)
    {
      case EventRaidBossListItem.BG_PATTERN.NORMAL:
        this.sprUpperBg.spriteName = "chapter_base_comment_window";
        this.sprLowerBg.spriteName = "chapter_base_comment_window";
        break;
      default:
        this.sprUpperBg.spriteName = "chapter_base_comment";
        this.sprLowerBg.spriteName = "chapter_base_comment";
        break;
    }
    for (int index = 0; index < this.rootBackPattern.Length; ++index)
      this.rootBackPattern[index].SetActive(index == (int) bg);
    // The icon is loaded using the id of the looked-up unit data and set on textureUnitIcon, while
    // the textureIcon component stays disabled.
    SSvUnitBaseData unitBaseData = DataContext.GetUnitBaseData(unitBaseID, false);
    this.textureIcon.enabled = false;
    TextureLoader.SetID(this.textureUnitIcon, TextureUtil.Path.UNIT_ICON, unitBaseData.id, null, false);
    this.textBossName.text = unitBaseData.m_name;
    this.textLevel.text = difficultyLv.ToString();
    // STATUS.NONE hides the label and matches no case below, so the previous text and color are
    // kept.
    this.textStatus.enabled = status > EventRaidBossListItem.STATUS.NONE;
    switch (status)
    {
      case EventRaidBossListItem.STATUS.CLEARD:
        this.textStatus.text = Localization.Get("EVENT_RAID_LIST_ITEM_STATUS_CLEARD");
        this.textStatus.color = Color.yellow;
        break;
      case EventRaidBossListItem.STATUS.PARTICIPATION:
        this.textStatus.text = Localization.Get("EVENT_RAID_LIST_ITEM_STATUS_PARTICIPATION");
        this.textStatus.color = Color.white;
        break;
      case EventRaidBossListItem.STATUS.NON_PARTICIPATION:
        this.textStatus.text = Localization.Get("EVENT_RAID_LIST_ITEM_STATUS_NON_PARTICIPATION");
        this.textStatus.color = Color.red;
        break;
    }
    // Float division keeps the fraction: 250 of 1000 gives 0.25, where integer division would give
    // 0.
    this.progressBar.value = (float) bossHp / (float) bossHPMax;
    this.textBossHP.text = bossHp.ToString();
    this.textBossHPMAX.text = bossHPMax.ToString();
    this.textDiscovererName.text = userName;
    this.sprDiscovererType.enabled = type != EventRaidBossListItem.USER_TYPE.NONE;
    // NONE sets no name, leaving the sprite disabled with its previous name.
    if (type == EventRaidBossListItem.USER_TYPE.MINE)
      this.sprDiscovererType.spriteName = "team_unitbtn_icon_my";
    else if (type == EventRaidBossListItem.USER_TYPE.FRIEND)
      this.sprDiscovererType.spriteName = "team_unitbtn_icon_friend";
    else if (type == EventRaidBossListItem.USER_TYPE.GUILD)
      this.sprDiscovererType.spriteName = "btlform_friend_icon_guild";
  }

  public void SetUpper(bool isDisplay, string str, EventRaidBossListItem.LABEL_ICON labelicon)
  {
    this.rootUpperParts.SetActive(isDisplay);
    this.textUpper.text = str;
    // Each icon root is compared with one enum value, so at most one is active and NONE leaves all
    // three off.
    this.rootHelpIcon.SetActive(labelicon == EventRaidBossListItem.LABEL_ICON.HELP);
    this.rootRareIcon.SetActive(labelicon == EventRaidBossListItem.LABEL_ICON.RARE);
    this.rootBothDisp.SetActive(labelicon == EventRaidBossListItem.LABEL_ICON.BOTH);
  }

  public void SetLower(long speedClearDate, long expireDate)
  {
    this.speedClearExpire = speedClearDate;
    this.bossExpire = expireDate;
    // Refreshes at once so the labels match the new deadlines without waiting for the next Update.
    this.RefreshLowerData();
  }

  /// <summary>
  /// Needs a UIEventListener on the same GameObject, and replaces any onClick already set on it.
  /// </summary>
  private void Awake() => this.GetComponent<UIEventListener>().onClick = (UIEventListener.VoidDelegate) (go =>
  {
    if (this.onClick == null)
      return;
    this.onClick();
  });

  private void Update() => this.RefreshLowerData();

  private void RefreshLowerData()
  {
    bool flag = true;
    string empty1 = string.Empty;
    string empty2 = string.Empty;
    long currentTime = TimeManager.CurrentTime;
    // Remaining time is the deadline minus now. For example, a deadline of 1000 at time 400
    // formats 600 as HHMMSS.
    if (currentTime < this.speedClearExpire)
      empty1 = Localization.Get("EVENT_RAID_LIST_ITEM_EXPIRE_SPEED_CLEAR") + TimeUtil.Time2String(this.speedClearExpire - currentTime, TimeUtil.TIME_TYPE.HHMMSS);
    // This label depends only on bossExpire being positive, not on the current time.
    if (this.bossExpire > 0L)
      empty2 = Localization.Get("EVENT_RAID_LIST_ITEM_EXPIRE_BOSS") + TimeUtil.Time2String(this.bossExpire - currentTime, TimeUtil.TIME_TYPE.HHMMSS);
    // The lower strip hides only when the left text is empty and bossExpire is exactly 0.
    if (string.IsNullOrEmpty(empty1) && this.bossExpire == 0L)
      flag = false;
    this.textLowerL.text = empty1;
    this.textLowerR.text = empty2;
    this.rootLowerParts.SetActive(flag);
  }

  public enum BG_PATTERN
  {
    NORMAL,
    BOSS,
    CLEARD,
  }

  public enum LABEL_ICON
  {
    NONE,
    HELP,
    RARE,
    BOTH,
  }

  /// <summary>
  /// Order matters: Draw shows the status label only for values above NONE.
  /// </summary>
  public enum STATUS
  {
    NONE,
    CLEARD,
    PARTICIPATION,
    NON_PARTICIPATION,
  }

  public enum USER_TYPE
  {
    NONE,
    MINE,
    FRIEND,
    GUILD,
  }
}
