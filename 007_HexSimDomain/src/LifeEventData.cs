/*
 * An internal value type pairing an event kind with a step and a site.
 */
using System.Text; // StringBuilder

namespace HexSimDomain
{
    internal struct LifeEventData
    {
      public enum EventType { initial, birth, alive, death, move };
      public EventType eType;
      public uint step;
      public uint site;
    }
}
