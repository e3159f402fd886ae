/*
 * Copies treasure raider activity state from a server sync message into public fields, then raises
 * an update event and sets a red point from freeTreasureTimes.
 */
using Mogo.Util;

public class TreasureRaiderModel : BaseActivityModel
{
    public int type = 1;
    public int freeTreasureTimes;
    public string items;
    public int leftTime;
    public int leftTreasureTimes;
    public int onceCostGold;
    public int tenCostGold;
    public bool isOver;

    public TreasureRaiderModel()
    {
    }

    public void setInfo(ProtoFiles.HPTreasureRaiderInfoSync info)
    {
        this.freeTreasureTimes = info.freeTreasureTimes;
        this.items = info.items;
        this.leftTime = info.leftTime;
        this.leftTreasureTimes = info.leftTreasureTimes;
        this.onceCostGold = info.onceCostGold;
        this.tenCostGold = info.tenCostGold;
        EventDispatcher.TriggerEvent(Events.ActivityEvents.UpdateTreasureRaiderInfo);
        // Runs after the update event, so red-point listeners fire second.
        checkRed();
    }

    void checkRed()
    {
        // The red point for id 7 is on only while freeTreasureTimes is above zero.
        EventDispatcher.TriggerEvent<int, bool>(Events.ActivityEvents.ShowRedPoint, 7, this.freeTreasureTimes > 0);
    }
}
