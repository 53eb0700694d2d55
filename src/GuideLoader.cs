/*
 * Loads and runs guide stages in order. Each stage is a GuideModel prefab, taken from
 * m_GuidePrefabs by index or, past that array, downloaded as a bundle named in
 * m_GuidePrefabsNames. InitGuideID makes a stage current, preloads the following one, starts the
 * current one and destroys the old instance. OnGuideFinish, or the next-stage load callback,
 * advances by one. IsGuideID and task-driven resets only queue an id, which Update loads on the
 * next frame.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GuideLoader : MonoBehaviour
{
    /// <summary>
    /// Stage name "Attack" is loaded from "guide/attack_prefab.unity3d".
    /// </summary>
    [HideInInspector]
    public const string m_GuideSubPath = "guide/";
    /// <summary>
    /// Index equals stage id; m_GuidePrefabsNames shares these indices and supplies ids past this
    /// array.
    /// </summary>
    public GuideModel[] m_GuidePrefabs;
    public string[] m_GuidePrefabsNames;

    /// <summary>
    /// Parallel arrays: a key at index i maps to the bundle name at index i.
    /// </summary>
    public int[] singleStepNoGuideIdKey;
    public string[] singleStepNoGuideIdValue;

    public GameObject m_FirstOfFirst;

    GameObject m_GuideNowPrefab;
    GameObject m_GuideNextPrefab;
    GameObject m_GuideNow;

    /// <summary>
    /// Set by IsGuideID; Update consumes it once and loads m_GuideIDFromHall.
    /// </summary>
    bool activeGuide;

    static GuideLoader inst;
    public static GuideLoader Instance
    {
        get
        {
            return inst;
        }
    }

    
    void Awake()
    {
        inst = this;
    }

    // Update is called once per frame
    void Update()
    {
        if (activeGuide)
        {
            activeGuide = false;
            InitGuideID(m_GuideIDFromHall);
        }
    }

    /// <summary>
    /// -1 until a stage is set. m_GuideFinished marks a finished stage that is waiting for its
    /// successor.
    /// </summary>
    int m_GuideID = -1;
    int m_GuideIDFromHall = -1;
    bool m_GuideFinished = false;
    /// <summary>
    /// When a next prefab is already preloaded, it becomes current whatever id is, so id must be
    /// the stage after the current one.
    /// </summary>
    public void InitGuideID(int id)
    {
        Debug.Log("The InitGuideID is " + id);
        m_GuideID = id;
        m_GuideIDFromHall = -1;
        m_GuideFinished = false;
        if (m_GuideNextPrefab!=null)
        {
            m_GuideNowPrefab = m_GuideNextPrefab;
            m_GuideNextPrefab = null;

            // Preloads id+1, from the array if it holds that index, else as a bundle. With 3
            // prefabs, 10 names and id 2, index 3 is past the array, so names[3] is downloaded.
            if (m_GuidePrefabs.Length>id+1)
            {
                m_GuideNextPrefab = m_GuidePrefabs[id + 1].gameObject;
            }
            else if (m_GuidePrefabsNames.Length > id + 1)
            {
                WWW wwwNext = BundleLoad.GetAssetBundle(m_GuideSubPath + m_GuidePrefabsNames[id + 1].ToLower() + "_prefab.unity3d", ServerConfig.Instance.version, false);
                StartCoroutine(OnGetGuideNextAsset(wwwNext));
            }    
        }
        else
        {
            // No preload: stage id comes from the array, or from a bundle, or, past both arrays,
            // both prefabs are cleared and nothing starts.
            if (m_GuidePrefabs.Length>id)
            {
                m_GuideNowPrefab = m_GuidePrefabs[id].gameObject;
                m_GuideNextPrefab = null;

                if (m_GuidePrefabs.Length > id + 1)
                {
                    m_GuideNextPrefab = m_GuidePrefabs[id + 1].gameObject;
                }
                else if (m_GuidePrefabsNames.Length > id + 1)
                {
                    Debug.Log("come to load GuidePrefabs name is " + m_GuidePrefabsNames[id + 1].ToLower());
                    WWW wwwNext = BundleLoad.GetAssetBundle(m_GuideSubPath + m_GuidePrefabsNames[id + 1].ToLower() + "_prefab.unity3d", ServerConfig.Instance.version, false);
                    StartCoroutine(OnGetGuideNextAsset(wwwNext));
                }    
            }
            else if (m_GuidePrefabsNames.Length > id)
            {
                Debug.Log("come to load GuidePrefabs name is " + m_GuidePrefabsNames[id].ToLower());
                WWW www = BundleLoad.GetAssetBundle(m_GuideSubPath + m_GuidePrefabsNames[id].ToLower() + "_prefab.unity3d", ServerConfig.Instance.version, false);
                // The current stage is not ready yet; OnGetGuideNowAsset calls StartGuide once the
                // bundle arrives. Until then no earlier stage's prefab is current.
                m_GuideNowPrefab = null;
                StartCoroutine(OnGetGuideNowAsset(www));

                if (m_GuidePrefabsNames.Length > (id + 1))
                {
                    Debug.Log("come to load GuidePrefabs name is " + m_GuidePrefabsNames[id + 1].ToLower());
                    WWW wwwNext = BundleLoad.GetAssetBundle(m_GuideSubPath + m_GuidePrefabsNames[id + 1].ToLower() + "_prefab.unity3d", ServerConfig.Instance.version, false);
                    StartCoroutine(OnGetGuideNextAsset(wwwNext));

                }
                else
                {
                    m_GuideNextPrefab = null;
                }
            }
            else
            {
                m_GuideNowPrefab = null;
                m_GuideNextPrefab = null;
            }

            if (id == 0 && m_FirstOfFirst)
            {
                m_FirstOfFirst.SetActive(true);
            }
        }


        // Clearing m_GuideNow lets StartGuide instantiate the new stage; the old instance is
        // destroyed only after that start.
        GameObject oldGuide = null;

        if (m_GuideNow)
        {
            Debug.Log("Come to Destroy GuideNow Instance!");
            oldGuide = m_GuideNow;
            m_GuideNow = null;
        }

        // Does nothing yet if the current prefab is still downloading; OnGetGuideNowAsset starts
        // it later.
        StartGuide();

        if (oldGuide)
        {
            GameObject.Destroy(oldGuide.gameObject);
        }
    }

    /// <summary>
    /// Polls once a second until an instance exists, then hides the intro object and activates the
    /// instance.
    /// </summary>
    void HideFirstOfFirst()
    {
        if (m_GuideNow != null)
        {
            m_FirstOfFirst.SetActive(false);
            m_GuideNow.SetActive(true);
        }
        else
        {
            Invoke("HideFirstOfFirst", 1.0f);
        }
    }

    /// <summary>
    /// The first matching key wins, and an unknown key does nothing. A match ends the running guide
    /// through SkipGuideOver, destroys it, clears the step callback map and loads that bundle as
    /// the current stage.
    /// </summary>
    public void ActiveSingleSetpNoGuideId(int stepKey)
    {
        string stepValue = string.Empty;
        for (int i=0;i<singleStepNoGuideIdKey.Length;i++)
        {
            if (singleStepNoGuideIdKey[i] == stepKey)
            {
                stepValue = singleStepNoGuideIdValue[i];
                break;
            }
        }

        if (stepValue.Length>0)
        {
            if (m_GuideNow)
            {
                m_GuideNow.GetComponent<GuideModel>().SkipGuideOver();
                NGUITools.Destroy(m_GuideNow);

                m_GuideNowPrefab = null;
            }

            GuideStepCallBackTrigger.CleanMap();

            WWW www = BundleLoad.GetAssetBundle(m_GuideSubPath + stepValue.ToLower() + "_prefab.unity3d", ServerConfig.Instance.version, false);
            StartCoroutine(OnGetGuideNowAsset(www));
        }
    }

    /// <summary>
    /// Returns false and queues nothing for an id past m_GuidePrefabsNames, even if m_GuidePrefabs
    /// covers it.
    /// </summary>
    public bool IsGuideID(int id)
    {
        m_GuideIDFromHall = id;
        activeGuide = m_GuidePrefabsNames.Length > id; 

        return activeGuide;
    }

    /// <summary>
    /// True outside the web player; inside it, true once the stored guideId reaches the number of
    /// stage names.
    /// </summary>
    public bool hasFinished()
    {
        return !Application.isWebPlayer || (UserDataHelper.GetPrivateUserData().guideId >= m_GuidePrefabsNames.Length);
    }

    /// <summary>
    /// Maps task states to a stage id and resets when that id differs. It is skipped while a
    /// finished stage awaits its successor, or when no valid stage is set. Reverted tasks are
    /// ignored, and later tasks in the list overwrite earlier results.
    /// </summary>
    public void CheckGuideIDWithTask(List<TaskItem> taskList)
    {
        if (m_GuideFinished)
        {
            return;
        }

        if (m_GuideID >= m_GuidePrefabsNames.Length || m_GuideID < 0)
        {
            return;
        }

        int newGuideID = m_GuideID;

        foreach (TaskItem task in taskList)
        {
            if (task.m_TaskState == TaskItem.TaskItemState.TIS_Reverted)
            {
                continue;
            }

            switch (task.m_TaskID)
            {
                case 2://攻击
                    if (task.m_TaskState == TaskItem.TaskItemState.TIS_Complete)
                    {
                        Debug.Log("Come to set guideId " + newGuideID);

                        newGuideID = 4;
                    }
                    else if (task.m_TaskState == TaskItem.TaskItemState.TIS_Active)
                    {
                        Debug.Log("Come to set guideId " + newGuideID);
                        newGuideID = 3;
                    }
                    break;
                case 3://选角色
                    // Completed: ids inside 5..8 stay, others become 8, so stage 6 stays and stage
                    // 2 becomes 8.
                    if (task.m_TaskState == TaskItem.TaskItemState.TIS_Complete)
                    {
                        if (newGuideID > 8 || newGuideID < 5)
                        {
                            newGuideID = 8;
                        }
                    }
                    else if (task.m_TaskState == TaskItem.TaskItemState.TIS_Active)
                    {
                        // Active: clamps into 5..7, so 9 becomes 7 and 3 becomes 5.
                        if (newGuideID > 7)
                        {
                            newGuideID = 7;
                        }

                        if (newGuideID < 5)
                        {
                            newGuideID = 5;
                        }
                    }
                    break;
                case 4://火炮机器人
                    if (task.m_TaskState == TaskItem.TaskItemState.TIS_Complete)
                    {
                        if (newGuideID > 11 || newGuideID < 9)
                        {
                            newGuideID = 11;
                        }
                    }
                    else if (task.m_TaskState == TaskItem.TaskItemState.TIS_Active)
                    {
                        if (newGuideID > 10 || newGuideID < 9)
                        {
                            newGuideID = 10;
                        }
                    }
                    break;
                case 5://召唤机器人
                    if (task.m_TaskState == TaskItem.TaskItemState.TIS_Complete)
                    {
                        newGuideID = 13;
                    }
                    else if (task.m_TaskState == TaskItem.TaskItemState.TIS_Active)
                    {
                        newGuideID = 12;
                    }
                    break;
                case 7://外挂技
                    if (task.m_TaskState == TaskItem.TaskItemState.TIS_Complete)
                    {
                        newGuideID = 15;
                    }
                    else if (task.m_TaskState == TaskItem.TaskItemState.TIS_Active)
                    {
                        newGuideID = 14;
                    }
                    break;
                case 10://大炮陷阱
                    if (task.m_TaskState == TaskItem.TaskItemState.TIS_Complete)
                    {
                        newGuideID = 17;
                    }
                    else if (task.m_TaskState == TaskItem.TaskItemState.TIS_Active)
                    {
                        newGuideID = 16;
                    }
                    break;
                case 11://英雄特效
                    if (task.m_TaskState == TaskItem.TaskItemState.TIS_Complete)
                    {
                        newGuideID = 19;
                    }
                    else if (task.m_TaskState == TaskItem.TaskItemState.TIS_Active)
                    {
                        newGuideID = 18;
                    }
                    break;
                case 14://家园技能
                    if (task.m_TaskState == TaskItem.TaskItemState.TIS_Complete)
                    {
                        newGuideID = 21;
                    }
                    else if (task.m_TaskState == TaskItem.TaskItemState.TIS_Active)
                    {
                        newGuideID = 20;
                    }
                    break;
                default:
                    break;
            }

        }

        if (newGuideID != m_GuideID)
        {
            ResetGuide(newGuideID);
        }
    }

    /// <summary>
    /// Drops both prefabs, the loads still under way and the instance, then queues the new id;
    /// loading happens on the next Update.
    /// </summary>
    void ResetGuide(int guideID)
    {
        // Stopping coroutines drops pending downloads, so a late bundle cannot refill the cleared
        // prefabs.
        StopAllCoroutines();
        m_GuideNextPrefab = null;
        m_GuideNowPrefab = null;

        Debug.Log("Come to resetGuide id is " + guideID);

        if (m_GuideNow)
        {
            Destroy(m_GuideNow);
        }

        IsGuideID(guideID);
    }

    /// <summary>
    /// Unloading with false keeps the loaded prefab usable. On a download error the stage never
    /// starts.
    /// </summary>
    public IEnumerator OnGetGuideNowAsset(WWW www)
    {
        Debug.Log("Come to OnGetGuideNowAsset");
        yield return www;
        if (string.IsNullOrEmpty(www.error))
        {
            m_GuideNowPrefab = www.assetBundle.mainAsset as GameObject;
            www.assetBundle.Unload(false);

            StartGuide();
        }
        else
        {
            Debug.LogError("The GuideNowAsset is not ready!");
        }
    }

    /// <summary>
    /// If the current stage finished while this loaded, it advances here, since OnGuideFinish found
    /// no next prefab.
    /// </summary>
    public IEnumerator OnGetGuideNextAsset(WWW www)
    {
        Debug.Log("Come to OnGetGuideNextAsset");
        yield return www;
        if (string.IsNullOrEmpty(www.error))
        {
            m_GuideNextPrefab = www.assetBundle.mainAsset as GameObject;
            www.assetBundle.Unload(false);

            if (m_GuideFinished)
            {
                InitGuideID(++m_GuideID);
            }
        }
        else
        {
            Debug.LogError("The GuideNextAsset is not ready!");
        }
    }

    /// <summary>
    /// Instantiates only when no instance exists; repeat starts of a running GuideModel are ignored
    /// there.
    /// </summary>
    public void StartGuide()
    {
        if (m_GuideNowPrefab != null && m_GuideNow == null)
        {
            m_GuideNow = GameObject.Instantiate(m_GuideNowPrefab) as GameObject;
        }

        if (m_GuideNow != null)
        {
            m_GuideNow.GetComponent<GuideModel>().StartGuide();
        }
    }

    public void OnGuideFinish(GameObject go)
    {
        // Moves on when the next stage is here; otherwise OnGetGuideNextAsset does once it arrives.
        m_GuideFinished = true;
        if (m_GuideNextPrefab != null)
        {
            InitGuideID(m_GuideID + 1);
        }
    }
}
