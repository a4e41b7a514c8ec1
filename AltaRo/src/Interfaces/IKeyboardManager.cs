/*
 * Platform contract for one keyboard action that takes no arguments and returns nothing.
 */
namespace AltaRo.Interfaces
{
    public interface IKeyboardManager
    {
        void KeyboardManager();
    }
}
