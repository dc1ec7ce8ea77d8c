/*
 * Declares CSVTemplate, a class with no members, state or behaviour.
 */
namespace Modes.CSV
{
    public class CSVTemplate
    {
    }
}
