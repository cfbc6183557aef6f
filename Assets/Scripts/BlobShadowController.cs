using UnityEngine;

public class BlobShadowController : MonoBehaviour
{
    public GameObject target;

    // Update is called once per frame
    void Update()
    {
        transform.position = target.transform.position + Vector3.up * 0.15f;
    }
}
