using System;

namespace Modes
{
    public enum AuthRoles
    {
        Guest
    }

    public static class ModesUtils
    {
        /// <summary>
        /// Roles are stored by their lower-case names, e.g. "guest"; an unknown name throws.
        /// </summary>
        public static AuthRoles AuthRolesStrintToEnum(string role)
        {
            foreach (AuthRoles value in Enum.GetValues(typeof(AuthRoles)))
            {
                if (AuthRolesEnumToString(value) == role)
                {
                    return value;
                }
            }
            throw new ArgumentException(String.Format("Неизвестная роль : {0}", role));
        }

        public static string AuthRolesEnumToString(AuthRoles role)
        {
            return role.ToString().ToLower();
        }
    }
}
