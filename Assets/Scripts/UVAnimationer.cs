using System;
using Random = UnityEngine.Random;
using UnityEngine;

#pragma warning disable 169, 219, 367

[System.Serializable]
public class UVAnimationer : MonoBehaviour {
    public void Update() {
        Vector2 vector2 = renderer.material.mainTextureOffset;
        vector2 += new Vector2(1, 0) * Time.deltaTime;
        renderer.material.mainTextureOffset = vector2;
    }
    
    public void Main() {}
}
