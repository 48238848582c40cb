using UnityEngine;

/// <summary>
/// A trail marker that hovers R above its parent, swaying with the parent's height, and is removed
/// after 4 seconds.
/// </summary>
public class trailScript : MonoBehaviour
{
    public float R;
    // Start is called before the first frame update
    void Start()
    {
        Destroy(gameObject, 4f);
    }

    // Update is called once per frame
    void Update()
    {
        transform.position = transform.parent.position + new Vector3(0.1f * R * Mathf.Sin(transform.parent.position.y * 4), R, 0);
    }
}
