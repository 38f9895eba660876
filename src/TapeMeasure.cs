/*
 * Stretches the tape along x to the given length and tiles its texture that many times, so the
 * markings keep their size.
 */
using Core.Utils;
using UnityEngine;

public class TapeMeasure : BaseBehaviour
{

    [SerializeField]
    private Renderer m_render;

    public void SetLength(float length)
    {
        m_render.material.SetTextureScale("_MainTex", new Vector2(1.0f * length, 1.0f));
        transform.localScale = new Vector3(length, 0.01f, 0.5f);
    }
}
