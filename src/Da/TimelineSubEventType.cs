/*
 * Defines four serializable, byte-backed kinds of timeline sub-event, numbered zero to three.
 */
using System;

namespace Da;

[Serializable]
public enum TimelineSubEventType : byte
{
    Postponement = 0,
    EarlyStart = 1,
    Stall = 2,
    EarlyFinish = 3,
}
