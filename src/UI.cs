/*
 * Keeps the score and shows it in formal Chinese numerals, both on the score label and on the
 * game-over panel. It also flashes the warning line. Other components call addScore, warning and
 * gameOver. Each frame, Update hides the line once the one-second warning window lapses. While the
 * game-over panel is active, Update sets Time.timeScale to 0, which also freezes every
 * deltaTime-based timer.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI : MonoBehaviour
{
    public GameObject gameOverPanel;
    public GameObject line;
    private int score = 0;
    /// <summary>
    /// Indexed by one decimal digit, 0 to 9.
    /// </summary>
    private char[] formalDigits = new char[10] { '零', '壹', '贰', '叁', '肆', '伍', '陆', '柒', '捌', '玖' };
    private float warningTime = 0f;
    private bool running = true;
    void Start()
    {
        score = 0;
        gameOverPanel.SetActive(false);
        line.SetActive(false);
    }

    /// <summary>
    /// Adds the points, then splits the total into thousands, hundreds, tens and units and writes
    /// each nonzero digit followed by its unit character. A single zero character marks a gap
    /// inside the number. For 1005, qian is 1, bai 0, shi 0 and ge 5: the hundreds branch adds one
    /// zero and the tens branch adds none, giving the thousand-zero-five form. A score of 0 yields
    /// only the zero digit.
    /// </summary>
    public void addScore(int points)
    {
        score += points;
        string formalScore;
        formalScore = "";
        if (score == 0)
        {
            formalScore += formalDigits[0];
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
            formalScore += formalDigits[qian];
            formalScore += "仟";
        }
        //百位
        if (bai != 0)
        {
            formalScore += formalDigits[bai];
            formalScore += "佰";
        }
        else if (qian != 0 && (shi != 0 || ge != 0))
        {
            formalScore += "零";
        }
        //十位
        if (shi != 0)
        {
            formalScore += formalDigits[shi];
            formalScore += "拾";
        }
        else if (bai != 0 && ge != 0)
        {
            formalScore += "零";
        } 
        //个位
        if (ge != 0)
        {
            formalScore += formalDigits[ge];
        }
        GameObject.Find("Canvas/score").GetComponent<Text>().text = formalScore + "分";
    }

    /// <summary>
    /// Builds the same numeral as addScore from the current score without changing it. It then
    /// shows the game-over panel, which Update reads to stop time.
    /// </summary>
    public void gameOver()
    {
        string formalScore;
        formalScore = "";
        if (score == 0)
        {
            formalScore += formalDigits[0];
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
            formalScore += formalDigits[qian];
            formalScore += "仟";
        }
        //百位
        if (bai != 0)
        {
            formalScore += formalDigits[bai];
            formalScore += "佰";
        }
        else if(qian != 0 && (shi != 0 || ge != 0))
        {
            formalScore += "零";
        }
        //十位
        if (shi != 0)
        {
            formalScore += formalDigits[shi];
            formalScore += "拾";
        }
        else if(bai != 0 && ge != 0)
        {
            formalScore += "零";
        }
        //个位
        if (ge != 0)
        {
            formalScore += formalDigits[ge];
        }
        gameOverPanel.SetActive(true);
        GameObject.Find("Canvas/gameOverPanel/finalScore").GetComponent<Text>().text = "最終得分:" + formalScore;
    }

    public void warning()
    {
        // Re-arming to one second on each call keeps the line lit while the calls keep coming.
        warningTime = 1;
    }

    // Update is called once per frame
    void Update()
    {
        warningTime -= Time.deltaTime;
        running = true;
        if(warningTime>0)
        {
            line.SetActive(true);
        }
        else
            line.SetActive(false);
        if (gameOverPanel.activeSelf)
        {
            running = false;
        }
        if(running)
        {
            Time.timeScale = 1;
        }
        else Time.timeScale = 0;
    }
}
