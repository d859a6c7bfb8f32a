/*
 * Flags for stepping the current instant: scope, direction, step size.
 */
namespace Da.Shared;

public sealed record MoveCurrentInstantParameter(
    bool restrictedToCurrentInterval,
    bool goBackward,
    bool usePrimaryUnit);
