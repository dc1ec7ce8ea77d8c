/*
 * Declares InterLevelAbonent, a class with no members, state or behaviour.
 */
namespace Modes.InterLevel
{
    public class InterLevelAbonent
    {
    }
}
