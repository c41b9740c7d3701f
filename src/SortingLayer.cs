/*
 * Applies a serialized sorting layer name and order to every Renderer on this GameObject. It runs
 * in play mode and also in the editor, through ExecuteInEditMode and OnValidate, whenever
 * inspector values change. The property setters do the work, so assigning LayerName or
 * OrderInLayer from code updates the renderers at once.
 */
using UnityEngine;

[ExecuteInEditMode]
[RequireComponent(typeof(Renderer))]
public class SortingLayer : MonoBehaviour
{
    [SortingLayerAttribute]
    [SerializeField]
    string layerName = "Default";

    [SerializeField]
    int orderInLayer;

    Renderer _renderer;

    void Awake()
    {

        LayerName = layerName;
        OrderInLayer = orderInLayer;
    }

    void OnValidate()
    {
        LayerName = layerName;
        OrderInLayer = orderInLayer;
    }

    public string LayerName
    {
        get
        {
            return layerName;
        }
        set
        {
            layerName = value;
            // GetComponents covers only this GameObject, not its children.
            Renderer[] renders = GetComponents<Renderer>();
            foreach (Renderer rend in renders)
            {
                rend.sortingLayerName = layerName;
            }
        }
    }

    public int OrderInLayer
    {
        get
        {
            return orderInLayer;
        }
        set
        {
            orderInLayer = value;
            Renderer[] renders = GetComponents<Renderer>();
            foreach (Renderer rend in renders)
            {
                rend.sortingOrder = orderInLayer;
            }
        }
    }
}
