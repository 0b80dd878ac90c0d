/// <summary>
/// The bosses, in the order of the name sprites BossNameUI shows.
/// </summary>
public enum BossName
{
    badun,
    baertexingren,
    beiliya,
    gaiouzhake,
    geerzan,
    gelugelaimu,
    guiliangui,
    qijiela
}
