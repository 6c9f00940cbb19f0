/*
 * Declares an internal class with no members.
 */
namespace Touhou_Doujin_Reader.Model.DataAccess
{
    class ConfigManager
    {

    }
}
