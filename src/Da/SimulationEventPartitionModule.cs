/*
 * Exposes a module-level zero SimulationEventPartition, read on every access from the Zero field
 * of SimulationEventPartitionStartup.
 */
using Microsoft.FSharp.Core;

namespace Da
{
    [CompilationMapping(SourceConstructFlags.Module)]
    public static class SimulationEventPartitionModule
    {
        [CompilationMapping(SourceConstructFlags.Value)]
        public static SimulationEventPartition zero {
            get
            {
                return Startup.SimulationEventPartitionStartup.Zero;
            }
        }
    }
}
