/*
 * Builds a vertical list of count copies of the item template under content and makes content
 * count times itemHeight tall. Each copy gets a ScrollViewportItemDev that holds this list and the
 * copy's index. getLocalPositionByIndex puts row i at y -i*itemHeight, so with the default height
 * row 3 sits at -300.
 */
using System;
using UnityEngine;

/// <summary>
/// 纵向列表：Init 按数量生成条目，条目按下标排位，由 onInitialzeItem 填充内容
/// </summary>
public class ScrollViewportExtend : MonoBehaviour
{
    public RectTransform content;

    [SerializeField]
    private GameObject item;

    [SerializeField]
    private float itemHeight = 100f;

    public Action<GameObject, int> onInitialzeItem;

    public void Init(int count)
    {
        content.sizeDelta = new Vector2(content.sizeDelta.x, count * itemHeight);
        for (int i = 0; i < count; i++)
        {
            ScrollViewportItemDev itemDev = Instantiate(item, content).AddComponent<ScrollViewportItemDev>();
            itemDev.WarpContent = this;
            itemDev.Index = i;
        }
    }

    public Vector3 getLocalPositionByIndex(int index)
    {
        return new Vector3(0f, -index * itemHeight, 0f);
    }
}
