/*
 * Declares an empty class, internal by default since it has no access modifier.
 */
namespace SEAPICommons.common
{
    class SEConstants
    {
    }
}
