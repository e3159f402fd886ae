/*
 * Five binding steps whose bodies are all empty, and an empty ui_guide namespace.
 */
namespace UI
{
    public class UIBinder
    {
        public static void BindAllPart1()
        {
        }

        public static void BindAllPart2()
        {
        }

        public static void BindAllPart3()
        {
        }

        public static void BindAllPart4()
        {
        }

        public static void BindAllPart5()
        {
        }
    }
}

namespace UI.ui_guide
{
}
