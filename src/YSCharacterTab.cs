/*
 * Fills the collection scroll view with the distinct enemy characters of the selected chapter, two
 * per row. Before making new rows it takes rows from the panel's pool whose tag matches the
 * prefab's.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using DG.Tweening;

public class YSCharacterTab : YSCollectionTab
{
    public override void Show()
    {
        base.Show();

        // Returns every current row to the pool first, so the pop below can reuse them.
        YSMyCollectionPanel.Instance.DetachAllScrollItems();

        List<CharacterCodes> characterCodeList = YSCampaignStageDataManager.GetChapterInfo(YSPlayerManager.Instance.CurrentLanguageType, YSMyCollectionPanel.Instance.m_selectedChapterIdx).GetAllCharacterCodeList();

        if(characterCodeList != null)
        {
            // The index steps by two, one row per pair: 5 codes make rows at 0, 2 and 4.
            for (int idx = 0; idx < characterCodeList.Count; idx += 2)
            {
                // Rows are matched by the prefab's tag, so only rows of this kind are reused.
                GameObject scrollItemObject = YSMyCollectionPanel.Instance.PopScrollItemFromPool(m_scrollItemPrefab.tag);

                if (scrollItemObject == null)
                    scrollItemObject = Instantiate(m_scrollItemPrefab);

                scrollItemObject.SetActive(true);

                // The parent is set before scale and position, so those local values are relative
                // to the content transform.
                scrollItemObject.transform.SetParent(YSMyCollectionPanel.Instance.m_contentTransform);
                scrollItemObject.transform.localScale = Vector3.one;
                scrollItemObject.transform.localPosition = Vector3.zero;

                YSCharacterScrollItem scrollItem = scrollItemObject.GetComponent<YSCharacterScrollItem>();

                scrollItem.m_leftItem.m_characterCode = characterCodeList[idx];
                scrollItem.m_leftItem.Refresh();

                // An odd count leaves the right slot as None, which Refresh shows as locked.
                scrollItem.m_rightItem.m_characterCode = idx < characterCodeList.Count - 1 ? characterCodeList[idx + 1] : CharacterCodes.None;
                scrollItem.m_rightItem.Refresh();
            }
        }
    }
}
