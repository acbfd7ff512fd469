//玩家数据(金币由TxtPlayerItemPackage保存)
public class PlayerData
{
    /// <summary>
    /// The single shared instance, created when the type is first used.
    /// </summary>
    public static PlayerData g_tagPlayerData = new PlayerData();

    public int m_nMyCoins;
}
