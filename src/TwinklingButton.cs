/*
 * Pulses the object's x and y scale between 0.95 and 1.05 at 0.1 per second, reversing direction
 * at each bound.
 */
using UnityEngine;
using UnityEngine.UI;

public class TwinklingButton : MonoBehaviour
{
    /// <summary>
    /// Starts above the 1.05 cap, so the first frame clamps it and the direction flips twice before
    /// the steady shrink begins.
    /// </summary>
    private float scale = 1.2f;
    private int direction = 1;//負責判斷正負
    void Start()
    {
    }
 
    void Update()
    {
        //每一幀都給他-0幾
        scale -= Time.deltaTime * 0.1f * direction;
 
        //進入畫面就會不斷遞減，直到最小為0.95
        if (scale < 0.95f)
        {
            //歸零為0.95
            scale = 0.95f;
            //反向
            direction *= -1;//進入反向擴大
        }
        //擴大到最大值1.05
        else if( scale > 1.05f)
        {
            //歸零
            scale = 1.05f;
            //反向
            direction *= -1;//縮小
        }
        //每一幀都要賦予
        transform.localScale = new Vector3(scale, scale, 1);
    }
}
