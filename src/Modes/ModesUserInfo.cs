using System;
using Modes.Common;

namespace Modes
{
    /// <summary>
    /// A user's access card together with the server database it was issued by.
    /// </summary>
    public class ModesUserInfo
    {
        public ModesUserInfo(CardUser cardUser)
        {
            CardUser = cardUser;
        }

        public CardUser CardUser { get; private set; }

        public Guid SqlDataBaseUID { get; set; }
    }
}
