/*
 * Carries an operation's outcome as a completed flag and a message. One subclass adds the
 * connected user's ModesUserInfo. The other adds the Statinos array, a version time, a warning and
 * a Guid.
 */
using System;

namespace Modes.Common
{
    public class ResultOperation
    {
        public bool Completed { get; set; }
        public string CompletedMessage { get; set; }
    }

    public class ResultOperationConnect : ResultOperation
    {
        public Modes.ModesUserInfo UserModes { get; set; }
    }

    public class ResultOperationSaveOriginal : ResultOperation
    {
        public string[] Statinos { get; set; }
        public DateTime Version { get; set; }
        public string Warning { get; set; }
        public Guid Uid { get; set; }
    }
}
