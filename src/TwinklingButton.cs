using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Pulses its own scale between 0.95 and 1.05; at 0.1 units per second one full swing takes about
/// two seconds.
/// </summary>
public class TwinklingButton : MonoBehaviour
{
    private float Timer = 1.2f;
    private int d = 1;//負責判斷正負
    void Start()
    {
    }
 
    void Update()
    {
        //每一幀都給他-0幾
        Timer -= Time.deltaTime * 0.1f * d;
 
        //進入畫面就會不斷遞減，直到最小為0.95
        if (Timer < 0.95f)
        {
            //歸零為0.95
            Timer = 0.95f;
            //反向
            d *= -1;//進入反向擴大
        }
        //擴大到最大值1.05
        else if( Timer > 1.05f)
        {
            //歸零
            Timer = 1.05f;
            //反向
            d *= -1;//縮小
        }
        //每一幀都要賦予
        transform.localScale = new Vector3(Timer, Timer, 1);
    }
}
