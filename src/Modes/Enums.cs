namespace Modes
{
    /// <summary>
    /// Values are the ids of the areas in the cache's MODES_Areas table.
    /// </summary>
    public enum SyncZone
    {
    }

    public enum ClientType
    {
        AccessDepartment
    }

    public enum CommunicationType
    {
        Windows,
        TCP
    }

    public enum OriginalStorageType
    {
    }

    public enum StatePosted
    {
    }

    public enum StateProceed
    {
    }

    public enum ModesModule
    {
    }

    public enum PlanType
    {
    }

    public enum ExportToCKDataType
    {
    }

    public enum ModesTaskType
    {
    }
}
