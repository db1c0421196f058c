/*
 * Collection popup with a word tab, a character tab and chapter paging. Open always resets to the
 * first chapter and the word tab. The chapter buttons move the index, refresh the title and
 * arrows, and show the same tab again so its rows are rebuilt for the new chapter. The tabs clear
 * their rows with DetachAllScrollItems and take them back with PopScrollItemFromPool, so both tabs
 * share one pool of inactive rows.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class YSMyCollectionPanel : YSPopUpPanel {
	public static YSMyCollectionPanel Instance;
    public Text m_titleText;
    public YSWordTab m_wordTab;
    public YSCharacterTab m_characterTab;
    public Button m_wordTabButton;
    public Text m_wordTabButtonText;
    public Button m_characterTabButton;
    public Text m_characterTabButtonText;
    public Text m_chapterTitleText;
    public Button m_prevChapterButton;
    public Button m_nextChapterButton;
    public Transform m_contentTransform;
    public Text m_wordCountText;
    [HideInInspector]
    public int m_selectedChapterIdx;
    [HideInInspector]
    public List<GameObject> m_scrollItemPool = new List<GameObject>();

    /// <summary>
    /// Y position of the selected tab button; the other button sits 20 units lower.
    /// </summary>
    public float m_tabButtonInitialLocalPositionY;

    /// <summary>
    /// Remembered so that paging through chapters shows the same tab again.
    /// </summary>
    private TabTypes m_selectedTabType;

    protected void Awake()
    {
        base.Awake();
        Instance = this;
    }

    void Start()
    {
        // Start runs only once, so these labels use the language that is current at that moment.
        m_titleText.text = YSLocalizationManager.GetText(YSPlayerManager.Instance.CurrentLanguageType, "WorldMap.MyCollection.Title");
        m_wordTabButtonText.text = YSLocalizationManager.GetText(YSPlayerManager.Instance.CurrentLanguageType, "WorldMap.MyCollection.WordTabButtonTitle");
        m_characterTabButtonText.text = YSLocalizationManager.GetText(YSPlayerManager.Instance.CurrentLanguageType, "WorldMap.MyCollection.CharacterTabButtonTitle");

    }

    public override void Open()
    {
        base.Open();

        m_selectedChapterIdx = 0;
        RefreshChapterTitle();
        RefreshChapterButtons();
        SelectTab(TabTypes.WordTab);
    }

    public void OnPrevChapterButtonClicked()
    {
        // The upper bound is the old index, so from 3 the result is 2, and from 0 it stays 0.
        m_selectedChapterIdx = Mathf.Clamp(m_selectedChapterIdx - 1, 0, m_selectedChapterIdx);
        RefreshChapterTitle();
        RefreshChapterButtons();

        SelectTab(m_selectedTabType);
    }

    public void OnNextChapterButtonClicked()
    {
        // With 3 chapters, index 1 becomes 2; RefreshChapterButtons then hides the next button, so
        // clicks cannot reach the upper bound.
        m_selectedChapterIdx = Mathf.Clamp(m_selectedChapterIdx + 1, 0, YSCampaignStageDataManager.GetChapterCount(YSPlayerManager.Instance.CurrentLanguageType));
        RefreshChapterTitle();
        RefreshChapterButtons();

        SelectTab(m_selectedTabType);
    }

    public void OnCharacterTabButtonClicked()
    {
        SelectTab(TabTypes.CharacterTab);
    }

    public void OnWordTabButtonClicked()
    {
        SelectTab(TabTypes.WordTab);
    }

    private void SelectTab(TabTypes tabType)
    {
        m_selectedTabType = tabType;

        // The selected tab's button is turned off and raised to the initial Y, and the other is
        // turned on and lowered by 20.
        if(tabType == TabTypes.WordTab)
        {
            m_wordTabButton.interactable = false;
            m_characterTabButton.interactable = true;

            m_wordTabButton.transform.localPosition = new Vector3(m_wordTabButton.transform.localPosition.x, m_tabButtonInitialLocalPositionY, m_wordTabButton.transform.localPosition.z);
            m_characterTabButton.transform.localPosition = new Vector3(m_characterTabButton.transform.localPosition.x, m_tabButtonInitialLocalPositionY - 20f, m_characterTabButton.transform.localPosition.z);

            m_wordTab.Show();
        }
        else
        {
            m_wordTabButton.interactable = true;
            m_characterTabButton.interactable = false;

            
            m_wordTabButton.transform.localPosition = new Vector3(m_wordTabButton.transform.localPosition.x, m_tabButtonInitialLocalPositionY - 20f, m_wordTabButton.transform.localPosition.z);
            m_characterTabButton.transform.localPosition = new Vector3(m_characterTabButton.transform.localPosition.x, m_tabButtonInitialLocalPositionY, m_characterTabButton.transform.localPosition.z);

            m_characterTab.Show();
        }
    }

    private void RefreshChapterTitle()
    {
        // Index 0 shows as the localized chapter word followed by " 1".
        m_chapterTitleText.text = YSLocalizationManager.GetText(YSPlayerManager.Instance.CurrentLanguageType, "WorldMap.MyCollection.Chapter") + " " + (m_selectedChapterIdx + 1).ToString();
    }

    private void RefreshChapterButtons()
    {
        // The previous button hides at the first chapter and the next button at the last; a single
        // chapter hides both.
        if (m_selectedChapterIdx <= 0)
            m_prevChapterButton.gameObject.SetActive(false);
        else
            m_prevChapterButton.gameObject.SetActive(true);

        if (m_selectedChapterIdx >= YSCampaignStageDataManager.GetChapterCount(YSPlayerManager.Instance.CurrentLanguageType) - 1)
            m_nextChapterButton.gameObject.SetActive(false);
        else
            m_nextChapterButton.gameObject.SetActive(true);
    }

    public void DetachAllScrollItems()
    {
        // Child 0 is taken each time, because SetParent(null) removes it from the content and
        // lowers childCount until it reaches zero.
        while(m_contentTransform.childCount > 0)
        {
            Transform item = m_contentTransform.GetChild(0);
            item.SetParent(null);
            item.gameObject.SetActive(false);

            m_scrollItemPool.Add(item.gameObject);
        }
    }

    public GameObject PopScrollItemFromPool(string tag)
    {
        GameObject scrollItem = null;

        // Scans from the end, so the row pooled most recently is returned. Null means no match,
        // and the caller then instantiates a new row.
        for(int idx = m_scrollItemPool.Count - 1; idx >= 0; idx--)
        {
            if(m_scrollItemPool[idx].tag == tag)
            {
                scrollItem = m_scrollItemPool[idx];
                m_scrollItemPool.RemoveAt(idx);
                break;
            }
        }

        return scrollItem;
    }

    private enum TabTypes
    {
        WordTab,
        CharacterTab
    }
}
