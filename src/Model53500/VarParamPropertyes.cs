/*
 * Declares VarParamPropertyes, a class with no members, state or behaviour.
 */
namespace Modes.Model53500
{
    public class VarParamPropertyes
    {
    }
}
