using UnityEngine;

public class border2Script : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Moves the left wall outward in proportion to the aspect ratio so it stays at the edge.
        gameObject.transform.position = new Vector3( -7.760732f * (1.0f * Screen.width / Screen.height / 1.4514768f), 0, 0);
        gameObject.transform.localScale = new Vector3(1.0f * Screen.width / Screen.height / 1.4514768f, 11, 1);
    }
}
