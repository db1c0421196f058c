/*
 * A scene singleton that reskins, animates, places and scales the one current character it holds.
 */
using System.Collections.Generic;
using UnityEngine;

public class YSCharacterManager : MonoBehaviour
{
	#region Definitions
    
	#endregion

    #region Data

    public static YSCharacterManager Instance;
	
	public string m_prefabFolderPath;
	
	public YSCharacter m_currentCharacter;
	protected List<YSCharacter> m_nomineeCharacterList = new List<YSCharacter>();
	protected List<YSCharacter> m_deployedCharacterList = new List<YSCharacter>();

	protected Dictionary<CharacterCodes, Object> m_prefabDict = new Dictionary<CharacterCodes, Object>();

	#endregion
	
	void Awake()
	{
		Instance = this;
	}

	void OnDestroy()
	{
		m_prefabDict.Clear();
	}

	public void DeployCharacter(CharacterCodes characterCode, CharacterConditionTypes conditionType, Vector3 position, float scaleRate = 1f)
	{
		// Without a current character, the call does nothing.
		if (m_currentCharacter != null)
		{
			m_currentCharacter.CharacterCode = characterCode;
			m_currentCharacter.ConditionType = conditionType;
			// Names are built in lowercase, so condition Zombie gives animation "zombie_idle" and
			// a skin name ending in "_zombie".
			m_currentCharacter.SetSkin(characterCode.ToString().ToLower() + "_" + conditionType.ToString().ToLower());
			m_currentCharacter.PlayBodyAnimation(conditionType.ToString().ToLower() + "_idle");
	    	m_currentCharacter.gameObject.SetActive(true);
	    	m_currentCharacter.transform.position = position;
	    	// Scales uniformly: a scaleRate of 1.5 sets every axis to 1.5.
	    	m_currentCharacter.transform.localScale = (Vector3.one * scaleRate);
	    }
	}
}
