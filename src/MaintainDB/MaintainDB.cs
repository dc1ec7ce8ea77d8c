/*
 * Declares MaintainDB, a class with no members, state or behaviour.
 */
namespace Modes.MaintainDB
{
    public class MaintainDB
    {
    }
}
