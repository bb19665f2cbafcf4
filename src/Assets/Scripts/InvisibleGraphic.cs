/*
 * A UI Graphic that emits no vertices, so it draws nothing but can still act as a raycast target.
 */
using UnityEngine;

public class InvisibleGraphic : UnityEngine.UI.Graphic
{
    protected override void OnPopulateMesh(UnityEngine.UI.VertexHelper vh)
    {
        base.OnPopulateMesh(vh);
        vh.Clear();
    }
}
