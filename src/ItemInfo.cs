/// <summary>
/// 角色和平台的物品信息
/// </summary>
public class ItemInfo
{
    public int id;
    public string icon;
    public UnlockType type;
    //解锁参数: 天数, 分数, 局数或钻石价格
    public int parm;
    //解锁说明, {0}为parm
    public string desc;

    public ItemInfo(int id, string icon, UnlockType type, int parm, string desc)
    {
        this.id = id;
        this.icon = icon;
        this.type = type;
        this.parm = parm;
        this.desc = desc;
    }
}
