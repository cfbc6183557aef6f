using System;
using Random = UnityEngine.Random;
using UnityEngine;

#pragma warning disable 169, 219, 367

[System.Serializable]
public class UVAnimationer : MonoBehaviour {
    public void Update() {
        Vector2 offset = renderer.material.mainTextureOffset;
        offset += new Vector2(1, 0) * Time.deltaTime;
        renderer.material.mainTextureOffset = offset;
    }
    
    public void Main() {}
}
