using UnityEngine;

public class juiceScript : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // The splash removes itself after 0.4 seconds.
        Destroy(gameObject, 0.4f);
    }

    // Update is called once per frame
    void Update()
    {
    }
}
