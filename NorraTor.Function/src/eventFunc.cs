/*
 * Declares eventFunc, a delegate type that takes no parameters and returns void.
 */
namespace NorraTor.Function
{
    public delegate void eventFunc();
}
