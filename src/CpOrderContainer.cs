/*
 * Shows one CP order row. Setup picks the buy or free marker from the data's type and fills the
 * count text in one of two layouts chosen by mode.
 */
using UnityEngine;

public class CpOrderContainer : MonoBehaviour
{
    public enum CP_TYPE
    {
        BUY,
        FREE,
    }

    [SerializeField]
    private GameObject buyCp;

    [SerializeField]
    private GameObject freeCp;

    [SerializeField]
    private UILabel day ;

    [SerializeField]
    private UILabel num ;


    [SerializeField]
    private UILabel day_title;

    [SerializeField]
    private UILabel num_title;

    private CP_TYPE cpType;

    void Awake()
    {
            
    }

    void Start()
    {

    }

    void Update()
    {
        
    }

    // 破棄されたら
    void OnDestroy()
    {
    }

    /// <summary>
    /// セットアップ
    /// </summary>
    public void Setup ( SSvCpOrder data ,int mode)
    {
        // Type 1 is buy and 0 is free; any other value leaves cpType unchanged, which for a new
        // component is BUY, the enum's first member.
        switch( data.type )
        {
        case 1: cpType = CP_TYPE.BUY; break;
        case 0: cpType = CP_TYPE.FREE; break;
        }

        buyCp.gameObject.SetActive(cpType == CP_TYPE.BUY);
        freeCp.gameObject.SetActive(cpType == CP_TYPE.FREE);


        // Mode 0 shows the day row and the standard count text; any other mode uses the alternate
        // count keys, hides the day row and moves the count row to local y 0.
        if (0 == mode)
        {
            day.text = data.day;
            num.text = string.Format( Localization.Get( "CP_ORDER_CON_NUM_FORMAT" ) ,data.num , data.remain); 
            num_title.text = Localization.Get( "CP_ORDER_CON_NUM" ); 
        }
        else
        {
            num.text = string.Format( Localization.Get( "CP_ORDER_CON_NUM2_FORMAT" ) ,data.num , data.remain); 
            num_title.text = Localization.Get( "CP_ORDER_CON_NUM2" );
            day.gameObject.SetActive(false);
            day_title.gameObject.SetActive(false);
            set_pos_y(num.transform, 0f);
            set_pos_y(num_title.transform, 0f);
        }
    }

    private void set_pos_y(Transform t, float y)
    {
        Vector3 pos = t.localPosition;
        pos.y = 0.0f;
        t.localPosition = pos;
    }
}
