/*
 * Fills the collection scroll view with the words of the selected chapter, two words per row.
 * Existing rows are first returned to the panel's pool. Pooled rows are reused and new ones are
 * instantiated only when the pool is empty.
 */
using UnityEngine;

public class YSWordTab : YSCollectionTab {

	public override void Show()
	{
		base.Show();
		
		YSMyCollectionPanel.Instance.DetachAllScrollItems();
		
		var wordInfoList = YSCampaignStageDataManager.GetChapterInfo(YSPlayerManager.Instance.CurrentLanguageType, YSMyCollectionPanel.Instance.m_selectedChapterIdx).GetAllWordInfoList();
		
		if(wordInfoList != null)
		{
			// The index steps by 2, one row per pair of words.
			for(int i = 0 ; i < wordInfoList.Count ; i += 2)
			{
				// The pool is keyed by the prefab's tag. A null result means no free row is left.
				GameObject scrollItemObj = YSMyCollectionPanel.Instance.PopScrollItemFromPool(m_scrollItemPrefab.tag);
				
				if(scrollItemObj == null) {
					scrollItemObj = Instantiate(m_scrollItemPrefab);
				}
				// Pooled rows may be inactive, so every row is activated.
				scrollItemObj.SetActive(true);
				
				scrollItemObj.transform.SetParent(YSMyCollectionPanel.Instance.m_contentTransform);
				scrollItemObj.transform.localScale = Vector3.one;
				scrollItemObj.transform.localPosition = Vector3.zero;
				
				YSWordInfo leftWordInfo = wordInfoList[i];
				// With an odd count, the last row has no right word. For example, 5 words make 3
				// rows, and row 3's right item gets null.
				YSWordInfo rightWordInfo = (i < wordInfoList.Count - 1) ? wordInfoList[i+1] : null;
				
				YSVocabularyScrollItem scrollItem = scrollItemObj.GetComponent<YSVocabularyScrollItem>();
				scrollItem.m_leftItem.m_wordInfo = leftWordInfo;
				scrollItem.m_leftItem.Refresh();
				scrollItem.m_rightItem.m_wordInfo = rightWordInfo;
				scrollItem.m_rightItem.Refresh();
			}
		}
	}
}
