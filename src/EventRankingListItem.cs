/*
 * Fills one row of an event ranking list from a Touha, raid or Gekitai ranking entry; the three
 * Draw overloads run the same steps on different entry types. Each picks one of five rank
 * displays: fixed objects for ranks 1 to 3, digit sprites laid out by the nested RankNumber for 4
 * to 100, and a plain label above that. The row also shows the leader unit icon with its effects,
 * the name, points and emblem. On the player's own row, the tap response is switched off. Awake
 * records the digit layout before SetRanking moves the digits.
 */
using System;
using UnityEngine;

public class EventRankingListItem : MonoBehaviour
{
  /// <summary>
  /// Draw keeps exactly one of the two backgrounds active, using the mine one for the player's own
  /// uid.
  /// </summary>
  [SerializeField]
  private GameObject rootBackMine;
  [SerializeField]
  private GameObject rootBackOther;
  [SerializeField]
  private Emblem.Controller emblemCtrl;
  [SerializeField]
  private UITexture texIcon;
  [SerializeField]
  private GameObject specificIcon;
  [SerializeField]
  private UILabel textName;
  [SerializeField]
  private UILabel textUserRank;
  [SerializeField]
  private UILabel textPt;
  /// <summary>
  /// Ordered like RANK_NUMBER, because Draw indexes it by that enum.
  /// </summary>
  [SerializeField]
  private EventRankingListItem.RankNumber[] rankingNumber;
  [SerializeField]
  private UILabel textTime;
  [SerializeField]
  private UIEventListener button;
  [SerializeField]
  private UISprite limitIcon;
  [SerializeField]
  private UITexture pilotElementTex;

  public void Draw(SSvTouhaRankingList listitem, UIEventListener.VoidDelegate ontap)
  {
    this.rootBackMine.SetActive(listitem.uid == PlayerContext.userID);
    this.rootBackOther.SetActive(listitem.uid != PlayerContext.userID);
    // Setup is skipped when no emblem is given, and only the first emblem is used.
    if (listitem.emblem != null && listitem.emblem.Length > 0)
      this.emblemCtrl.Setup(listitem.emblem[0].img, listitem.emblem[0].e_name);
    EventRankingListItem.RANK_NUMBER rankNumber;
    // Ranks 1 to 3 pick fixed objects. Ranks 4 to 100, such as 57, use the RANK_4 digit sprites.
    // Ranks 101 and above, such as 250, go to the RANK_101 label. A rank of 0 or less also falls
    // into RANK_4, where SetRanking draws nothing.
    if (listitem.rk == 1)
      rankNumber = EventRankingListItem.RANK_NUMBER.RANK_1;
    else if (listitem.rk == 2)
      rankNumber = EventRankingListItem.RANK_NUMBER.RANK_2;
    else if (listitem.rk == 3)
    {
      rankNumber = EventRankingListItem.RANK_NUMBER.RANK_3;
    }
    else
    {
      if (listitem.rk < 101)
      {
        rankNumber = EventRankingListItem.RANK_NUMBER.RANK_4;
        this.rankingNumber[(int) rankNumber].SetRanking(listitem.rk);
      }
      else
      {
        rankNumber = EventRankingListItem.RANK_NUMBER.RANK_101;
        this.rankingNumber[(int) rankNumber].label.text = listitem.rk.ToString();
      }
    }
    // Deactivates every other display so only one form of the rank shows.
    for (int index = 0; index < this.rankingNumber.Length; ++index)
    {
      if (index == (int) rankNumber)
        this.rankingNumber[index].rootObject.SetActive(true);
      else
        this.rankingNumber[index].rootObject.SetActive(false);
    }
    this.textName.text = listitem.name;
    TextureLoader.SetID(this.texIcon, TextureUtil.Path.UNIT_ICON, listitem.l_bid, null, false);
    // The effect flags come from nonzero omega and xomega skill values, and from the personalize
    // id matching the leader id.
    IconBaseManager.SetEffect(this.texIcon.transform, listitem.l_bid, listitem.skl_omega != 0, listitem.skl_xomega != 0, listitem.pc_personalize_id == listitem.l_bid);
    SSvUnitBaseData unitBaseData = DataContext.GetUnitBaseData(listitem.l_bid, false);
    // If no unit data is found, the icon keeps its previous state; Awake starts it hidden.
    if (unitBaseData != null)
      this.specificIcon.SetActive(unitBaseData.IsSpecificAbility(StructDefExtentions.SpecificAbilityType.ALL));
    this.textUserRank.text = listitem.rank.ToString();
    this.textPt.text = listitem.pt.ToString();
    // Each component is optional. On the player's own row, the button, its scale effect and its
    // sound are disabled and onClick is cleared, so tapping does nothing.
    UIButton uiButton = this.button.GetComponent<UIButton>();
    if ((bool) (UnityEngine.Object) uiButton)
      uiButton.enabled = PlayerContext.userID != listitem.uid;
    UIButtonScale buttonScale = this.button.GetComponent<UIButtonScale>();
    if ((bool) (UnityEngine.Object) buttonScale)
      buttonScale.enabled = PlayerContext.userID != listitem.uid;
    EventSound.EventSound eventSound = this.button.GetComponent<EventSound.EventSound>();
    if ((bool) (UnityEngine.Object) eventSound)
      eventSound.enabled = PlayerContext.userID != listitem.uid;
    this.button.onClick = PlayerContext.userID != listitem.uid ? ontap : (UIEventListener.VoidDelegate) null;
    IconBaseManager.setLimitBreakAndPilotChange(this.limitIcon, this.pilotElementTex, listitem.lb, listitem.fcb != 0, listitem.pc_bid);
  }

