/*
 * Schedule kinds 1 to 4; default 0 matches none, mixed-case names alias them.
 */
namespace NorraTor.Entity.TaskManager
{
    public enum Schedule_Type
    {
        ONCE = 1,
        DAILY = 2,
        WEEKLY = 3,
        MONTHLY = 4,
        Once = ONCE, Daily = DAILY, Weekly = WEEKLY, Monthly = MONTHLY
    }
}
