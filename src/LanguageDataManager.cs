using System;

public class LanguageDataManager : DataManagerBase<LanguageDataManager, LanguageVO>
{
    protected override string AssetPath => "Data/LanguageData";

    /// <summary>
    /// 按 iD 取简体中文文本，没有该 iD 时返回 null
    /// </summary>
    public string GetLanguage(int id)
    {
        return Array.Find(base.data.language, l => l.iD == id)?.zhHans;
    }
}
