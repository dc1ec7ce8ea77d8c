/*
 * Keeps one user's login, id, password, name and description, with three collections that the card
 * owns: roles, controlled stations and excluded roles per station. The constructor copies the
 * given roles into a new list, so later changes to the caller's collection don't reach the card.
 * The stations and exclusions start empty. The lists are handed out by reference, so callers can
 * change them as well as the Add methods.
 */
using System.Collections.Generic;

namespace Modes.Common
{
    /// <summary>
    /// A user's access card: roles by their names, the stations the user controls and, per
    /// station, the roles the user is excluded from there.
    /// </summary>
    public class CardUser
    {
        public CardUser(string userLogin, int userId, string password, string name, string description, string domain, string sid, ICollection<string> roles, bool blocked)
        {
            UserLogin = userLogin;
            UserId = userId;
            Password = password;
            Name = name;
            Description = description;
            Roles = roles == null ? new List<string>() : new List<string>(roles);
            ControlledStations = new List<int>();
            ExcludeRoles = new Dictionary<int, List<string>>();
        }

        public string UserLogin { get; set; }
        public int UserId { get; set; }
        public string Password { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public List<string> Roles { get; private set; }
        public List<int> ControlledStations { get; private set; }
        public Dictionary<int, List<string>> ExcludeRoles { get; private set; }

        public void AddRole(string role)
        {
            // Neither this nor the other Add methods skip duplicates; adding the same role twice
            // keeps two entries.
            Roles.Add(role);
        }

        public void AddControlledStation(int station)
        {
            ControlledStations.Add(station);
        }

        public void AddExcludeRole(int station, string role)
        {
            List<string> roles;
            // The first exclusion for a station creates its list, and later ones append to it, so
            // two roles excluded at station 12 share one list.
            if (!ExcludeRoles.TryGetValue(station, out roles))
            {
                roles = new List<string>();
                ExcludeRoles.Add(station, roles);
            }
            roles.Add(role);
        }
    }
}
