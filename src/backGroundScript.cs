using UnityEngine;

public class backGroundScript : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Widens the background in step with the screen aspect ratio; the height stays fixed.
        gameObject.transform.localScale = new Vector3(15.16186f * (1.0f * Screen.width / Screen.height) / 1.4514768f, 9.786544f, 1f);
    }
}
