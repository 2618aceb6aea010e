/*
 * Moves a top-down camera over a set of map areas, either by single-finger drags along z or by
 * tweened jumps to a chosen area. Each frame Update drops out while UI is open or after a press on
 * a non-map collider, rebuilds per-finger records through SetTouchData, and turns the first
 * finger's life into OnDragStart, OnDragUpdate and OnDragStop calls. Drag steps raycast the finger
 * onto the ground layer, shift the camera by the ground delta and clamp z between limits derived
 * from the current area's top and bottom. MoveTo and the scripted camera moves share the
 * cameraTween field, and touch stays blocked while it is non-null.
 */
using FrameworkDesign.Loader;
using System;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class MapTouchController :  SingleTonBase<MapTouchController>
{
    /// <summary>
    /// Ease curve for CameraMove and NewPlayerCameraMove; guideCurve eases SecondDigCameraMove
    /// instead.
    /// </summary>
    [SerializeField] private AnimationCurve curve;
    [SerializeField] private AnimationCurve guideCurve;

    /// <summary>
    /// 摄像机射线发射的摄像机
    /// </summary>
    public Camera touchCamera;


    /// <summary>
    /// Z bounds of the current area; MoveTo overwrites them from the chosen MapInfo, so until the
    /// first MoveTo the inspector values apply.
    /// </summary>
    public float top_z;
    public float bottom_z;
    

    /// <summary>
    /// Searched by id in MoveTo; Awake needs at least one entry because it starts on maps[0].
    /// </summary>
    public MapInfo[] maps;

    /// <summary>
    /// 当前场景
    /// </summary>
    private MapInfo currentMap;
    private const int rayLength = 5000;//射线检测的长度
    /// <summary>
    /// True from the frame a single-finger drag starts until it ends, so Update can tell a new
    /// press from a held one.
    /// </summary>
    private bool wasFingerDownLastFrame;
    /// <summary>
    /// Record of the finger that started the drag; its id is compared each frame to notice slot 0
    /// changing hands.
    /// </summary>
    private TouchData dragTouchData;//拖拽时，记录开始手指
    private bool isDragging;//拖拽中
    private int lastTouchNum = 0;//最上次手指数量

    private bool isDragMap;//地图拖拽中（和isDragging区别是一次触摸一帧的情况下）
    private bool isTouchUI;//首次拖拽选中ui界面

    private Transform cameraTrans;//摄像机的trans

    //竖直方向移动范围
    private float cameraMax_z;
    /// <summary>
    /// Ground z seen at the top and bottom screen edges when Awake samples them; they act as
    /// offsets in CameraMax_z and CameraMin_z.
    /// </summary>
    private float cameraMin_z;

    /// <summary>
    /// Running camera move; while non-null it blocks touch through IsCanTouch, and it is cleared
    /// when a CameraMoveTo tween completes.
    /// </summary>
    private Tween cameraTween;

    /// <summary>
    /// 当前场景
    /// </summary>
    public MapInfo CurrentMap
    {
        get => currentMap;
        set
        {
            currentMap = value;

            // Fires on every assignment, including the first one in Awake and a re-assignment of
            // the same map.
            onMapChanged?.Invoke();
        }
    }

    public System.Action onMapChanged;

    /// <summary>
    /// Camera z limits are the map bound minus the ground offset seen at that screen edge. Example:
    /// top_z 20 with a sampled cameraMax_z of 8 lets the camera reach z 12, and bottom_z 0 with
    /// cameraMin_z 3 gives a floor of -3.
    /// </summary>
    private float CameraMax_z => top_z - cameraMax_z;
    private float CameraMin_z => bottom_z - cameraMin_z;

    /// <summary>
    /// Per-finger records kept in slot order; slot 0 is the one Update drives the drag with.
    /// </summary>
    private List<TouchData> touchDatas = new List<TouchData>();

    protected override void Awake()
    {
        base.Awake();
        cameraTrans = touchCamera.transform;
        //记录z移动范围
        //记录竖直方向移动的范围
        var posItem = GetPosBgForScreenPoint(new Vector3(Screen.width * 0.5f, Screen.height, 0));
        cameraMax_z = posItem.z;
        posItem = GetPosBgForScreenPoint(new Vector3(Screen.width * 0.5f, 0, 0));
        cameraMin_z = posItem.z;


        // top_z and bottom_z are not taken from this map here; only a later MoveTo copies a map's
        // bounds.
        CurrentMap =  maps[0];
        //摄像机移到该点
        cameraTrans.position = new Vector3(CurrentMap.center.x, 10, CurrentMap.center.y);

    }
    void Start()
    {

    }

    //获取当前帧的手指信息
    private void SetTouchData()
    {
        var touchs = TouchInput.Touches;
        // On an empty list every current touch gets a slot in touch order, and lastPos starts at
        // RawPosition rather than Position.
        if(touchDatas.Count == 0)
        {
            for (var i = 0; i < touchs.Count; i++)
            {
                var item = touchs[i];
                var touchItem = new TouchData();
                touchItem.pos = item.Position;
                touchItem.rawPos = item.RawPosition;
                touchItem.lastPos = item.RawPosition;
                touchItem.startIndex = item.FingerId;
                touchItem.nowIndex = i;
                touchDatas.Add(touchItem);
            }
        }
        else
        {
            //插入新增的信息
            for (var i = 0; i < touchs.Count; i++)
            {
                var item = touchs[i];
                // Only fingers that began this frame are appended, at the end, so existing slots
                // keep their places.
                if(item.Phase == TouchPhase.Began)
                {
                    var touchItem = new TouchData();
                    touchItem.pos = item.Position;
                    touchItem.rawPos = item.RawPosition;
                    touchItem.lastPos = item.Position;
                    touchItem.phase = item.Phase;
                    touchItem.startIndex = item.FingerId;
                    touchItem.nowIndex = touchDatas.Count;
                    touchDatas.Add(touchItem);
                }
            }

            //判断手指中
            for (var i = 0; i < touchDatas.Count; i++)
            {
                var item = touchDatas[i];
                // An ended slot takes over the data of the next live slot, which is then removed,
                // so the remaining fingers shift down; with no live slot after it, the ended slot
                // is dropped. Example: slots A (ended), B, C become B, C.
                if(item.phase == TouchPhase.Ended)
                {
                    var isHadMove = false;
                    for (var j = i+1; j < touchDatas.Count; j++)
                    {
                        var ableMoveItem = touchDatas[j];
                        if(ableMoveItem.phase != TouchPhase.Ended)
                        {
                            isHadMove = true;

                            item.lastPos = ableMoveItem.pos;
                            item.pos = ableMoveItem.pos;
                            item.phase = ableMoveItem.phase;
                            item.startIndex = ableMoveItem.startIndex;

                            touchDatas.Remove(ableMoveItem);
                            break;
                        }
                    }
                    if (!isHadMove) {
                        touchDatas.Remove(item);
                    }
                }
            }

            //刷新数据
            for (var i = 0; i < touchDatas.Count; i++)
            {
                var item = touchDatas[i];
                // Each slot re-reads its finger by the FingerId held in startIndex, and lastPos
                // keeps the previous frame's pos for OnDragStop.
                var touchItem = touchs.Find(d=>d.FingerId == item.startIndex);
                item.lastPos = item.pos;
                item.pos = touchItem.Position;
                item.phase = touchItem.Phase;
            }
        }
        
 
    }

    //根据当前下标，获取手指信息
    private TouchData GetTouchData(int index)
    {
        TouchData touchData = null;
        // Returns null for an index past the last slot.
        if(index < touchDatas.Count)
        {
            touchData = touchDatas[index];
        }
        return touchData;
    }

    //获取和地图交互的点
    public Vector3 GetPosBgForScreenPoint(Vector3 screenPoint)
    {   
        Vector3 posItem = Vector3.zero;
        //指定layer layer="Bg" layer = "mask"
        int floorMask = 1024;
       
        // The mask 1024 is bit 10, so only colliders on layer 10 are hit, the same layer Update
        // accepts as map; a miss returns Vector3.zero, which OnDragUpdate treats as an unset grab
        // point.
        if(Physics.Raycast(touchCamera.ScreenPointToRay(screenPoint), out RaycastHit dirt, rayLength, floorMask))
        {
            posItem = dirt.point;
        }
        return posItem;
    }


    #region 触摸回调

    void OnInputClick(Vector3 pos) {

    }

    //拖拽判定的剩余距离
    private float dragStartDis = 0.05f;
    /// <summary>
    /// Ground point grabbed at drag start; zero means not yet set.
    /// </summary>
    private Vector3 moveOldPos = Vector3.zero;
    /// <summary>
    /// 拖拽开始
    /// </summary>
    /// <param name="pos"></param>
    void OnDragStart(Vector3 pos, bool isLongTap)
    {
        // A drag that began over UI moves nothing for its whole life, since isTouchUI is only set
        // again at the next press.
        if (isTouchUI) return;
        // Resets the dead zone so each drag must travel 0.05 world units on the ground before the
        // camera moves.
        dragStartDis = 0.05f;
        isDragMap = true;
        //拖拽坐标
        var v3 = GetPosBgForScreenPoint(pos);
        moveOldPos = v3;
    }

    //拖拽中
    void OnDragUpdate(Vector3 dragPosStart, Vector3 dragPosCurrent, Vector3 correctionOffset)
    {
        if (isTouchUI) return;

        //拖拽坐标
        var v3 = GetPosBgForScreenPoint(dragPosCurrent);

        //用来计算速度
        if (moveOldPos == Vector3.zero) moveOldPos = v3;

        //位置相同，直接删除，防止点击会移动摄像机
        if (dragStartDis > 0) dragStartDis -= Vector3.Distance(v3, moveOldPos);
        // Dead zone: ground movement is subtracted until it runs out. Example: two steps of 0.03
        // leave 0.02, then -0.01, so the second step moves the camera.
        if (dragStartDis > 0)
        {
            moveOldPos = v3;
            return;
        }  

        //有坐标，且坐标不相同才移动
        if (isDragMap && moveOldPos != v3)
        {
            // moveOldPos stays the grabbed point, so shifting camera z against the ground delta
            // brings that point back under the finger; only z moves and x is ignored. Example:
            // grabbed at z 5, finger now over z 6, camera z 10 goes to 9.
            var pos = cameraTrans.position;
            //摄像机移动偏移量
            var tempV3 = v3 - moveOldPos;
            //本次摄像机结果点
            var tempZ = cameraTrans.position.z - tempV3.z;
            //本次目标点
            tempV3 = new Vector3(cameraTrans.position.x, cameraTrans.position.y, tempZ);

            //移动摄像机
            SetMapPos(tempV3);
        }

    }

    /// <summary>
    /// 拖拽结束
    /// </summary>
    /// <param name="dragLastPos"></param>
    /// <param name="dragStopPos"></param>
    void OnDragStop(Vector3 dragLastPos, Vector3 dragStopPos)
    {
        // Only clears the map flag; Update resets the grab point and dead zone when the finger
        // lifts.
        isDragMap = false;
    }

    /// <summary>
    /// 进行移动
    /// </summary>
    /// <param name="movePos"></param>
    void SetMapPos(Vector3 movePos) {
        //限制z轴移动范围
        //目标z点
        var tempZ = movePos.z;
        // Clamps z into [CameraMin_z, CameraMax_z]; with limits -3 and 12, a target of 15 becomes
        // 12. If the minimum exceeds the maximum, the maximum check runs last and wins.
        if (movePos.z < CameraMin_z) tempZ = CameraMin_z;
        if (movePos.z > CameraMax_z) tempZ = CameraMax_z;
        movePos = new Vector3(movePos.x, movePos.y, tempZ);

        cameraTrans.position = movePos;
    }

    //判断屏幕是否点击到ui
    bool IsTouchUI(Vector3 pos)
    {
        // The pos argument is not used; the answer comes from the window manager, and a missing
        // manager counts as no UI.
        if(SingleTonBase<UIWindowManager>.Instance && SingleTonBase<UIWindowManager>.Instance.IsTouchUI())
        {
            return true;
        }
        return false;
    }

    #endregion

    private bool isCanTouch = true;
    bool IsCanTouch
    {
        // Touch is blocked while a camera tween runs, or after a press on a non-map collider until
        // the mouse button is released.
        get { return isCanTouch && cameraTween == null; }
        set { isCanTouch = value; }
    }

    void Update()
    {
        //如果顶层窗口是主界面的交易，搜索，邮件，摊位，设置，称号界面，切磋申请，结算，则直接过滤，不触发触摸事件
        if (SingleTonBase<UIWindowManager>.Instance.IsOpenUI())
            return;
        //是否可以触摸
        if(Input.GetMouseButtonDown(0))
        {
            // Uses Camera.main rather than touchCamera; a hit outside layer 10 blocks touch, while
            // a miss leaves it as it was.
            var ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            if(Physics.Raycast(ray,out RaycastHit hit))
            {
                if (hit.collider.gameObject.layer != 10)
                    IsCanTouch = false;
            }

        }
        if (Input.GetMouseButtonUp(0))
        {
            IsCanTouch = true;
        }
        if (!IsCanTouch)
        {
            // A finger lifted while touch is blocked still ends its drag, so the next touch starts afresh.
            if (TouchInput.TouchCount == 0)
            {
                touchDatas.Clear();
                isDragging = false;
                wasFingerDownLastFrame = false;
            }
            return;
        }

        // Clearing on zero fingers makes the next touch rebuild its slots from scratch in
        // SetTouchData.
        if (TouchInput.TouchCount == 0) touchDatas.Clear();

        // Exactly one finger drives a drag; a second finger sends the frame into the else branch,
        // which ends it.
        if (TouchInput.IsFingerDown && TouchInput.TouchCount == 1)
        {
            SetTouchData();
            TouchData item = GetTouchData(0);
            //持续touch
            if (wasFingerDownLastFrame)
            {
                //拖拽中
                if (isDragging)
                {
                    // A different record in slot 0 ends the drag, and clearing
                    // wasFingerDownLastFrame lets the next frame start a new one.
                    if (item.id != dragTouchData.id)
                    {
                        isDragging = false;
                        wasFingerDownLastFrame = false;
                        OnDragStop(dragTouchData.lastPos, dragTouchData.pos);
                    }
                    else
                    {
                        OnDragUpdate(Vector3.zero, item.pos, Vector3.zero);
                    }
                }
            }
            else
            {
                // UI is checked only at the press, so the whole drag follows that answer.
                isTouchUI = IsTouchUI(item.pos);

                isDragging = true;
                dragTouchData = item;
                OnDragStart(dragTouchData.pos, true);
                wasFingerDownLastFrame = true;
            }
        }
        else
        {
            // Runs once per release: resets the grab point and dead zone so the next press starts
            // fresh.
            if (wasFingerDownLastFrame)//触摸结束,下一帧都为false
            {
                if (isDragging)
                {
                    OnDragStop(dragTouchData.lastPos, dragTouchData.pos);
                
                }
                moveOldPos = Vector3.zero;
                dragStartDis = 0.05f;
                isDragging = false;
                wasFingerDownLastFrame = false;
                touchDatas.Clear();
            }
        }
        //更新最上次手指数量
        lastTouchNum = TouchInput.TouchCount;
    }

    public enum Forward
    {
        up,
        down,
        left,
        right
    }

    public void MoveTo(Forward forward)
    {
        switch (forward)
        {
            case Forward.up:
                // A neighbour id of -1 matches no map unless one carries that id, so a missing
                // neighbour moves nothing.
                MoveTo(CurrentMap.upId);
                break;
            case Forward.down:
                MoveTo(CurrentMap.downId);
                break;
            case Forward.left:
                MoveTo(CurrentMap.leftId);
                break;
            case Forward.right:
                MoveTo(CurrentMap.rightId);
                break;
        }
    }
        
    /// <summary>
    /// 移动到
    /// </summary>
    /// <param name="id"></param>
    public void MoveTo(int id, System.Action moveEnd = null,float speed = 0.2f)
    {
        // Every map with this id is applied in turn; with duplicates the last one wins, since each
        // new tween kills the one before.
        for(int i = 0; i < maps.Length; i++) {
            if(maps[i].id == id)
            {
                CurrentMap = maps[i];
                // Keeps the camera height and puts its x and z on the map centre.
                Vector3 moveTo = new Vector3(CurrentMap.center.x, cameraTrans.position.y, CurrentMap.center.y);
                top_z = CurrentMap.top;
                bottom_z = CurrentMap.bottom;

                CameraMoveTo(moveTo, moveEnd, speed);
            }
        }
    }

    /// <summary>
    /// 相机移动是换地图，移动也不会限制边界
    /// </summary>
    /// <param name="v3"></param>
    public void CameraMoveTo(Vector3 v3, System.Action moveEnd = null,float speed = 0.2f)
    {
        // Duration scales with distance: 30 units at speed 0.2 take 6 seconds, and moving to the
        // current point gives zero duration.
        float dis = Vector3.Distance(cameraTrans.localPosition, v3);
        // A move still running gives way to this one, so only one tween drives the camera.
        cameraTween?.Kill();
        cameraTween = cameraTrans.DOLocalMove(v3, dis * speed).OnComplete(() => {
            // Clearing here unblocks touch; a finger still down gets its slot refreshed and its
            // ground point re-grabbed, so the drag does not jump by the distance travelled.
            cameraTween = null;
            if(TouchInput.TouchCount != 0)
            {
                SetTouchData();
                TouchData item = GetTouchData(0);
                moveOldPos = GetPosBgForScreenPoint(item.pos);
            }
            //开场动画结束显示，在新手战后移动到第一关卡，地图其他界面不显示
            if(MainGame.Instance.ExhibitionInfo.exhibitionId != 1 || MainGame.Instance.ExhibitionInfo.items.Count > 0 )
            {
                // UI stays hidden only when exhibitionId is 1 and there are no items.
                SingleTonBase<UIWindowManager>.Instance.ShowUI();
            }
            moveEnd?.Invoke();
        });
      
    }

    public void CameraMove()
    {
        SingleTonBase<UIWindowManager>.Instance.HideUI();
        // Flies to a fixed overview point over 8 seconds, then tweens back to the current map.
        cameraTween = cameraTrans.DOLocalMove(new Vector3(0, 10, -6.9f), 8).SetEase(curve).OnComplete(() => {
            MoveTo(CurrentMap.id); });
    }

    public void NewPlayerCameraMove(Action callback)
    {
        SingleTonBase<UIWindowManager>.Instance.HideUI();
        // Start and end points match, so this tween only holds the camera for one second with
        // touch blocked before moving to map 1.
        cameraTrans.localPosition =  new Vector3(0, 10, -6.9f);
        cameraTween = cameraTrans.DOLocalMove(new Vector3(0, 10, -6.9f), 1f).SetEase(curve).OnComplete(() => {
            MoveTo(1, callback,0.5f);
        });
    }

    public void SecondDigCameraMove(Action callback)
    {
        SingleTonBase<UIWindowManager>.Instance.HideUI();
        // Goes to the same overview point over 4 seconds on guideCurve, then to map 1 at speed 1.
        cameraTween = cameraTrans.DOLocalMove(new Vector3(0, 10, -6.9f), 4).SetEase(guideCurve).OnComplete(() => {
            MoveTo(1, callback, 1);
        });
    }
}
