/*
 * Tracks one fruit. Its first touch of border1 triggers a landing sound, and touching a same-named
 * fruit triggers a single merge. Once counting has started, it watches the fruit's height to raise
 * warnings and end the game. It reaches the compound and UI components through the object named
 * EventSystem.
 */
using UnityEngine;

public class colDetive : MonoBehaviour
{
    public int ID;
    public bool started;
    private int compounded;
    private int grounded;
    private GameObject Eventsystem;
    private float gameoverTimer = 3f;
    private float warningTimer = 0.4f;

    // Start is called before the first frame update
    void Start()
    {
        gameoverTimer = 3;
        warningTimer = 0.8f;
        Eventsystem = GameObject.Find("EventSystem");
    }

    public void startCounting()
    {
        started = true;
    }

    //碰撞事件：继承自MonoBehaviour
    private void OnCollisionEnter(Collision col)//进入挡墙和物体，发生碰撞发生的情况：
    {
        if(col.gameObject.name.Equals("border1") && grounded == 0)
        {
            Eventsystem.GetComponent<compound>().ground();
            grounded = 1;
        }
        if (gameObject.name.Equals(col.gameObject.name) && compounded == 0 && ID != 11) //名称相互-->合并
        {
            // Only one of the two touching fruits calls comp: the higher one, or at equal height
            // the one further right while below 3.9. This makes each pair merge once.
            if (transform.position.y > col.transform.position.y || (transform.position.y == col.transform.position.y && transform.position.x > col.transform.position.x && transform.position.y < 3.9f))
            {
                //高的方块才唤起，而另一个被摧毁；对称情况也被销毁；方块一半在线以下一半在线上时
                Eventsystem.GetComponent<compound>().comp(gameObject, col.gameObject, ID);
                compounded = 1;
            }
        }
    }
    public void hadGround()
    {
        grounded = 1;
    }
    void Update()
    {
        if(started)
        {
            int limitID = 0;
            if(ID == 11)
            {
                // Both thresholds drop by 0.09 per ID. For ID 5 the warning height is 1.75 and the
                // game-over height is 2.55.
                limitID = 12;
            }
            else
            {
                limitID = ID;
            }
            if (transform.position.y > (2.2f - 0.09f * limitID))
            {
                // Not refilled when the fruit drops back, so time spent above the warning height
                // accumulates over the fruit's life.
                warningTimer -= Time.deltaTime;
                if(warningTimer <= 0)
                {
                    Eventsystem.GetComponent<UI>().warning();
                }
            }
            if (transform.position.y > (3.0f - 0.09f * limitID))
            {
                gameoverTimer -= Time.deltaTime;
            }
            else
            {
                gameoverTimer = 3;
            }
            if(gameoverTimer <= 0)
            {
                Eventsystem.GetComponent<UI>().gameOver();
            }
        }
    }
}
