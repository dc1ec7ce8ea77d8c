/*
 * Declares EnumValueType, a class with no members, state or behaviour.
 */
namespace Modes.Model53500.LocalEnums
{
    public class EnumValueType
    {
    }
}