  /// <summary>
  /// Same steps as the Touha overload, reading a raid ranking entry.
  /// </summary>
  public void Draw(SSvRaidRankingList listitem, UIEventListener.VoidDelegate ontap)
  {
    this.rootBackMine.SetActive(listitem.uid == PlayerContext.userID);
    this.rootBackOther.SetActive(listitem.uid != PlayerContext.userID);
    if (listitem.emblem != null && listitem.emblem.Length > 0)
      this.emblemCtrl.Setup(listitem.emblem[0].img, listitem.emblem[0].e_name);
    EventRankingListItem.RANK_NUMBER rankNumber;
    if (listitem.rk == 1)
      rankNumber = EventRankingListItem.RANK_NUMBER.RANK_1;
    else if (listitem.rk == 2)
      rankNumber = EventRankingListItem.RANK_NUMBER.RANK_2;
    else if (listitem.rk == 3)
    {
      rankNumber = EventRankingListItem.RANK_NUMBER.RANK_3;
    }
    else
    {
      if (listitem.rk < 101)
      {
        rankNumber = EventRankingListItem.RANK_NUMBER.RANK_4;
        this.rankingNumber[(int) rankNumber].SetRanking(listitem.rk);
      }
      else
      {
        rankNumber = EventRankingListItem.RANK_NUMBER.RANK_101;
        this.rankingNumber[(int) rankNumber].label.text = listitem.rk.ToString();
      }
    }
    for (int index = 0; index < this.rankingNumber.Length; ++index)
    {
      if (index == (int) rankNumber)
        this.rankingNumber[index].rootObject.SetActive(true);
      else
        this.rankingNumber[index].rootObject.SetActive(false);
    }
    this.textName.text = listitem.name;
    TextureLoader.SetID(this.texIcon, TextureUtil.Path.UNIT_ICON, listitem.l_bid, null, false);
    IconBaseManager.SetEffect(this.texIcon.transform, listitem.l_bid, listitem.skl_omega != 0, listitem.skl_xomega != 0, listitem.pc_personalize_id == listitem.l_bid);
    SSvUnitBaseData unitBaseData = DataContext.GetUnitBaseData(listitem.l_bid, false);
    if (unitBaseData != null)
      this.specificIcon.SetActive(unitBaseData.IsSpecificAbility(StructDefExtentions.SpecificAbilityType.ALL));
    this.textUserRank.text = listitem.rank.ToString();
    this.textPt.text = listitem.pt.ToString();
    UIButton uiButton = this.button.GetComponent<UIButton>();
    if ((bool) (UnityEngine.Object) uiButton)
      uiButton.enabled = PlayerContext.userID != listitem.uid;
    UIButtonScale buttonScale = this.button.GetComponent<UIButtonScale>();
    if ((bool) (UnityEngine.Object) buttonScale)
      buttonScale.enabled = PlayerContext.userID != listitem.uid;
    EventSound.EventSound eventSound = this.button.GetComponent<EventSound.EventSound>();
    if ((bool) (UnityEngine.Object) eventSound)
      eventSound.enabled = PlayerContext.userID != listitem.uid;
    this.button.onClick = PlayerContext.userID != listitem.uid ? ontap : (UIEventListener.VoidDelegate) null;
    IconBaseManager.setLimitBreakAndPilotChange(this.limitIcon, this.pilotElementTex, listitem.lb, listitem.fcb != 0, listitem.pc_bid);
  }

