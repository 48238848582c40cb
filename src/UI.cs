using UnityEngine;
using UnityEngine.UI;

public class UI : MonoBehaviour
{
    public GameObject gameOverPanel;
    public GameObject line;
    private int score = 0;
    /// <summary>
    /// Formal digit characters indexed by digit value 0 to 9.
    /// </summary>
    private char[] traditonary = new char[10] { '零', '壹', '贰', '叁', '肆', '伍', '陆', '柒', '捌', '玖' };
    private float warningTime = 0f;
    private bool flag = true;
    void Start()
    {
        score = 0;
        gameOverPanel.SetActive(false);
        line.SetActive(false);
    }

    /// <summary>
    /// Adds points and redraws the score label; the split assumes the total stays below 10000.
    /// </summary>
    public void addScore(int adsc)
    {
        score += adsc;
        string _traditonaryScore;
        _traditonaryScore = "";
        // A zero total would otherwise produce an empty string.
        if (score == 0)
        {
            _traditonaryScore += traditonary[0];
        }
        //千
        int qian = score / 1000;
        //百
        int bai = (score - qian * 1000) / 100;
        //十
        int shi = (score - qian * 1000 - bai * 100) / 10;
        //个
        int ge = score - qian * 1000 - bai * 100 - shi * 10;
        //单个成绩
        if (qian != 0)
        {
            _traditonaryScore += traditonary[qian];
            _traditonaryScore += "仟";
        }
        //百位
        if (bai != 0)
        {
            _traditonaryScore += traditonary[bai];
            _traditonaryScore += "佰";
        }
        else if (qian != 0 && (shi != 0 || ge != 0))
        {
            _traditonaryScore += "零";
        }
        //十位
        if (shi != 0)
        {
            _traditonaryScore += traditonary[shi];
            _traditonaryScore += "拾";
        }
        else if (bai != 0 && ge != 0)
        {
            _traditonaryScore += "零";
        } 
        //个位
        if (ge != 0)
        {
            _traditonaryScore += traditonary[ge];
        }
        GameObject.Find("Canvas/score").GetComponent<Text>().text = _traditonaryScore + "分";
    }

    /// <summary>
    /// Repeats the formatting from addScore; a change to the numeral rules must be made in both
    /// places.
    /// </summary>
    public void gameOver()
    {
        string _traditonaryScore;
        _traditonaryScore = "";
        if (score == 0)
        {
            _traditonaryScore += traditonary[0];
        }
        //千
        int qian = score / 1000;
        //百
        int bai = (score - qian * 1000) / 100;
        //十
        int shi = (score - qian * 1000 - bai * 100) / 10;
        //个
        int ge = score - qian * 1000 - bai * 100 - shi * 10;
        //单个成绩
        if (qian != 0)
        {
            _traditonaryScore += traditonary[qian];
            _traditonaryScore += "仟";
        }
        //百位
        if (bai != 0)
        {
            _traditonaryScore += traditonary[bai];
            _traditonaryScore += "佰";
        }
        else if(qian != 0 && (shi != 0 || ge != 0))
        {
            _traditonaryScore += "零";
        }
        //十位
        if (shi != 0)
        {
            _traditonaryScore += traditonary[shi];
            _traditonaryScore += "拾";
        }
        else if(bai != 0 && ge != 0)
        {
            _traditonaryScore += "零";
        }
        //个位
        if (ge != 0)
        {
            _traditonaryScore += traditonary[ge];
        }
        // Showing the panel is what makes Update freeze time from the next frame on.
        gameOverPanel.SetActive(true);
        GameObject.Find("Canvas/gameOverPanel/finalScore").GetComponent<Text>().text = "最終得分:" + _traditonaryScore;
    }

    /// <summary>
    /// Keeps the warning line visible for about one second after the most recent call.
    /// </summary>
    public void warning()
    {
        warningTime = 1;
    }

    // Update is called once per frame
    void Update()
    {
        warningTime -= Time.deltaTime;
        flag = true;
        if(warningTime>0)
        {
            line.SetActive(true);
        }
        else
            line.SetActive(false);
        // Time is held at zero for as long as the game-over panel stays active.
        if (gameOverPanel.activeSelf)
        {
            flag = false;
        }
        if(flag)
        {
            Time.timeScale = 1;
        }
        else Time.timeScale = 0;
    }
}
