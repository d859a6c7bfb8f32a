/*
 * Supplies a shared empty range, both ends DateTime.MinValue, and a mutable static counter.
 */
using System;
using Da.Shared;

namespace Da.Startup;

internal static class Report
{
  internal static readonly TimescaleRange EmptyRange;
  internal static int Counter;

#pragma warning disable CA1810
  /// <summary>
  /// Runs once before Report is first used, so EmptyRange is set before any read.
  /// </summary>
  static Report()
#pragma warning restore CA1810
    => EmptyRange = new(DateTime.MinValue, DateTime.MinValue);
}
