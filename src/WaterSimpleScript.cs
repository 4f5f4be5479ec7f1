/*
 * Scrolls the renderer's main texture offset by offestValue on every physics step, so the material
 * flows at a fixed rate.
 */
using UnityEngine;

public class WaterSimpleScript : MonoBehaviour
{
    Renderer rend;

    public Vector2 offestValue;

    // Use this for initialization
    void Start ()
    {
        rend = renderer;
    }
    
    void FixedUpdate ()
    {
        // The offset keeps accumulating and is never wrapped.
        rend.material.mainTextureOffset += offestValue;
    }
}
