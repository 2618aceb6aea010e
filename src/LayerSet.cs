/*
 * Sets renderer sorting orders from world z, so objects farther back (larger z) get lower orders
 * and draw behind nearer ones, with a 1000 step per layer.
 */
using UnityEngine;

public class LayerSet : MonoBehaviour
{
    public enum Layer
    {
        low,
        middle,
        top
    }
    [SerializeField]
    Layer layer = Layer.low;

    [SerializeField]
    Renderer renderer;

    [SerializeField]
    Renderer[] renderers;

    [SerializeField]
    bool _update = true;

    // Start is called before the first frame update
    void Start()
    {

    }

    private void OnEnable()
    {
        // The single renderer is only looked up when no array is assigned, because the array takes
        // precedence.
        if (renderers == null || renderers.Length == 0)
        {
            if (!renderer)
            {
                renderer = GetComponent<Renderer>();
            }
        }
        RefreshSortingOrder();
    }

    private void Update()
    {
        // Refreshing every frame keeps moving objects ordered; with _update off, the order is set
        // only when the component is enabled.
        if (_update)
        {
            RefreshSortingOrder();
        }
    }

    void RefreshSortingOrder()
    {
        if (renderers != null && renderers.Length > 0)
        {
            for (int i = 0; i < renderers.Length; ++i)
            {
                // For z = -2 on the middle layer, the order is 4000 + 200 + 1000 + i. The index i
                // keeps renderers on the same object in array order. The int cast truncates toward
                // zero, so z steps smaller than 0.01 do not change the order.
                renderers[i].sortingOrder = 4000 + (int)(-transform.position.z * 100) + (int)layer * 1000 + i;
            }
        }
        else
        {
            renderer.sortingOrder = 4000 + (int)(-transform.position.z * 100) + (int)layer * 1000;
        }
    }
}
