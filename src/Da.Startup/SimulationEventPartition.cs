namespace e;

/// <summary>Startup code of the SimulationEventPartition module: the value behind <c>SimulationEventPartitionModule.zero</c>.</summary>
internal static class ahw
{
    internal static readonly Da.SimulationEventPartition chu = new Da.SimulationEventPartition(0, 0, 0, 0);
}
