/*
 * Plain data holders for payment and player identity; ChargeMgr.CurrentItem is one static slot
 * shared by every caller, and ChargeInfo is what ServerDataManager stores per server id.
 */
namespace GameLogic
{
    public class ChargeMgr
    {
        public static ChargeItem CurrentItem;
    }

    public class ChargeItem
    {
        public string ProductId;
        public int ProductPrice;
    }

    public class ChargeInfo
    {
        public string ChargeAddress;
        public int ChargePort;
    }

    public class UserRoleInfo
    {
        public int RoleId;
        public string Name;
    }

    public class UserPlayerInfo
    {
        public int PlayerId;
    }
}
