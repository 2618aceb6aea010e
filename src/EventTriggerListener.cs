/*
 * Adds per-object pointer callbacks for UI: click, pointer up, hover enter and exit, and an
 * optional callback that repeats while the pointer is held. Get attaches the component on demand,
 * and OnPointerDown and OnPointerUp toggle isDown. Update runs a 0.3 s countdown during a hold;
 * once it expires, the repeats start and the click is suppressed.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
public class EventTriggerListener : MonoBehaviour, IPointerClickHandler, IPointerDownHandler, IPointerUpHandler, IPointerEnterHandler, IPointerExitHandler
{
    /// <summary>
    /// Reuses an existing listener on the object, so repeated Get calls share one set of delegates.
    /// </summary>
    public static EventTriggerListener Get(GameObject go)
    {
        EventTriggerListener listener = go.GetComponent<EventTriggerListener>();
        if (listener == null) listener = go.AddComponent<EventTriggerListener>();
        return listener;
    }

    public delegate void VoidDelegate(GameObject go);

    public VoidDelegate mOnPointerEnterHandler;
    public VoidDelegate mOnPointerExitHandler;

    public VoidDelegate onClick, onLong, onUp;

    public void OnPointerClick(PointerEventData eventData)
    {
        // longStartTime stays positive unless Update counted it down during a hold, and that only
        // happens after SetLongFun. With a long function set, a hold past 0.3 s therefore produces
        // no click.
        if (onClick != null && longStartTime > 0)
        {
            onClick(gameObject);
        }
    }

    //不在按下事件中验证
    public void SetLongFun(VoidDelegate fun)
    {
        // Setting isKeep enables the countdown in Update, and no shown code clears it again.
        onLong = fun;
        isKeep = true;
    }


    private const float interval = 0.07f;
    private float time = 0;
    private float longStartTime = 0.3f;
    private bool isDown = false;
    /// <summary>
    /// 鼠标是否在上面
    /// </summary>
    private bool isEnter = false;
    private bool isKeep = false;//是否是按住类型的功能

    public void OnPointerDown(PointerEventData eventData)
    {

        isDown = true;
        longStartTime = 0.3f;
    }

    public void OnPointerEnter(UnityEngine.EventSystems.PointerEventData eventData)
    {
        isEnter = true;
        if (mOnPointerEnterHandler != null)
        {
            mOnPointerEnterHandler.Invoke(gameObject);
        }
    }


    public void OnPointerExit(UnityEngine.EventSystems.PointerEventData eventData)
    {
        isEnter = false;
        if (mOnPointerExitHandler != null)
        {
            mOnPointerExitHandler.Invoke(gameObject);
        }
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        DebugUtil.Log("OnPointerUp UpUpUpUpUpUpUpUpUpUpUp");

        isDown = false;

        if (onUp != null)
        {
            onUp(gameObject);
        }
    }


    private void Update()
    {
        if (isKeep && isDown)
        {
            if (longStartTime > 0)
            {
                longStartTime -= Time.deltaTime;
                return;
            }

            if (isEnter)//鼠标是否进入
            {
                // A repeat fires on the first frame where the accumulated time reaches 0.07, and
                // time is then zeroed. time is not reset on release, so any leftover carries into
                // the next hold.
                if (time >= interval)
                {
                    time = 0;
                    if (onLong != null)
                    {
                        onLong(gameObject);
                    }
                }
                time += Time.deltaTime;
            }
        }
    }
}
