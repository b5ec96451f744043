namespace HexSimDomain
{
    /// <summary>
    /// Reference type holding two floats, so tallies kept in collections can be changed in place.
    /// </summary>
    public class FloatPair
    {
        public float _first;
        public float _second;

        public FloatPair()
        {
        }
    }
}
