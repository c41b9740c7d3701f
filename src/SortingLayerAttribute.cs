/*
 * Marker attribute with no data, placed on SortingLayer's layer name field.
 */
using UnityEngine;

class SortingLayerAttribute : PropertyAttribute
{
    public SortingLayerAttribute()
    {
    }
}
