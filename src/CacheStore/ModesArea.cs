/*
 * Holds an area's id, name and description, which only the constructor sets; the private setters
 * keep an instance unchanged afterwards.
 */
namespace Modes.CacheStore
{
    public class ModesArea
    {
        public ModesArea(int id, string name, string description)
        {
            Id = id;
            Name = name;
            Description = description;
        }

        public int Id { get; private set; }
        public string Name { get; private set; }
        public string Description { get; private set; }
    }
}
