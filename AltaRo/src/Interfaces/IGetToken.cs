/*
 * Platform contract that produces a refreshed Token when asked.
 */
namespace AltaRo.Interfaces
{
    public interface IGetToken
    {
        Token UpdateToken();
    }
}
