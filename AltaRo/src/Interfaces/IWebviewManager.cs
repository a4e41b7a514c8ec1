/*
 * Platform contract with a single Clear action for web view state.
 */
namespace AltaRo.Interfaces
{
    public interface IWebviewManager
    {
        void Clear();
    }
}
