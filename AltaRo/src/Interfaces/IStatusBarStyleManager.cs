/*
 * Platform contract that colours the status bar from a hex colour string.
 */
namespace AltaRo.Interfaces
{
    public interface IStatusBarStyleManager
    {
        void SetColoredStatusBar(string hexColor);

    }
}
