/*
 * Lays out copies of a prefab at even angles around a carousel and rotates it so that a chosen
 * item comes to the front. CreateRotationObj destroys the old items, spawns new ones through
 * UIManager under one group and records each base angle (360/N·i). MoveIndex installs a closure in
 * the Procedure, run by Update each frame. The closure moves currentAngle forward or back at a
 * given speed until it passes the target item's base angle, then snaps to it, removes itself and
 * calls the callback. Each item's position, scale, colour and panel depth come from its base angle
 * minus currentAngle, so an item at angle 0 is largest, brightest and on top.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

//! NGUI回転制御
public class NGUIRotation : MonoBehaviour {

    //! 移動方向
    public enum MoveDir
    {
        None,
        Next,
        Prev,
    }

    /// <summary>
    /// Group name used both when spawning items and when clearing them in OnDestroy.
    /// </summary>
    private const string Group = "roration_items";
    private const float CircleAngle = 360f;

    [SerializeField] private GameObject itemPrefab;
    [SerializeField] private Transform  itemParent;
    [SerializeField]private int itemCount = 3;
    [SerializeField] private float minScale   = 0.8f;
    [SerializeField] private Color minColor   = Color.gray;
    [SerializeField] private Vector2 offsetPos   =  Vector2.zero;

    private List<GameObject> itemList = new List<GameObject>();
    /// <summary>
    /// Base angles, index-aligned with itemList; both lists are filled together.
    /// </summary>
    private List<float> itemInitLocatedAngle = new List<float>();

    //! アイテムリスト取得
    public List<GameObject> ItemList {
        get {
            return itemList;
        }
    }

    private int currentIndex;

    //! 現在のアイテムインデックス
    public int CurrentIndex{
        get {
            return currentIndex;
        }
    }

    /// <summary>
    /// Rotation of the whole carousel in degrees, kept between 0 and 360; items are drawn at their
    /// base angle minus this value.
    /// </summary>
    private float currentAngle;

    private Procedure pro = new Procedure();

    private void Awake()
    {
        if(itemParent == null){
            itemParent = transform;
        }
    }

	void Start () {
        CreateRotationObjStart();
    }

    private void Update()
    {
        pro.Execute();
    }

    private void OnDestroy()
    {
        pro.Func = null;
        pro      = null;
        // Releases every item spawned under the group when this component goes away.
        UIManager.ClearGroup(Group);
    }

    /// <summary>
    /// 回転オブジェクトを配置する（初期処理）
    /// </summary>
    public void CreateRotationObjStart(){
         CreateRotationObj(itemCount);
    }

    /// <summary>
    /// 回転オブジェクトを配置する
    /// </summary>
    /// <param name="num">Number.</param>
    public void CreateRotationObj(int num){
        itemCount = num;
        // Previous items are destroyed before new ones are made, so calling this again rebuilds
        // the carousel.
        for (int i = 0; i < itemList.Count; i++) {
            Destroy(itemList[i]);
        }
        itemList.Clear();
        itemInitLocatedAngle.Clear();

        currentAngle = 0f;
        for (int i = 0; i < itemCount; i++) {
            // Example: 3 items get base angles 0, 120 and 240. With num 0 the loop body never
            // runs, so no division happens.
            float angle = CircleAngle / itemCount * i;
            itemInitLocatedAngle.Add(angle);
            GameObject item = UIManager.InstantiateObj(itemPrefab, itemParent, Group, PanelType.Main);
            UpdateObj(ref item, angle);
            itemList.Add(item);
        }
    }

    /// <summary>
    /// 指定したインデックスのオブジェクトを前面に移動する
    /// </summary>
    /// <param name="targetIdx">選択アイテムインデックス</param>
    /// <param name="dir">移動方向 前進・戻る </param>
    /// <param name="speed">インデックス移動のスピード</param>
    /// <param name="onFinished">終了時に実行する処理。</param>
    public void MoveIndex(int targetIdx,MoveDir dir,float speed,Action onFinished = null){
        // None only records the index; nothing moves and onFinished is not called.
        if(dir == MoveDir.None){
            currentIndex =  targetIdx;
        }

        if(dir == MoveDir.Next){
            //次のインデックスに向かう
            float targetAngle = itemInitLocatedAngle[targetIdx];
            currentIndex = targetIdx;
            // A target of 0 is treated as 360, so a forward move from, e.g., 240 climbs to 360
            // instead of turning back.
            if(targetAngle == 0f){
                targetAngle = CircleAngle;
            }
            // A full turn is reset to 0 so the next forward move climbs from 0 toward, e.g., 120.
            if(currentAngle == CircleAngle){
                currentAngle = 0f;
            }
            // When the carousel already sits at the target, no closure is installed and onFinished
            // is not called.
            if(targetAngle != currentAngle){
                pro.Func = () => {
                    currentAngle += speed * Time.deltaTime;
                    // The first frame that passes the target snaps to it; 360 is stored back as 0
                    // so currentAngle stays below a full turn.
                    if(currentAngle > targetAngle){
                        if(targetAngle == CircleAngle){
                            targetAngle = 0f;
                        }
                        currentAngle = targetAngle;
                        pro.Func = null;
                        if(onFinished != null){
                            onFinished();
                        }
                    }
                    // The negated angle puts the item whose base angle equals currentAngle at
                    // angle 0, the front.
                    UpdateAllObj(-currentAngle);
                };
            }
        }
        else if( dir == MoveDir.Prev ){
            //前インデックスに移動する
            float targetAngle = itemInitLocatedAngle[targetIdx];
            currentIndex = targetIdx;
            // Mirrors the forward case: a target of 360 becomes 0, and a current angle of 0
            // becomes 360, so moving back from 0 to 240 goes 360 down to 240.
            if(targetAngle == CircleAngle){
                targetAngle = 0f ;
            }
            if(currentAngle == 0f){
                currentAngle = CircleAngle;
            }
            if(targetAngle != currentAngle){
                pro.Func = () => {
                    currentAngle -= speed * Time.deltaTime;
                    if(currentAngle < targetAngle){
                        // After a backward move the front position is stored as 360; the next
                        // forward move resets it to 0.
                        if(targetAngle == 0f){
                            targetAngle = CircleAngle;
                        }
                        currentAngle = targetAngle;
                        pro.Func = null;
                        if(onFinished != null){
                            onFinished();
                        }
                    }
                    UpdateAllObj(-currentAngle);
                };
            }
        }
    }

    /// <summary>
    /// 全てのアイテムを更新する
    /// </summary>
    /// <param name="angle">Angle.</param>
    private void UpdateAllObj(float angle){
        for( int i = 0 ; i < itemCount ; i ++){
            UpdateObj(ref itemList.ToArray()[i],itemInitLocatedAngle[i] + angle);
        }
    }

    /// <summary>
    /// アイテムを更新
    /// </summary>
    /// <param name="angle">Angle.</param>
    private void UpdateObj(ref GameObject obj , float angle){
        obj.transform.localScale    = GetConvertScale(angle);
        obj.transform.localPosition = GetConvertPos(angle);
        foreach (var item in obj.GetComponentsInChildren<UIWidget>()) {
            item.color = GetConverColor(angle);
        }

        UIPanel _panel = obj.GetComponent<UIPanel>();
        if(_panel == null){
            // Each item gets its own UIPanel, so depth can order whole items against each other.
            _panel = obj.AddComponent<UIPanel>();
        }
        _panel.depth   = GetConverDepth(angle);
    }

    /// <summary>
    /// 座標を計算する
    /// </summary>
    /// <returns>The convert position.</returns>
    private Vector3 GetConvertPos(float angle){
        // x = −sin·offset.x and y = −cos·offset.y, so angle 0 lies at (0, −offset.y) and angle 90
        // at (−offset.x, 0).
        float radian = angle * Mathf.PI / 180;
        float converPos1D = Mathf.Sin(radian) * offsetPos.x * -1;
       	float converPos2D = Mathf.Cos(radian) * offsetPos.y * -1;
        return new Vector3(converPos1D,converPos2D,0);
    }

    /// <summary>
    /// 縮尺を計算する
    /// </summary>
    /// <returns>The convert scale.</returns>
    private Vector3 GetConvertScale(float angle){
        float radian = angle * Mathf.PI / 180;
       	// Maps cos from [−1, 1] to [minScale, 1]: with minScale 0.8, angle 0 gives scale 1 and
       	// angle 180 gives 0.8.
       	float converScale = (Mathf.Cos(radian) * (1 - minScale) * 0.5f) + ((1 - minScale) * 0.5f);
        return (minScale + converScale) * Vector3.one;
    }

    /// <summary>
    /// 深さを計算する
    /// </summary>
    /// <returns>The convert depth.</returns>
    private int GetConverDepth(float angle){
        // Example with minScale 0.8: the front item gets depth 10 and the item at 180 gets depth
        // 8, so nearer items draw on top.
        return (int)(this.GetConvertScale(angle).x * 10);
    }

    /// <summary>
    /// 色を計算する
    /// </summary>
    /// <returns>The conver color.</returns>
    /// <param name="angle">Angle.</param>
    private Color GetConverColor(float angle){
        float radian = angle * Mathf.PI / 180;
        // Each channel runs from the minColor value at 180 to 1 at 0; with the default gray, the
        // front item is white and alpha stays 1.
        float r = (Mathf.Cos(radian) * (1 - minColor.r) * 0.5f) + ((1 - minColor.r) * 0.5f);
        float g = (Mathf.Cos(radian) * (1 - minColor.g) * 0.5f) + ((1 - minColor.g) * 0.5f);
        float b = (Mathf.Cos(radian) * (1 - minColor.b) * 0.5f) + ((1 - minColor.b) * 0.5f);
        float a = (Mathf.Cos(radian) * (1 - minColor.a) * 0.5f) + ((1 - minColor.a) * 0.5f);
        return minColor + new Color(r,g,b,a);
    }
}
