/*
 * Grain levels 1 to 5; default 0 matches no member, Level aliases reuse them.
 */
namespace NorraTor.Entity.TaskManager
{
    public enum GrainLevel
    {
        ACCOUNT = 1,
        PLAN = 2,
        UNIT = 3,
        KEYWORD = 4,
        IDEA = 5,
        Level1 = ACCOUNT, Level2 = PLAN, Level3 = UNIT, Level4 = KEYWORD, Level5 = IDEA
    }
}