  /// <summary>
  /// Same steps as the Touha overload, reading a Gekitai point ranking entry.
  /// </summary>
  public void Draw(SSvGekitaiPointRanking listitem, UIEventListener.VoidDelegate ontap)
  {
    this.rootBackMine.SetActive(listitem.uid == PlayerContext.userID);
    this.rootBackOther.SetActive(listitem.uid != PlayerContext.userID);
    if (listitem.emblem != null && listitem.emblem.Length > 0)
      this.emblemCtrl.Setup(listitem.emblem[0].img, listitem.emblem[0].e_name);
    EventRankingListItem.RANK_NUMBER rankNumber;
    if (listitem.rk == 1)
      rankNumber = EventRankingListItem.RANK_NUMBER.RANK_1;
    else if (listitem.rk == 2)
      rankNumber = EventRankingListItem.RANK_NUMBER.RANK_2;
    else if (listitem.rk == 3)
    {
      rankNumber = EventRankingListItem.RANK_NUMBER.RANK_3;
    }
    else
    {
      if (listitem.rk < 101)
      {
        rankNumber = EventRankingListItem.RANK_NUMBER.RANK_4;
        this.rankingNumber[(int) rankNumber].SetRanking(listitem.rk);
      }
      else
      {
        rankNumber = EventRankingListItem.RANK_NUMBER.RANK_101;
        this.rankingNumber[(int) rankNumber].label.text = listitem.rk.ToString();
      }
    }
    for (int index = 0; index < this.rankingNumber.Length; ++index)
    {
      if (index == (int) rankNumber)
        this.rankingNumber[index].rootObject.SetActive(true);
      else
        this.rankingNumber[index].rootObject.SetActive(false);
    }
    this.textName.text = listitem.name;
    TextureLoader.SetID(this.texIcon, TextureUtil.Path.UNIT_ICON, listitem.l_bid, null, false);
    IconBaseManager.SetEffect(this.texIcon.transform, listitem.l_bid, listitem.skl_omega != 0, listitem.skl_xomega != 0, listitem.pc_personalize_id == listitem.l_bid);
    SSvUnitBaseData unitBaseData = DataContext.GetUnitBaseData(listitem.l_bid, false);
    if (unitBaseData != null)
      this.specificIcon.SetActive(unitBaseData.IsSpecificAbility(StructDefExtentions.SpecificAbilityType.ALL));
    this.textUserRank.text = listitem.rank.ToString();
    this.textPt.text = listitem.pt.ToString();
    UIButton uiButton = this.button.GetComponent<UIButton>();
    if ((bool) (UnityEngine.Object) uiButton)
      uiButton.enabled = PlayerContext.userID != listitem.uid;
    UIButtonScale buttonScale = this.button.GetComponent<UIButtonScale>();
    if ((bool) (UnityEngine.Object) buttonScale)
      buttonScale.enabled = PlayerContext.userID != listitem.uid;
    EventSound.EventSound eventSound = this.button.GetComponent<EventSound.EventSound>();
    if ((bool) (UnityEngine.Object) eventSound)
      eventSound.enabled = PlayerContext.userID != listitem.uid;
    this.button.onClick = PlayerContext.userID != listitem.uid ? ontap : (UIEventListener.VoidDelegate) null;
    IconBaseManager.setLimitBreakAndPilotChange(this.limitIcon, this.pilotElementTex, listitem.lb, listitem.fcb != 0, listitem.pc_bid);
  }

  private void Awake()
  {
    // Only RANK_4 uses SetRanking, so only its prefab digit positions are saved, before any Draw
    // moves them.
    this.rankingNumber[(int) EventRankingListItem.RANK_NUMBER.RANK_4].SaveDefaultPos();
    // Starts hidden; Draw shows it only when unit data is found and has the ability.
    this.specificIcon.SetActive(false);
  }

  /// <summary>
  /// Serializable so each array element's fields can be assigned in the inspector.
  /// </summary>
  [Serializable]
  private class RankNumber
  {
    public GameObject rootObject;
    public UISprite[] mark;
    public UILabel label;
    /// <summary>
    /// Mean local position of the marks, used as the centre of the drawn digits.
    /// </summary>
    private Vector3 defaultCenter;
    /// <summary>
    /// Mean step between neighbouring marks, used as the digit spacing.
    /// </summary>
    private Vector3 defaultOffset;
    private const string spriteName_2d_number = "spr_nb_{0}";

