/*
 * Mutable pair of doubles. Because it is a struct, assigning it copies both values, so setting
 * First or Second on a copy leaves the original unchanged.
 */
namespace HexSimDomain
{
    public struct DoublePair
    {
        double first;

        public double First
        {
            get { return first; }
            set { first = value; }
        }
        double second;

        public double Second
        {
            get { return second; }
            set { second = value; }
        }

        public DoublePair(double first, double second)
        {
            this.first = first;
            this.second = second;
        }
    }
}
