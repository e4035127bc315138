/*
 * Declares a settings group class that has no members.
 */
namespace NorraTor.APISetting
{
    public class ApiSettingsGroup
    {
    }
}
