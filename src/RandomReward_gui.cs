/*
 * Places collectible reward tokens on shuffled spots: dia under DiaRoot, good under GoodRoot, plus
 * up to three super tokens and an ads token. RandomGuiPostran builds the spots once from screen
 * size, clears the roots and fills the m_posStack pool with 16 hidden tokens for GetObject.
 * UpdateReward splits a total over up to six tokens. The Add methods spawn another token only when
 * the existing ones are full enough. Offline totals merge elapsed time with amounts saved in
 * PlayerPrefs, and SuperRewardNum lets super tokens return after a rebuild.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RandomReward_gui : MonoBehaviour
{
    public GameObject m_boothRes;

    public GameObject m_boothSuperGood;
    public GameObject m_AdsSuperGood;

    
    public GameObject DiaRoot;
    public GameObject GoodRoot;

    public GameObject GoodSuperRoot;

    public GameObject AdsRoot;

    /// <summary>
    /// FIFO pool of hidden tokens, filled by RandomGuiPostran and PushInstance and drained by
    /// GetObject.
    /// </summary>
    readonly Queue<GameObject> m_posStack = new Queue<GameObject>();

    /// <summary>
    /// Shuffled spots in root-local space. m_posSelect walks through them for new pooled and super
    /// tokens.
    /// </summary>
    List<Vector3> m_pos = new List<Vector3>(); 
    bool m_bIsDressPart;   
    int m_HmaxCount;
    /// <summary>
    /// Index of the next unused spot; clicking a super token steps it back by one.
    /// </summary>
    int m_posSelect;
    public int m_select = 4;

    /// <summary>
    /// Per-token capacity for dia in the fill test; good tokens use a fixed 600.
    /// </summary>
    public int m_diaMaxNum = 60;

    //单例
    public static RandomReward_gui _instance;

    /// <summary>
    /// The first instance keeps _instance, and later ones neither replace it nor remove themselves.
    /// </summary>
    void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
        }
    }
     void Start()
    {
        RandomGuiPostran();
    }

    //程序在挂起与非挂起状态切换的时候，会触发OnApplicationPause()
    bool isPause;
    /// <summary>
    /// Backgrounding rebuilds the board, which clears the current tokens, but only once
    /// NewTrainGameInitValue is above 0.
    /// </summary>
    void OnApplicationPause(bool pause)
    {
        if (pause && PlayerPrefs.GetInt("NewTrainGameInitValue") > 0)
        {
            isPause = true;
            Debug.Log("111");
            RandomGuiPostran();
        }

        //然后在回到游戏的时候，会触发非挂起状态
        else if (!pause && isPause)
        {
            Debug.Log("000");
        }
    }

    List<int> tempPath = new List<int>();

    /// <summary>
    /// tempPath is kept across calls and the same list is returned, so each call only tops it up to
    /// x distinct indices below Count, where x is min(Count, 12). Count 5 yields all of 0..4 in
    /// random order, and Count 20 yields 12 distinct picks from 0..19.
    /// </summary>
    public List<int> GainAward(int Count)
    {
        int x = 12;
        if (Count < 12)
        {
            x = Count;
        }
        int k = tempPath.Count;
        while (k < x)
        {
          int num=  UnityEngine.Random.Range(0,Count);
            if(!tempPath.Contains(num))
            {
                tempPath.Add(num);
                k++;
            }
        }
        return tempPath;
    }

    /// <summary>
    /// Builds a shuffled copy by inserting each element at a random index of the growing list. The
    /// input list is left as is, and a new System.Random is made per call.
    /// </summary>
    List<T> RandomSort<T>(List<T> list)
    {
        System.Random ran = new System.Random();
        List<T> newlist = new List<T> { };
        foreach (T sArray in list)
        {
            //将遍历的每一位随机插入到新集合
            newlist.Insert(ran.Next(newlist.Count), sArray);
        }
        return newlist;
    }

    /// <summary>
    /// time is raised to at least 10, and each saved leftover unit counts as 10. With time 25 and 3
    /// saved, comp is 55, which UpdateReward turns into one token holding 5. The saved value is
    /// then zeroed.
    /// </summary>
    public void InitGameRewardDia(int time)
    {
        Debug.Log("离开时间"+time);
        if (time < 10)
        {
            time = 10;
        }

        if (PlayerPrefs.HasKey("GameRewardDia"))
        {
            int comp = time + (PlayerPrefs.GetInt("GameRewardDia") * 10);
            Debug.Log("上次剩余砖石" + PlayerPrefs.GetInt("GameRewardDia"));
            UpdateReward(comp, RewardTag.dia);

        }
        else
        {
            UpdateReward(time, RewardTag.dia);
        }
        PlayerPrefs.SetInt("GameRewardDia", 0);
    }

    /// <summary>
    /// Negative time becomes 0. With 0 saved and 0 time, a default token is scheduled instead and
    /// the pref is left untouched. Otherwise each saved unit counts as 2, so time 100 with 50 saved
    /// gives 200: one token holding 100.
    /// </summary>
    public void InitGameRewardGood(int time)
    {
       

        if (time < 0)
        {
            time = 0;
        }

        if (PlayerPrefs.HasKey("GameRewardGood"))
        {
            if (PlayerPrefs.GetInt("GameRewardGood") == 0&& time == 0)
            {
                StartCoroutine(AddGameRewardGood());
                return;
            }
            int comp = time + (PlayerPrefs.GetInt("GameRewardGood") * 2);
            Debug.Log("上次剩余好感" + PlayerPrefs.GetInt("GameRewardGood"));
            UpdateReward(comp, RewardTag.good);

        }
        else
        {
            UpdateReward(time, RewardTag.good);
        }
        PlayerPrefs.SetInt("GameRewardGood", 0);
    }

    /// <summary>
    /// Waits 2 seconds and retries in 2-second steps until IsGameNormalRuntime, then adds a good
    /// total of 2, which is one token holding 1.
    /// </summary>
    public IEnumerator AddGameRewardGood()
    {
        yield return new WaitForSeconds(2f);
        if (ManagerCtrl.IsGameNormalRuntime)
        {
            UpdateReward(2, RewardTag.good);
        }
        else
        {
            StartCoroutine(AddGameRewardGood());
        }

    }

    /// <summary>
    /// Spawns one more token only when the root holds fewer than 6 tokens and is either empty or
    /// passes the fill test. The test needs the summed num, divided as integers by per-token
    /// capacity, to reach the token count. With m_diaMaxNum at 60, two tokens summing 130 give 2
    /// and spawn; summing 100 gives 1 and does not.
    /// </summary>
    public void AddGameReward(bool isDia = false)
    {
        if (isDia)
        {
            if (DiaRoot.GetComponentsInChildren<RandomReward>().Length >= 6)
            {
                return;
            }
            if (DiaRoot.GetComponentsInChildren<RandomReward>().Length < 1)
            {
                // An empty dia root gets a total of 10 after 10 seconds, which is one token
                // holding 1.
                StartCoroutine(WaitAddRandom(10f, 10, RewardTag.dia));
                return;

            }
            int temp = 0;
            foreach (RandomReward item in DiaRoot.GetComponentsInChildren<RandomReward>())
            {
                temp += item.num;
            }
         
            if (temp / m_diaMaxNum >= DiaRoot.GetComponentsInChildren<RandomReward>().Length)
            {
                StartCoroutine(WaitAddRandom(10f, 10, RewardTag.dia));
            }
        }
        else
        {
            if (GoodRoot.GetComponentsInChildren<RandomReward>().Length >= 6)
            {
                return;
            }
            if (GoodRoot.GetComponentsInChildren<RandomReward>().Length < 1)
            {
                StartCoroutine(WaitAddRandom(2f, 1, RewardTag.good));
                return;

            }
            int temp = 0;
            foreach (RandomReward item in GoodRoot.GetComponentsInChildren<RandomReward>())
            {
                temp += item.num;
            }

            if (temp / 600 >= GoodRoot.GetComponentsInChildren<RandomReward>().Length)
            {
                StartCoroutine(WaitAddRandom(2f, 1, RewardTag.good));
            }
        }
    }

    public void AddGoodReward()
    {
        AddReward();
    }

    /// <summary>
    /// Pressing T logs the token count and summed num of both roots.
    /// </summary>
    public void Update()
    {
        if(Input.GetKeyDown(KeyCode.T))
        {
            Debug.Log(DiaRoot.GetComponentsInChildren<RandomReward>().Length);
            Debug.Log(GoodRoot.GetComponentsInChildren<RandomReward>().Length);
            int temp = 0;
            foreach (RandomReward item in GoodRoot.GetComponentsInChildren<RandomReward>())
            {
                temp += item.num;
            }
            Debug.Log(temp);
            temp = 0;
            foreach (RandomReward item in DiaRoot.GetComponentsInChildren<RandomReward>())
            {
                temp += item.num;
            }
            Debug.Log(temp);
        }
    }
    /// <summary>
    /// Works like the good branch of AddGameReward, but outside normal runtime it re-invokes itself
    /// by method name every 2 seconds. Renaming the method breaks that retry.
    /// </summary>
    public void AddReward()
    {
        if (ManagerCtrl.IsGameNormalRuntime)
        {
            if (GoodRoot.GetComponentsInChildren<RandomReward>().Length >= 6)
            {
                return;
            }
            if (GoodRoot.GetComponentsInChildren<RandomReward>().Length < 1)
            {
                StartCoroutine(WaitAddRandom(2, 1, RewardTag.good));
                return;

            }
            int temp = 0;
            foreach (RandomReward item in GoodRoot.GetComponentsInChildren<RandomReward>())
            {
                temp += item.num;
            }
         
            if (temp / 600 >= GoodRoot.GetComponentsInChildren<RandomReward>().Length)
            {
                StartCoroutine(WaitAddRandom(2, 1, RewardTag.good));
            }
        }
        else
        {
            Invoke("AddReward", 2);
        }
       
    }

    /// <summary>
    /// The fill test is repeated after the delay, so tokens collected in the meantime decide the
    /// outcome.
    /// </summary>
    IEnumerator WaitAddRandom(float time, int num, RewardTag tag, bool isdia = true)
    {
        yield return new WaitForSeconds(time);
        int temp = 0;
        GameObject Root;
        int value;
        if (tag == RewardTag.dia)
        {
            Root = DiaRoot;
            value = m_diaMaxNum;
        }
        else
        {
            Root = GoodRoot;
            value = 600;
        }
        foreach (RandomReward item in Root.GetComponentsInChildren<RandomReward>())
        {
            temp += item.num;
        }

        if (temp / value >= Root.GetComponentsInChildren<RandomReward>().Length)
        {
            UpdateReward(num, tag);
        }
    }

    /// <summary>
    /// Dia makes one token per 600 of total, clamped to 1..6. Full tokens hold 60 and the last
    /// holds the remainder divided by 10, so a total of 1500 gives 60, 60 and 30. Good works the
    /// same way with 1200 per token, 600 per full token and the remainder halved. Every token comes
    /// from the pool.
    /// </summary>
    void UpdateReward(int total, RewardTag tag)
    {
        if (tag == RewardTag.dia)
        {
            int i = (int)Math.Ceiling(total / 600.0d);
            if (i > 6)
            {
                i = 6;
            }
            if (i <= 0)
            {
                i = 1;
            }
            // At the cap of 6, all excess lands on the last token: a total of 5000 leaves 2000, so
            // the last token holds 200.
            for (int j = 0; j < i - 1; j++)
            {
                GameObject obj = GetObject();
                obj.transform.localScale = Vector3.one;
                obj.GetComponent<RandomReward>().Init(j, tag, 60);
                obj.transform.SetParent(DiaRoot.transform);
                total -= 600;
            }
            GameObject last = GetObject();
            last.transform.localScale = Vector3.one;
            last.GetComponent<RandomReward>().Init(i - 1, tag, total / 10);
            last.transform.SetParent(DiaRoot.transform);
        }
        else
        {
            int i = (int)Math.Ceiling(total / 1200.0d);
            if (i > 6)
            {
                i = 6;
            }
            if (i <= 0)
            {
                i = 1;
            }
            for (int j = 0; j < i - 1; j++)
            {
                GameObject obj = GetObject();
                obj.transform.localScale = Vector3.one;
                obj.GetComponent<RandomReward>().Init(j, tag, 600);
                obj.transform.SetParent(GoodRoot.transform);
                total -= 1200;
            }
            GameObject last = GetObject();
            last.transform.localScale = Vector3.one;
            last.GetComponent<RandomReward>().Init(i - 1, tag, total / 2);
            last.transform.SetParent(GoodRoot.transform);
        }
    }

    /// <summary>
    /// Deactivates a token and queues it for reuse; null is ignored.
    /// </summary>
    public void PushInstance(GameObject obj)
    {
        if (obj != null)
        {
            obj.SetActive(false);
            m_posStack.Enqueue(obj);
        }
    }
    /// <summary>
    /// Hands out the oldest pooled token, which keeps the spot it was created at. Callers need the
    /// pool to be non-empty.
    /// </summary>
    public GameObject GetObject()
    {
        GameObject obj = m_posStack.Count > 0 ? m_posStack.Dequeue() : null;
        obj.SetActive(true);
        return obj;

    }

    /// <summary>
    /// Each new token takes the next shuffled spot, so m_pos must have more entries than
    /// m_posSelect or the index throws.
    /// </summary>
    GameObject CreateInstance( )
    {
        GameObject newobj = Instantiate(m_boothRes);

        newobj.transform.SetParent(GoodRoot.transform);
        newobj.transform.localPosition = m_pos[m_posSelect];
        newobj.transform.localScale = new Vector3(1, 1, 1);
        newobj.transform.localEulerAngles = new Vector3(0, 0, 0);
        newobj.SetActive(false);
        m_posSelect++;
        return newobj;
    }

    /// <summary>
    /// Cancels this component's pending spawn coroutines before rebuilding. An AddReward retry
    /// scheduled with Invoke is not a coroutine and still runs.
    /// </summary>
    public void JumpUpdateRandom()
    {
        StopAllCoroutines();
        RandomGuiPostran();
    }

    public void RandomGuiPostran()
    {
        // Spots are built once, from the screen size at the first call. Width 720 leaves 680, so
        // m_HmaxCount is 7; height 1280 leaves 1200, so rowCount is 12. Both loops start at 1 and
        // stop before the count, giving 11 rows of 6 spots spaced 100 across and 110 down, each
        // jittered by -10 to 9.
        if (m_pos.Count == 0)
        {
            float viewWidth = sys._instance.m_phoneViewWid;
            float usableWidth = viewWidth - 40;

            m_HmaxCount = (int)(usableWidth / 90);

            float viewHeight = sys._instance.m_phoneViewHegith;
            float usableHeight = viewHeight - 80;
            int rowCount = (int)(usableHeight / 100);

            m_pos.Clear();
            for (int i = 1; i < rowCount; i++)
            {
                for (int j = 1; j < m_HmaxCount; j++)
                {
                    m_pos.Add(new Vector3(UnityEngine.Random.Range(-10, 10) + 100 * j, UnityEngine.Random.Range(-10, 10) + 110 * i, 0));
                }
            }

            RandomRewardManager._instance.SetRandomGuiPostran(false);
        }
        // AdsRoot is not cleared, while the spot index and the pool restart from zero.
        sys._instance.remove_child(DiaRoot);
        sys._instance.remove_child(GoodRoot);
        sys._instance.remove_child(GoodSuperRoot);
        m_posSelect = 0;
        m_posStack.Clear();
        // The spots are reshuffled on every rebuild, so pooled tokens land in different places
        // each time.
        m_pos = RandomSort<Vector3>(m_pos);
        // The 16 pooled tokens use the first 16 spots, so super tokens added below start at spot
        // 16.
        for(int i = 0; i < 16; i++)
        {
             GameObject newobj1 = CreateInstance();
            newobj1.SetActive(false);
            m_posStack.Enqueue(newobj1);
        };

        // The saved count is zeroed first because each AddSuperReward call adds one back. A saved
        // 2 therefore ends as 2 after two calls, not 4.
        if (PlayerPrefs.HasKey("SuperRewardNum"))
        {
            int SuperRewardNum = PlayerPrefs.GetInt("SuperRewardNum");
            PlayerPrefs.SetInt("SuperRewardNum", 0);
            for (int i = 0; i < SuperRewardNum; i++)
            {
                AddSuperReward();
            }
        }
    }

    /// <summary>
    /// Allows at most three super tokens at once. Each takes the next spot, is named AddSuperGood
    /// so OnClick recognises it, and raises the saved count by one.
    /// </summary>
    public void AddSuperReward()
    {
        if (GoodSuperRoot.transform.childCount >= 3)
        {
            return;
        }
        GameObject newobj = Instantiate(m_boothSuperGood);

        newobj.transform.SetParent(GoodSuperRoot.transform);
        newobj.transform.localPosition = m_pos[m_posSelect];
        newobj.transform.localScale = new Vector3(1, 1, 1);
        newobj.transform.localEulerAngles = new Vector3(0, 0, 0);
        newobj.name = "AddSuperGood";
        newobj.SetActive(true);
        m_posSelect++;
        if (PlayerPrefs.HasKey("SuperRewardNum"))
        {
            PlayerPrefs.SetInt("SuperRewardNum", PlayerPrefs.GetInt("SuperRewardNum") + 1);
        }
        else
        {
            PlayerPrefs.SetInt("SuperRewardNum", 1);
        }
    }
    /// <summary>
    /// Works like the overload above but uses the given position; m_posSelect still advances,
    /// matching the decrement when the token is clicked.
    /// </summary>
    public void AddSuperReward( Vector3 pos )
    {
        if (GoodSuperRoot.transform.childCount >= 3)
        {
            return;
        }
        GameObject newobj = Instantiate(m_boothSuperGood);

        newobj.transform.SetParent(GoodSuperRoot.transform);
        newobj.transform.localPosition = pos;
        newobj.transform.localScale = new Vector3(1, 1, 1);
        newobj.transform.localEulerAngles = new Vector3(0, 0, 0);
        newobj.name = "AddSuperGood";
        newobj.SetActive(true);
        m_posSelect++;
        if (PlayerPrefs.HasKey("SuperRewardNum"))
        {
            PlayerPrefs.SetInt("SuperRewardNum", PlayerPrefs.GetInt("SuperRewardNum") + 1);
        }
        else
        {
            PlayerPrefs.SetInt("SuperRewardNum", 1);
        }
    }

    /// <summary>
    /// Lowers the spot index and the saved count and rolls GoodSuperRandom, without destroying any
    /// object.
    /// </summary>
    public void OnClickSuperGood()
    {
        m_posSelect--;
        GoodSuperRandom._instance.Init();
        PlayerPrefs.SetInt("SuperRewardNum", PlayerPrefs.GetInt("SuperRewardNum") - 1);

    }

    /// <summary>
    /// A super token is destroyed, rolls GoodSuperRandom and lowers the saved count. The AdsDia
    /// token is destroyed and a FacebookAds message is queued with cmessage_center.
    /// </summary>
    void OnClick(GameObject obj)
    {
        if (obj.name == "AddSuperGood")
        {
            m_posSelect--;
            GoodSuperRandom._instance.Init();

            Destroy(obj);
            PlayerPrefs.SetInt("SuperRewardNum", PlayerPrefs.GetInt("SuperRewardNum") - 1);
        }
        else if (obj.name == "AdsDia")
        {
            Destroy(obj);

            s_message m = new s_message();
            m.m_type = "FacebookAds";
            cmessage_center._instance.add_message(m);
        }

    }

    /// <summary>
    /// The ads token sits at spot 17 under AdsRoot, which RandomGuiPostran does not clear, so at
    /// least 18 spots are needed.
    /// </summary>
    public void AddAdsReward()
    {
        GameObject newobj = Instantiate(m_AdsSuperGood);

        newobj.transform.SetParent(AdsRoot.transform);
        newobj.transform.localPosition = m_pos[17];
        newobj.transform.localScale = new Vector3(1, 1, 1);
        newobj.transform.localEulerAngles = new Vector3(0, 0, 0);
        newobj.name = "AdsDia";
        newobj.SetActive(true);
    }

    /// <summary>
    /// Runs a 0.5-second scale animation from 1 to 0 on every token in the three reward roots.
    /// ShowAllObj runs the reverse over 0.6 seconds, and AdsRoot is left out of both.
    /// </summary>
    public void hideAllObj()
    {
        foreach (Transform item in DiaRoot.transform)
        {
            sys._instance.add_scale_anim(item.gameObject, 0.5f, 1, 0, 0);
        }

        foreach (Transform item in GoodRoot.transform)
        {
            sys._instance.add_scale_anim(item.gameObject, 0.5f, 1, 0, 0);
            
        }
        foreach (Transform item in GoodSuperRoot.transform)
        {
            sys._instance.add_scale_anim(item.gameObject, 0.5f, 1, 0, 0);

        }
    }

    public void ShowAllObj()
    {

        foreach (Transform item in DiaRoot.transform)
        {
            sys._instance.add_scale_anim(item.gameObject, 0.6f, 0,1, 0);
        }

        foreach (Transform item in GoodRoot.transform)
        {
            sys._instance.add_scale_anim(item.gameObject, 0.6f, 0, 1, 0);

        }
        foreach (Transform item in GoodSuperRoot.transform)
        {
            sys._instance.add_scale_anim(item.gameObject, 0.6f, 0, 1, 0);

        }
    }
}
