/*
 * Holds one static selected id, which starts at zero.
 */
namespace UI.dengluzhuce
{
    public class UI_dengluzhuce
    {
        public static int currentSelectID;
    }
}
