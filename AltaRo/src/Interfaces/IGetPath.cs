/*
 * Platform contract that supplies the database path and a temporary folder path.
 */
namespace AltaRo.Interfaces
{
    public interface IGetPath
    {
         string getAppPathDb();

        string GetTempPath();
        
    }
}
