using UnityEngine;

public class LanguageDataManager : DataManagerBase<LanguageDataManager, LanguageVO>
{
	protected override string AssetPath => "Data/LanguageData";

	/// <summary>
	/// 按 iD 取简体中文文本，没有该 iD 时返回 null
	/// </summary>
	public string GetLanguage(int id)
	{
		for (int i = 0; i < base.data.language.Length; i++)
		{
			if (base.data.language[i].iD == id)
			{
				return base.data.language[i].zhHans;
			}
		}
		return null;
	}
}
