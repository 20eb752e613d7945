/*
 * A filter section made of toggle items that each hold a string value. Items are wired through
 * Item.Init, either in Awake for serialized items or in the Item constructor, and a click flips
 * their Enabled state. SetValue turns on items that match a given list. GetFilterGroup collects
 * the converted values of enabled items into a FilterGroup through FilterGroup.Factory. ConvValue
 * turns stored strings into the type set by valType, and both of these paths use it.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class Filter : MonoBehaviour
{
    public enum TYPE
    {
        BTN,
        CHECK,
    }

    public enum VALUE_TYPE
    {
        BOOL,
        INT,
        LONG,
        STRING,
        INT_ARRAY,
    }

    [Serializable]
    public class Item
    {
        private TYPE type;
        public GameObject btn;
        private GameObject okBtn;
        private GameObject ngBtn;
        private UILabel checkLabel;
        public string value;
        private bool enabled;

        public Item(GameObject btn, string value, TYPE setType, string checkString = null)
        {
            this.btn = btn;
            this.value = value;
            this.Init(setType);

            if (this.IsCheck && this.checkLabel != null && checkString != null)
            {
                this.checkLabel.text = checkString;
            }
        }

        public bool IsCheck
        {
            get
            {
                return this.type == TYPE.CHECK;
            }
        }

        public bool Enabled
        {
            get
            {
                return this.enabled;
            }
            set
            {
                // A CHECK item shows only its ok object while on; a BTN item shows the ok object
                // when on and the ng object when off.
                this.enabled = value;
                this.okBtn.SetActive(this.enabled);
                if (!this.IsCheck)
                {
                    this.ngBtn.SetActive(!this.enabled);
                }
            }
        }

        public void Init(TYPE setType)
        {
            this.type = setType;
            // The button needs at least two children: the first is the ok object, and the second
            // is the check label for CHECK or the ng object for BTN. Type and ngBtn are set before
            // Enabled is assigned because the setter reads both.
            List<GameObject> childlist = this.btn.GetChildList();
            this.okBtn = childlist[0];
            if (this.IsCheck)
            {
                this.checkLabel = childlist[1].GetComponent<UILabel>();
            }
            else
            {
                this.ngBtn = childlist[1];
            }
            this.Enabled = false;
            this.btn.GetComponent<UIEventListener>().onClick = (target =>
            {
                this.Enabled = !this.Enabled;
                SeManager.PlaySE(SECommonDef.SELECT, false);
            });
        }

        public string GetValue()
        {
            // A disabled item yields null, which ConvValue passes through and GetFilterGroup
            // skips.
            if (!this.Enabled)
            {
                return null;
            }
            return this.value;
        }
    }

    [SerializeField]
    protected DispInfo dispInfo;
    [SerializeField]
    protected List<Item> itemList;
    [SerializeField]
    protected FilterGroup.GROUP_TYPE itemRelation;
    [SerializeField]
    protected SortAndFilterDef.UnitFilterType filterType;
    [SerializeField]
    protected TYPE type;
    [SerializeField]
    public VALUE_TYPE valType;

    /// <summary>
    /// Stays -1 until it is set, as DynamicFilter.SetUp does.
    /// </summary>
    [SerializeField]
    protected float height = -1;

    public float Height { get { return height; } }

    public DispInfo DispInfo
    {
        get { return this.dispInfo; }
        set { this.dispInfo = value; }
    }

    public SortAndFilterDef.UnitFilterType FilterType
    {
        get { return this.filterType; }
        set { this.filterType = value; }
    }

    void Awake()
    {
        foreach (Item item in this.itemList)
        {
            item.Init(this.type);
        }
    }

    public void SetOff()
    {
        foreach (Item item in this.itemList)
        {
            item.Enabled = false;
        }
    }

    public void SetValue(List<object> setValueList)
    {
        // Null or empty input changes nothing, and items that match no value keep their current
        // state, so call SetOff first to clear them.
        if (setValueList == null || setValueList.Count < 1)
        {
            return;
        }
        foreach (Item item in this.itemList)
        {
            object val;
            if ((val = this.ConvValue(item.value)) == null)
            {
                continue;
            }
            // An item matches if any element of its converted value equals any entry in the list
            // under CardUtilData.CompObjValue.
            foreach (object t in FilterGroup.ToObjectList(val))
            {
                if(setValueList.Exists(target => CardUtilData.CompObjValue(target, t) == 0))
                {
                    item.Enabled = true;
                    break;
                }
            }
        }
    }

    public object ConvValue(string val)
    {
        if (val == null)
        {
            return val;
        }
        switch (this.valType)
        {
            case VALUE_TYPE.BOOL:
                return Convert.ToBoolean(val);
            case VALUE_TYPE.INT:
                return Convert.ToInt32(val);
            case VALUE_TYPE.LONG:
                return Convert.ToInt64(val);
            // Comma-separated text becomes a List<int>, for example "3,5" gives [3, 5]; a
            // non-numeric part makes Convert throw.
            case VALUE_TYPE.INT_ARRAY:
                List<int> valList = new List<int>();
                foreach (string value in val.Split(new []{','}))
                {
                    valList.Add(Convert.ToInt32(value));
                }
                return valList;
        }
        // STRING and any other type keep the text unchanged.
        return val.ToString();
    }

    public virtual FilterGroup GetFilterGroup()
    {
        List<object> valList = new List<object>();
        object val;
        foreach (Item item in this.itemList)
        {
            if ((val = this.ConvValue(item.GetValue())) == null)
            {
                continue;
            }
            valList.Add(val);
        }
        return FilterGroup.Factory(this.itemRelation, this.filterType, valList);
    }
}
