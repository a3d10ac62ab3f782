/// <summary>
/// Stores one speech line as six language fields. GetString reads no language setting and falls
/// through the fields in a fixed order, treating empty like null. For example, a record with only
/// ger filled returns ger.
/// </summary>
public class SceneEventSpeechRecord
{
    public string kr;
    public string jp;
    public string en;
    public string tcn;
    public string scn;
    public string ger;

    /// <summary>
    /// 優先度(kr, jp, en, tcn, scn, ger)の順に値を返す。
    /// どの言語も値がもってない場合はnullを返す。
    /// </summary>
    /// <returns></returns>
    public string GetString()
    {
        if (!string.IsNullOrEmpty(kr))
        {
            return kr;
        }
        else if (!string.IsNullOrEmpty(jp))
        {
            return jp;
        }
        else if (!string.IsNullOrEmpty(en))
        {
            return en;
        }
        else if (!string.IsNullOrEmpty(tcn))
        {
            return tcn;
        }
        else if (!string.IsNullOrEmpty(scn))
        {
            return scn;
        }
        else if (!string.IsNullOrEmpty(ger))
        {
            return ger;
        }

        return null;
    }
}
