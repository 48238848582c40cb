using UnityEngine;

public class border1Script : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Stretches the floor width to follow the screen aspect ratio.
        gameObject.transform.localScale = new Vector3(14.5f * (1.0f * Screen.width / Screen.height) / 1.4514768f,1,1);
    }
}
