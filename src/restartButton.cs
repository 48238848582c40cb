using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Reloads the scene named in restar when the button is clicked, which resets the whole game.
/// </summary>
public class restartButton : MonoBehaviour
{
    public string restar;
    // Start is called before the first frame update
    void Start()
    {
        //按鈕的單擊事件給：OnClick方法
        GetComponent<Button>().onClick.AddListener(OnClick);
    }
    //OnClick()自行建立
    private void OnClick() 
    {
        //切換場景並載入：給場景名稱
        SceneManager.LoadScene(restar);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
