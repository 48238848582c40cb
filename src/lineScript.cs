using UnityEngine;

public class lineScript : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Keeps the warning line as wide as the box when the aspect ratio changes.
        gameObject.transform.localScale = new Vector3(15.0f * (1.0f * Screen.width / Screen.height) / 1.4514768f, 0.05f, 0.1f);
    }
}
