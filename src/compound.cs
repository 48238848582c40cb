/*
 * Plays the landing and merge sounds and performs merges. Two fruits of one ID are replaced by a
 * juice effect and a fruit of the next ID at their midpoint, and the old ID is added to the score.
 */
using UnityEngine;

public class compound : MonoBehaviour
{
    public AudioSource music1;
    public AudioSource music2;
    public AudioClip groundMuisc;
    public AudioClip compoundMusic;

    // Start is called before the first frame update
    void Start()
    {
        groundMuisc = Resources.Load<AudioClip>("Music/ground");
        compoundMusic = Resources.Load<AudioClip>("Music/compound");
        music1.playOnAwake = false;
        music2.playOnAwake = false;
    }
    public void ground()
    {
        music1.clip = groundMuisc;
        music1.Play();
    }

    public void comp(GameObject a, GameObject b, int ID) 
    {
        music2.clip = compoundMusic;
        music2.Play();
        //計算中點：
        Vector3 mid =0.5f * (a.transform.position + b.transform.position);
        Destroy(a);
        Destroy(b);
        //呼叫addScore():加分：
        GetComponent<UI>().addScore(ID);
        //將ID升級並生成新的物件(指定位置)，最大就專為足球
        //生成粒子特效，小一號的物件出場粒子，持續1秒，foot :10
        Instantiate(Resources.Load<GameObject>("Prefabs/juice" + ID.ToString()),
            mid + new Vector3(0, 0, -5), Quaternion.identity);
        // Score and juice prefab use the ID from before this increment. The new fruit is marked as
        // already landed, so it makes no landing sound. A resulting ID 11 never gets height
        // checks.
        ID++;
        mergedFruit = Instantiate(Resources.Load<GameObject>("Prefabs/" + ID.ToString()),
            mid, Quaternion.identity);
        mergedFruit.GetComponent<colDetive>().hadGround();//只允許下面的有出場特效
        if (ID != 11)
        {
            mergedFruit.GetComponent<colDetive>().startCounting();
        }
    }

    private GameObject mergedFruit;

    // Update is called once per frame
    void Update()
    {
    }
}
