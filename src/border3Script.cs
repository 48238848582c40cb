using UnityEngine;

public class border3Script : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Mirror of the left wall: the same offset with the sign flipped.
        gameObject.transform.position = new Vector3(7.760732f * (1.0f * Screen.width / Screen.height / 1.4514768f), 0, 0);
        gameObject.transform.localScale = new Vector3(1.0f * Screen.width / Screen.height / 1.4514768f, 11, 1);
    }
}
