/*
 * A log record tagged with population, replicate and step that writes itself as text.
 */
using System.IO;

namespace HexSimDomain
{
  public interface ILogFileRecord
  {
    uint PopId { get;  }
    uint Replicate { get; }
    uint Step { get; }

    void WriteRecord(TextWriter writer);
  }
}
