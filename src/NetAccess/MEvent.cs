/*
 * Gives every event an Id and a Date. The fifteen subclasses add no data, so events of different
 * kinds differ only in their runtime type.
 */
using System;

namespace Modes.NetAccess
{
    public class MEvent
    {
        public int Id { get; set; }
        public DateTime Date { get; set; }
    }

    public class MEventBack : MEvent
    {
    }

    public class MEventInterLevel : MEvent
    {
    }

    public class MEventLayerNotify : MEvent
    {
    }

    public class MEventUserAccess : MEvent
    {
    }

    public class MEventBusinesProcess : MEvent
    {
    }

    public class MEventNSIInfoGW : MEvent
    {
    }

    public class MEventZVK : MEvent
    {
    }

    public class MEventPG : MEvent
    {
    }

    public class MEventSDC : MEvent
    {
    }

    public class MEventModuleWorkProcess : MEvent
    {
    }

    public class MEventMaket : MEvent
    {
    }

    public class MEventDataInfo : MEvent
    {
    }

    public class MEventNSIInfo : MEvent
    {
    }

    public class MEventReglametTaskNotification : MEvent
    {
    }

    public class MEventExport : MEvent
    {
    }
}
