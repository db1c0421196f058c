/// <summary>
/// Holds one word's key, its image and sound names, and one text per supported language.
/// GetLocalizedWordString returns the English text whatever language is requested.
/// </summary>
public class YSWordInfo
{
	public string m_key;

	public string m_ko;
	public string m_en;
	public string m_zh;
	public string m_ja;
	public string m_fr;
	public string m_de;
	public string m_ru;
	public string m_ar;
	public string m_it;
	public string m_es;
	public string m_pt;
	public string m_in;
	public string m_tr;

	public string m_imageName;
	public string m_soundName;



	public string GetLocalizedWordString(LanguageTypes langType)
	{
		return m_en;
	}
}
