/*
 * Scrolls the object's material texture sideways every frame, one full texture width per second of
 * game time.
 */
using UnityEngine;

public class UVAnimationer : MonoBehaviour {
    public void Update() {
        Vector2 offset = renderer.material.mainTextureOffset;
        offset += new Vector2(1, 0) * Time.deltaTime;
        renderer.material.mainTextureOffset = offset;
    }
}
