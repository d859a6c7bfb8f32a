namespace Da.Startup;

/// <summary>Startup code of the SimulationEventPartition module: the value behind <c>SimulationEventPartitionModule.zero</c>.</summary>
internal static class SimulationEventPartitionStartup
{
    /// <summary>
    /// All four values are zero; one instance is shared by every reader.
    /// </summary>
    internal static readonly Da.SimulationEventPartition Zero = new Da.SimulationEventPartition(0, 0, 0, 0);
}
