/*
 * Runs the spawn-and-drop cycle. It creates a frozen fruit at height 4.4 and lets the player drag
 * it sideways. On mouse-up it hands the fruit to physics. After 0.4 seconds it picks the next ID,
 * and the following frame spawns it. The droped and created flags hold the cycle's phase.
 */
using UnityEngine;

public class newFruitScript : MonoBehaviour
{
    private float Anchor;
    private float finger;
    private int droped = 0;
    private int created = 0;
    private int ID = 1;
    private float timer = 0;
    private float[] IDPoint = new float[5];
    private GameObject fruit;

    // Start is called before the first frame update
    void Start()
    {
        for(int i = 0; i < 5; i++)
        {
            IDPoint[i] = 0;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (droped == 0)
        {
            //當點下去：
            if (created == 0)
            {
                fruit = Instantiate(Resources.Load<GameObject>("Prefabs/" + ID.ToString()),
              new Vector3(0, 4.4f, 0), Quaternion.identity);
                fruit.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionZ |
                    RigidbodyConstraints.FreezeRotation;
                created = 1;
            }
            // Anchor holds the x where the press began; the fruit moves twice as far as the
            // pointer has moved since then.
            if (Input.GetMouseButtonDown(0))
            {
                Anchor = Camera.main.ScreenToWorldPoint(Input.mousePosition).x;
                finger = Anchor;
            }
            //當拖曳的時候：
            if (Input.GetMouseButton(0))
            {
                // When the offset passes the side limit, Anchor is shifted so the offset sits at
                // the limit, keeping the fruit inside. With a screen aspect of 1.4514768 and ID 2,
                // the limit is about 3.54, so the fruit stops near x 7.09.
                if ((finger - Anchor) < (-3.6336224f * (1.0f * Screen.width / Screen.height) / 1.4514768f + 0.25f * (0.18f * ID)))
                {
                    Anchor = finger + 3.633f * (1.0f * Screen.width / Screen.height) / 1.4514768f - 0.25f * (0.18f * ID);
                    fruit.transform.position = new Vector3(2 * (finger - Anchor), 4.4f, 0);
                }
                else if ((finger - Anchor) > (3.6336224f * (1.0f * Screen.width / Screen.height) / 1.4514768f - 0.25f * (0.18f * ID)))
                {
                    Anchor = finger - 3.633f * (1.0f * Screen.width / Screen.height) / 1.4514768f + 0.25f * (0.18f * ID);
                    fruit.transform.position = new Vector3(2 * (finger - Anchor), 4.4f, 0);
                }
                else
                {
                    fruit.transform.position = new Vector3(2 * (finger - Anchor), 4.4f, 0);
                }
                // Read after positioning, so the fruit trails the pointer by one frame.
                finger = Camera.main.ScreenToWorldPoint(Input.mousePosition).x;
            }
            //結束拖曳：
            if (Input.GetMouseButtonUp(0))
            {
                fruit.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX |
                    RigidbodyConstraints.FreezeRotationY;
                fruit.GetComponent<colDetive>().startCounting();
                droped = 1;
                timer = 0;
            }
        }
        
        if(droped == 1)
        {
            timer += Time.deltaTime;
            if(timer >= 0.4f)
            {
                // Random.Range with ints excludes its upper bound, so ID 1 gains 6 to 24 per drop
                // and ID 5 only 2 to 4. Small IDs win most turns, but any slot left long enough
                // outgrows the rest. Ties keep the lower index.
                IDPoint[0] += Random.Range(6, 25);
                IDPoint[1] += Random.Range(5, 20);
                IDPoint[2] += Random.Range(4, 15);
                IDPoint[3] += Random.Range(3, 10);
                IDPoint[4] += Random.Range(2, 5);
                float max = 0;
                int max_id = 0;
                for(int i = 0;i<5;i++)
                {
                    if (IDPoint[i] > max)
                    {
                        max = IDPoint[i];
                        max_id = i;
                    }
                }
                IDPoint[max_id] = 0;
                ID = max_id + 1;
                droped = 0;
                created = 0;
            }
        }
    }


}
