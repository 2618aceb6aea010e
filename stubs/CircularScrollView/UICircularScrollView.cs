// Stand-in for the CircularScrollView plug-in: a vertical list of copies of a cell template in its ScrollRect's content.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace CircularScrollView
{
    public class UICircularScrollView : MonoBehaviour
    {
        public GameObject m_CellGameObject;
        public float m_Spacing;

        Action<GameObject, int> callBack;
        RectTransform content;
        readonly List<GameObject> cells = new List<GameObject>();

        public virtual void Init(Action<GameObject, int> callBack)
        {
            this.callBack = callBack;
            content = GetComponent<ScrollRect>().content;
            m_CellGameObject.SetActive(false);
        }

        public virtual void ShowList(int num)
        {
            float step = m_CellGameObject.GetComponent<RectTransform>().rect.height + m_Spacing;
            // This stub keeps one cell per entry; the plug-in recycles only the visible cells.
            for (int i = 0; i < Math.Max(num, cells.Count); i++)
            {
                if (i == cells.Count) cells.Add(Instantiate(m_CellGameObject, content));
                cells[i].SetActive(i < num);
                if (i >= num) continue;
                cells[i].GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -step * i);
                callBack(cells[i], i + 1);
            }
            content.sizeDelta = new Vector2(content.sizeDelta.x, step * num);
        }
    }
}
