/*
 * Writes an optional DateTime to a BinaryWriter as a single Int64.
 */
using System;
using Microsoft.FSharp.Core;
using System.Reflection;
using System.IO;

namespace Da;

[global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Module)]
public static partial class Serialization
{
  [global::Microsoft.FSharp.Core.CompilationArgumentCountsAttribute(new int[] { 1, 1 })]
  public static void writeDateTimeOption(global::System.IO.BinaryWriter @this, FSharpValueOption<DateTime> value)
  {
    // Tag 0 is ValueNone. Both cases write eight bytes, with -1 marking absence because Ticks is
    // never negative. Kind is not stored.
    if (value.Tag != 0)
    {
      DateTime item = value.Item;
      @this.Write(item.Ticks);
    }
    else
    {
      @this.Write(-1L);
    }
  }
}
