/*
 * Logging switches keyed by LogParams, with names, lookup and setters; one setter overload takes
 * an extra flag for signalling the change.
 */
using System.Collections.Generic;

namespace HexSimDomain
{
  public interface ILogParameters 
  {
    List<string> LogParameterNames { get; }
    Dictionary<LogParams, bool> LogParameters { get; }
    bool HasLogParameter(LogParams param);
    bool GetLogParameter(LogParams param);
    void SetLogParameter(LogParams param, bool value);
    void SetLogParameter(LogParams param, bool value, bool signalChange);
  }
}
