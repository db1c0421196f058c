/*
 * Plain record of one character's code, sex and display name, filled by YSCharacterDataManager.
 */
using UnityEngine;

public class YSCharacterInfo
{
	public CharacterCodes m_code;
	public SexTypes m_sex;
	public string m_name;
}
