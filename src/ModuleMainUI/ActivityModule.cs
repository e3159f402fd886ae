/*
 * treasureRaiderModel stays null until Init, and each Init replaces it with a new model.
 */
namespace ModuleMainUI
{
    public class ActivityModule
    {
        public static ActivityModule instance = new ActivityModule();
        public TreasureRaiderModel treasureRaiderModel;

        public void Init()
        {
            treasureRaiderModel = new TreasureRaiderModel();
        }
    }
}
