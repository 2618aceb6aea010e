/*
 * Places a list item at its index through the owning ScrollViewportExtend and passes the item to
 * that owner's callback.
 */
using UnityEngine;

public class ScrollViewportItemDev : MonoBehaviour
{
    private int index;
    private ScrollViewportExtend warpContent;


  


    void OnDestroy()
    {
        WarpContent = null;
    }
    public ScrollViewportExtend WarpContent
    {
        set
        {
            warpContent = value;
        }
    }

    public int Index
    {
        get
        {
            return index;
        }

        set
        {
            index = value;
            // Set WarpContent before Index, because the position is read from it.
            transform.localPosition = warpContent.getLocalPositionByIndex(index);
            // Pads to two digits: index 7 gives "07", and 12 gives "12".
            gameObject.name = index < 10 ? "0" + index : "" + index;
            // A negative index still moves and renames the item but skips the callback.
            if (warpContent.onInitialzeItem!=null && index>=0)
            {
                warpContent.onInitialzeItem(gameObject, index);
            }
        }
    }
}
