/*
 * Builds the stage buttons on the world map and keeps only those near the screen active. Start
 * walks every chapter and stage in order and places one button per stage on the next free point in
 * m_stageButtonPointList. It marks the current or last playable stage with a sign and sets the
 * map's vertical offset from that sign. Update then switches each button on or off depending on
 * whether its screen position is within a margin of the screen.
 */
using UnityEngine;
using System.Collections.Generic;

public class YSWorldMapManager : MonoBehaviour
{
    public static YSWorldMapManager Instance;

    /************************
    unity gui values
    ************************/
    public Camera m_targetCamera;
    public float m_worldMapScrollSpeedRate;
    public Transform m_worldMapTransform;
    public Object m_rareStageButtonPrefab;
    public Object m_stageButtonPrefab;
    public GameObject[] m_stageButtonPointList;
    public GameObject m_currentStageSign;
    public TextMesh m_underConstructionText;

    /// <summary>
    /// Filled in Start and checked every frame by Update.
    /// </summary>
    List<YSStageButton> m_stageButtonList = new List<YSStageButton>();
    /// <summary>
    /// Margin in screen pixels that a button may lie outside the screen and still stay active.
    /// </summary>
    float buttonMargin = 100f;

    /************************
    mono funcs
    ************************/
    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        m_underConstructionText.text = YSLocalizationManager.GetText(YSPlayerManager.Instance.CurrentLanguageType, "WorldMap.WorldMap.UnderConstruction");
        // An index of -1 falls back to the player's last playable chapter, and then to that
        // chapter's last playable stage.
        int chapterIdx = (YSPlayerManager.Instance.CurrentChapterIdx == -1) ? YSPlayerManager.Instance.GetLastPlayableChapterIdx() : YSPlayerManager.Instance.CurrentChapterIdx;
        int stageIdx = (YSPlayerManager.Instance.CurrentStageIdx == -1) ? YSPlayerManager.Instance.LastPlayableStageIdx(chapterIdx) : YSPlayerManager.Instance.CurrentStageIdx;

        // A running index across all chapters into the point list. With chapters of 5 and 4
        // stages, chapter 1 stage 0 lands on point 5.
        int cnt = 0;
        for (int i = 0; i < YSCampaignStageDataManager.GetChapterCount(YSPlayerManager.Instance.CurrentLanguageType); i++)
        {
            for(int j=0; j < YSCampaignStageDataManager.GetChapterInfo(YSPlayerManager.Instance.CurrentLanguageType, i).GetStageCount(); j++)
            {
                // Stages beyond the number of points get no button.
                if(cnt < m_stageButtonPointList.Length)
                {
                    GameObject obj = null;
                    // Stages that contain a rare character use the rare button prefab.
                    if (YSCampaignStageDataManager.GetChapterInfo(YSPlayerManager.Instance.CurrentLanguageType, i).GetStageInfo(j).IsRareCharacterInSTage())
                    {
                        obj = (GameObject)Instantiate(m_rareStageButtonPrefab);
                    }
                    else
                    {
                        obj = (GameObject)Instantiate(m_stageButtonPrefab);
                    }
                    
                    obj.transform.position = m_stageButtonPointList[cnt].transform.position;
                    obj.transform.parent = m_worldMapTransform;
                    obj.SetActive(true);
                    obj.GetComponent<YSStageButton>().SetIdx(i, j);
                    m_stageButtonList.Add(obj.GetComponent<YSStageButton>());

                    // The point marker is hidden once a button sits on it.
                    m_stageButtonPointList[cnt].SetActive(false);
                    cnt++;

                    // The sign moves only for the matching stage; if no stage matches, it keeps
                    // its position in the scene.
                    if(i == chapterIdx && j == stageIdx)
                    {
                        SetCurrentStageSignPosition(obj.transform.position);
                    }
                }
            }
        }

        // Only y changes: the map's y becomes the negative of the sign's world y, read before the
        // map moves.
        m_worldMapTransform.position = new Vector3(m_worldMapTransform.position.x, -m_currentStageSign.transform.position.y, m_worldMapTransform.position.z);
    }

    void Update()
    {
        for (int i = 0; i < m_stageButtonList.Count; i++)
        {
            Vector3 buttonScreenPoint = Camera.main.WorldToScreenPoint(m_stageButtonList[i].m_transform.position);
            // Uses Camera.main rather than m_targetCamera. A button is active while its screen x
            // and y stay within buttonMargin of the screen edges.
            if (buttonScreenPoint.x < Screen.width + buttonMargin && buttonScreenPoint.x > 0 - buttonMargin && buttonScreenPoint.y < Screen.height + buttonMargin && buttonScreenPoint.y > 0 - buttonMargin)
            {
                m_stageButtonList[i].m_gameObject.SetActive(true);
            }
            else
            {
                m_stageButtonList[i].m_gameObject.SetActive(false);
            }
        }
    }

    /************************
    public funcs
    ************************/
    public void SetCurrentStageSignPosition(Vector2 position)
    {
        // Keeps the sign's own z, so only its x and y follow the given position.
        m_currentStageSign.transform.position = new Vector3(position.x, position.y, m_currentStageSign.transform.position.z);
    }
}