    /// <summary>
    /// Both values are averages. For example, marks at x 0, 20 and 40 give a centre of 20 and an
    /// offset of 20.
    /// </summary>
    public void SaveDefaultPos()
    {
      this.defaultCenter = Vector3.zero;
      this.defaultOffset = Vector3.zero;
      for (int index = 0; index < this.mark.Length; ++index)
      {
        this.defaultCenter += this.mark[index].transform.localPosition;
        if (index > 0)
          this.defaultOffset += this.mark[index].transform.localPosition - this.mark[index - 1].transform.localPosition;
      }
      this.defaultCenter /= (float) this.mark.Length;
      // With no marks there is no step to average, so the offset stays zero.
      if (this.mark.Length <= 0)
        return;
      this.defaultOffset /= (float) (this.mark.Length - 1);
    }

    public void SetRanking(int ranking)
    {
      // A rank of zero or less leaves the marks untouched.
      if (ranking <= 0)
        return;
      EventRankingListItem.RankNumber.SetNumberSprite(this.mark, ranking, isAlignLeft: true, spriteNameFormat: spriteName_2d_number);
      // Ranks of 100 and above count as three digits.
      int digitCount = 3;
      if (ranking < 10)
        digitCount = 1;
      else if (ranking < 100)
        digitCount = 2;
      // Centres the used digits around defaultCenter. With 2 digits, midPoint is 1.5, so the digits
      // sit at -0.5 and +0.5 offsets; in the example above, that is x 10 and 30.
      float midPoint = (float) (1 + digitCount) / 2f;
      for (int index = 0; index < digitCount; ++index)
      {
        // Indexes beyond the mark array are skipped.
        if (0 <= index && index < this.mark.Length)
          this.mark[index].transform.localPosition = this.defaultCenter + this.defaultOffset * ((float) (index + 1) - midPoint);
      }
    }

    /// <summary>
    /// Writes num into the sprites with the most significant digit at slot 0. Values are capped at
    /// the largest number the sprites can hold.
    /// </summary>
    public static void SetNumberSprite(
      UISprite[] sprites,
      int num,
      bool isZeroFill = false,
      bool isAlignLeft = false,
      string spriteNameFormat = null,
      string spriteNameMinus = null)
    {
      if (string.IsNullOrEmpty(spriteNameFormat))
        spriteNameFormat = spriteName_2d_number;
      int length = sprites.Length;
      // Three sprites hold at most 999, so 1234 shows as 999.
      int maxValue = (int) Math.Pow(10.0, (double) length) - 1;
      if (num > maxValue)
        num = maxValue;
      bool isMinus = false;
      // The sign is removed here and drawn as its own sprite below.
      if (num < 0)
      {
        isMinus = true;
        num = -num;
      }
      int lastSlot = length - 1;
      // For left alignment, lastSlot becomes the slot of the last digit. For example, 42 with 3
      // sprites gives lastSlot = 1, and sprite 2 is disabled.
      if (isAlignLeft)
      {
        int rest = num / 10;
        for (int slot = 1; slot < length; ++slot)
        {
          if (rest == 0)
          {
            lastSlot = slot - 1;
            break;
          }
          rest /= 10;
        }
        // Slots to the right of the last digit are disabled.
        for (int slot = length - 1; slot > lastSlot; --slot)
          sprites[slot].enabled = false;
        // A minus sign takes one extra slot. With three sprites, -42 gives lastSlot 2: slot 2
        // shows 2, slot 1 shows 4, and slot 0 shows the minus sprite.
        if (isMinus)
          ++lastSlot;
      }
      // Digits are written from lastSlot leftwards, least significant first. The slot < lastSlot
      // test keeps the last slot drawn, so 0 still shows a single 0.
      for (int slot = lastSlot; slot >= 0; --slot)
      {
        if (num <= 0 && slot < lastSlot && isMinus)
        {
          sprites[slot].enabled = true;
          sprites[slot].spriteName = spriteNameMinus;
          isMinus = false;
        }
        else if (num <= 0 && slot < lastSlot && !isZeroFill)
        {
          // Without zero fill, slots left of the number are hidden: 7 in three right-aligned
          // sprites shows only slot 2. With zero fill, the else branch writes 0 instead, giving
          // 007.
          sprites[slot].enabled = false;
        }
        else
        {
          // Takes the lowest remaining digit and formats it into the sprite name.
          int digit = num % 10;
          num /= 10;
          sprites[slot].enabled = true;
          sprites[slot].spriteName = string.Format(spriteNameFormat, (object) digit);
        }
      }
    }
  }

  /// <summary>
  /// Values index the rankingNumber array.
  /// </summary>
  private enum RANK_NUMBER
  {
    RANK_1,
    RANK_2,
    RANK_3,
    RANK_4,
    RANK_101,
  }
}
