

/*
 * Holds how a barrier treats a crossing. Mortality and reflection fractions are set, transmission
 * is whatever remains, and the constructor picks one EdgeAction outcome from them.
 */
namespace HexSimDomain
{
	public class BarrierAttributes
	{
		// Properties and Instance Variables
		private EdgeAction _outcome;
		public float Mortality
		{
			get { return _mortality; }
			set { _mortality = value; }
		}
		private float _mortality;
		public float Transmission
		{
			get { return 1 - Mortality - Reflection; }
		}
		public float Reflection
		{
			get { return _reflection; }
			set { _reflection = value; }
		}
		private float _reflection;
		public EdgeAction Outcome
		{
			get { return _outcome; }
			set { _outcome = value; }
		}
		public string Label
		{
			get { return _label; }
			set { _label = value; }
		}
		private string _label;

		// Constructors
		public BarrierAttributes(BarrierAttributes attributes)
			: this(attributes.Mortality, attributes.Reflection, attributes.Label)
		{
		}
		public BarrierAttributes(float mortality, float reflection, string label)
		{
			Mortality = mortality;
			Reflection = reflection;
			Label = label;

			// Outcome is chosen only here, so later setter changes leave it stale. The comparisons
			// are exact, so mortality 0.4 with reflection 0.6 yields nada, since no fraction
			// equals 1.
			if (Mortality == 1)
				Outcome = EdgeAction.perish;
			else if (Transmission == 1)
				Outcome = EdgeAction.transmit;
			else if (Reflection == 1)
				Outcome = EdgeAction.reflect;
			else
				Outcome = EdgeAction.nada;
		}
	}
}
