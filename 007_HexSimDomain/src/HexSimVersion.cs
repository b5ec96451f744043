using System.Reflection;

namespace HexSimDomain
{
    /// <summary>
    /// The program version, read once from this assembly's version, for text that records which
    /// HexSim release changed a scenario.
    /// </summary>
    public class HexSimVersion
    {
        private static HexSimVersion _inst = null;
        private string _full;

        public static HexSimVersion Inst
        {
            get
            {
                if (_inst == null)
                    _inst = new HexSimVersion();
                return _inst;
            }
        }

        public string Full { get { return _full; } }

        private HexSimVersion()
        {
            _full = Assembly.GetExecutingAssembly().GetName().Version.ToString();
        }
    }
}
