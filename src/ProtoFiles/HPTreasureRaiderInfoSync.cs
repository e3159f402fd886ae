/*
 * A plain message of treasure raider counts, remaining time, gold costs and item text.
 */
namespace ProtoFiles
{
    public class HPTreasureRaiderInfoSync
    {
        public int freeTreasureTimes;
        public string items;
        public int leftTime;
        public int leftTreasureTimes;
        public int onceCostGold;
        public int tenCostGold;
    }
}
