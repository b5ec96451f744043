using System.ComponentModel;
using System.Xml;
using System.Text;
using System.Collections.Generic;

namespace HexSimDomain
{
/// <summary>
/// Summary description for Propagation.
/// </summary>
[Description("Propagation")]
[ControlType("HexSimGUI.PropagationCtrl")]
public class Propagation : HexSimEvent
{
	/// <summary>
	/// Trait-stratified table. Each row combination carries an InUse flag, saved to XML as
	/// space-separated 1/0 values in row order.
	/// </summary>
	private TraitStratifiedFloatData _tsData;
	private string _sizeAccumulatorName;
	private string _scaleAccumulatorName;
	private string _mateAccumulatorName;
	private string _natalAffinityName;
	private string _breedingAffinityName;
	/// <summary>
	/// The event name doubles as the XML element name, so renaming it breaks loading saved
	/// scenarios.
	/// </summary>
	private static string _xmlElementName = "propagationEvent";
	
	/// <summary>
	/// XML node name
	/// </summary>
	public static string XmlElementName
	{
		get{return _xmlElementName;}
	}
	/// <summary>
	/// Event name, same as XML node name
	/// </summary>
	public override string EventName
	{
		get{return _xmlElementName;}
	}

	/// <summary>
	/// Get or sets the traits to be used
	/// </summary>
	public List<string> Traits
	{
		get
		{
			return _tsData.RowTraits;
		}
		set
		{
			// With no population, TraitsData is null.
			_tsData.SetTraits(TraitsData, value);
		}
	}

	/// <summary>
	/// Get Trait stratified data
	/// </summary>
	public TraitStratifiedFloatData StratifiedData
	{
		get {return _tsData;}
	}

	/// <summary>
	/// Get or sets name of accumulator specifying mean size
	/// </summary>
	public string SizeAccumulatorName
	{
		get {return _sizeAccumulatorName;}
		set {_sizeAccumulatorName = value;}
	}
	/// <summary>
	/// Get or sets name of accumulator specifying standard deviation of size
	/// </summary>
	public string ScaleAccumulatorName
	{
		get {return _scaleAccumulatorName;}
		set {_scaleAccumulatorName = value;}
	}
	/// <summary>
	/// Get or sets name of accumulator specifying mating per female
	/// </summary>
	public string MateAccumulatorName
	{
		get {return _mateAccumulatorName;}
		set {_mateAccumulatorName = value;}
	}
	/// <summary>
	/// Get or sets the name of the affinity used directly, or the "donor" affinity for recombination affinities
	/// </summary>
	[GlobalData(GlobalDataType.Affinity)]
	[Description("Natal Affinity")]
	public string NatalAffinityName
	{
		get { return _natalAffinityName; }
		set { _natalAffinityName = value; }
	}
	/// <summary>
	/// Get or sets the name of the "receiver" affinity used to sense an interface or for recombination affinities
	/// </summary>
	[Description("Breeding Affinity")]
	[GlobalData(GlobalDataType.Affinity)]
	public string BreedingAffinityName
	{
		get { return _breedingAffinityName; }
		set { _breedingAffinityName = value; }
	}

	/// <summary>
	/// Get or sets the population parameters
	/// </summary>
	public override PopParameters Population
	{
		get {return base.Population;}
		set
		{
			// Handlers move from the old population to the new one, so renames in a detached
			// population no longer reach this event. The equality check prevents subscribing
			// twice.
			if (_pop != value)
			{
				if (_pop != null)
				{
					_pop.TraitsData.Renamed -= new Traits.RenamedEventHandler(TraitsData_Renamed);
					_pop.AccumulatorData.Renamed -= new Accumulators.RenamedEventHandler(AccumulatorData_Renamed);
				}
				base.Population = value;
				if (_pop != null)
				{
					_pop.TraitsData.Renamed += new Traits.RenamedEventHandler(TraitsData_Renamed);
					_pop.AccumulatorData.Renamed += new Accumulators.RenamedEventHandler(AccumulatorData_Renamed);
					// _tsData is null until this class's constructor body runs. A new population
					// resets the trait selection to empty.
					if (_tsData != null)
					{
						_tsData.SetTraits(TraitsData, new List<string>());
					}
				}
			}
		}
	}
	private Traits TraitsData
	{
		get
		{
			if (_pop != null)
			{
				return _pop.TraitsData;
			}
			return null;
		}
	}

	/// <summary>
	/// Constructor
	/// </summary>
	/// <param name="name">name of event</param>
	/// <param name="scenario">scenario using this event</param>
	/// <param name="population">pop parameters used by event</param>
	public Propagation(string name, Scenario scenario, PopParameters population) : base(name, scenario, population)
	{
		// All names start as "" rather than null, which is what validation and XML output compare
		// against.
		_tsData = new TraitStratifiedFloatData(TraitsData, 0, new List<string>());
		_sizeAccumulatorName = "";
		_scaleAccumulatorName = "";
		_mateAccumulatorName = "";
		_natalAffinityName = "";
		_breedingAffinityName = "";
	}
	/// <summary>
	/// Constructor
	/// </summary>
	public Propagation() : this(string.Empty, null, null)
	{
	}
	/// <summary>
	/// Clone the object
	/// </summary>
	/// <returns></returns>
	public override object Clone()
	{
		Propagation o = (Propagation)base.Clone();
		// The InUse flags are copied row by row after cloning, so the clone keeps the same
		// selection.
		o._tsData = (TraitStratifiedFloatData)_tsData.Clone();
		for (int i = 0; i < (int)_tsData.NumberOfCombinations; i++)
		{
			o._tsData.RowCombinations[i].InUse = _tsData.RowCombinations[i].InUse;
		}
		return o;
	}
	/// <summary>
	/// Population related events
	/// </summary>
	/// <param name="sender"></param>
	/// <param name="args"></param>
	public override void PopulationChanged(object sender, DependencyChangedEventArgs args)
	{
		PopParameters p = (PopParameters)sender;
		if (args.Type == ChangeType.TraitDelete)
		{
			_tsData.TraitDeletionUpdate(args.OldName);
		}
		else if (args.Type == ChangeType.TraitValueChange)
		{
			// A trait value change is handled the same way as deleting the old trait name.
			_tsData.TraitDeletionUpdate(args.OldName);
		}
		else if (args.Type == ChangeType.ReloadTraitsChanged)
		{
			_tsData.SetTraits(p.TraitsData, new List<string>());
		}
		OnDependencyChanged(new System.EventArgs());
	}
	/// <summary>
	/// Population deleted
	/// </summary>
	/// <param name="sender"></param>
	/// <param name="args"></param>
	public override void PopulationDeleted(object sender, System.EventArgs args)
	{
		// _pop is cleared first so that TraitsData returns null and the selection empties.
		_pop = null;
		_tsData.SetTraits(TraitsData, new List<string>());
		base.PopulationDeleted(sender, args);
	}
	/// <summary>
	/// Event unwires notification from objects it is WSInterface to
	/// </summary>
	public override void UnwireEvents()
	{
		if (_pop != null)
		{
			_pop.TraitsData.Renamed -= new Traits.RenamedEventHandler(TraitsData_Renamed);
			_pop.AccumulatorData.Renamed -= new Accumulators.RenamedEventHandler(AccumulatorData_Renamed);
		}
		base.UnwireEvents();
	}
	/// <summary>
	/// populate object from xml node
	/// </summary>
	/// <param name="node">xml node</param>
	public override void XMLInitialization(XmlNode node)
	{
		base.XMLInitialization(node);
		List<string> traits = new List<string>();
		// Traits must be set before combinations are read, because the row count comes from the
		// traits.
		XmlNodeList nl = node.SelectNodes("trait");
		foreach (XmlNode n in nl)
		{
			traits.Add(XMLutil.GetString(n));
		}
		_tsData.SetTraits(TraitsData, traits);
		string s = "";
		if (node["traitCombinations"] != null)
		{
			s = XMLutil.GetString(node, "traitCombinations");
		}
		// The count must equal the number of rows. Only 1 marks a row in use; for example, "1 0 1"
		// selects rows 0 and 2.
		uint[] combinations = ParseString.ToUintArray(s);
		if (combinations.Length != _tsData.RowCombinations.Count)
		{
			string errMsg = "{0}: Trait/Combinations mismatch.";
			throw new HexSimException(string.Format(errMsg, QualifiedName));
		}
		for (int i = 0; i < combinations.Length; i++)
		{
			_tsData.RowCombinations[i].InUse = combinations[i] == 1;
		}			
		_sizeAccumulatorName = XMLutil.GetString(node, "sizeAccumulator");
		_scaleAccumulatorName = XMLutil.GetString(node, "scaleAccumulator");
		_mateAccumulatorName = "";
		// mateAccumulator is optional and defaults to "". Missing affinity elements leave the
		// current values unchanged.
		if (node.SelectSingleNode("mateAccumulator") != null)
		{
			_mateAccumulatorName = XMLutil.GetString(node, "mateAccumulator");
		}
		if (node["natalAffinity"] != null)
		{
			_natalAffinityName = XMLutil.GetString(node, "natalAffinity");
		}
		if (node["breedingAffinity"] != null)
		{
			_breedingAffinityName = XMLutil.GetString(node, "breedingAffinity");
		}
	}
	/// <summary>
	/// output object to xml
	/// </summary>
	/// <param name="xmlw"></param>
	public override void XMLOutput(XmlTextWriter xmlw)
	{
		base.XMLOutput(xmlw);
		// Trait elements are written before traitCombinations, in the same order XMLInitialization
		// reads them.
		if (this.Traits.Count > 0)
		{
			foreach (string s in this.Traits)
			{
				xmlw.WriteElementString("trait", s);
			}
		}
		StringBuilder sb = new StringBuilder();
		foreach (TraitCombination tc in _tsData.RowCombinations)
		{
			sb.AppendFormat("{0} ", tc.InUse ? "1" : "0");
		}
		xmlw.WriteElementString("traitCombinations", sb.ToString().Trim());
		xmlw.WriteElementString("sizeAccumulator", _sizeAccumulatorName);
		xmlw.WriteElementString("scaleAccumulator", _scaleAccumulatorName);
		xmlw.WriteElementString("mateAccumulator", _mateAccumulatorName);
		xmlw.WriteElementString("natalAffinity", _natalAffinityName);
		xmlw.WriteElementString("breedingAffinity", _breedingAffinityName);
		// These close two elements this method did not open, so they must match what
		// base.XMLOutput leaves open.
		xmlw.WriteEndElement();
		xmlw.WriteEndElement();
	}

	/// <summary>
	/// Check if specified traits valid
	/// </summary>
	/// <returns></returns>
	public MethodResult ValidTraits()
	{
		return HexSimDomain.Traits.ValidTraits(this.Traits, _pop);
	}
	/// <summary>
	/// Check if trait combinations valid
	/// </summary>
	/// <returns></returns>
	public MethodResult ValidTraitCombinations()
	{
		return HexSimDomain.Traits.ValidTraitCombinations(this.Traits, _tsData.RowCombinations, _pop);
	}
	/// <summary>
	/// Check if size accumulator valid
	/// </summary>
	/// <returns></returns>
	public MethodResult ValidSizeAccumulatorName()
	{
		// Mean and standard deviation must name different accumulators. Both validators check
		// this, so each field reports the error.
		MethodResult retVal = ValidAccumulatorName("Mean Accumulator", _sizeAccumulatorName);
		if ((bool)retVal)
		{
			//ok
			if (_sizeAccumulatorName == _scaleAccumulatorName)
			{
				retVal.SetStatus(MethodResult.FailLevel.Error, "Mean and Standard Deviation must specify different accumulators.");
			}
		}
		return retVal;
	}
	/// <summary>
	/// Check if scale accumulator valid
	/// </summary>
	/// <returns></returns>
	public MethodResult ValidScaleAccumulatorName()
	{
		MethodResult retVal = ValidAccumulatorName("Standard Deviation Accumulator", _scaleAccumulatorName);
		if ((bool)retVal)
		{
			//ok
			if (_sizeAccumulatorName == _scaleAccumulatorName)
			{
				retVal.SetStatus(MethodResult.FailLevel.Error, "Mean and Standard Deviation must specify different accumulators.");
			}
		}
		return retVal;
	}
	/// <summary>
	/// Check if mate accumulator valid
	/// </summary>
	/// <returns></returns>
	public MethodResult ValidMateAccumulatorName()
	{
		// An empty mate accumulator is allowed. Once named, it must exist.
		if (_mateAccumulatorName == "")
		{
			//may be unspecified
			return new MethodResult(true);
		}
		//specified
		MethodResult retVal = ValidAccumulatorName("Mate Accumulator", _mateAccumulatorName);
		return retVal;
	}
	/// <summary>
	/// Check if natal affinity valid
	/// </summary>
	/// <returns></returns>
	public MethodResult ValidNatalAffinityName()
	{
		MethodResult retVal = ValidAffinityReference(_natalAffinityName, AffinityInfo.AffinitySubType.natal);
		if (!(bool)retVal)
		{
			retVal.Text = string.Format("Natal Affinity: {0}", retVal.Text);
		}
		return retVal;
	}
	/// <summary>
	/// Check if breeding affinity valid
	/// </summary>
	/// <returns></returns>
	public MethodResult ValidBreedingAffinityName()
	{
		MethodResult retVal = ValidAffinityReference(_breedingAffinityName, AffinityInfo.AffinitySubType.reproduction);
		if (!(bool)retVal)
		{
			retVal.Text = string.Format("Breeding Affinity: {0}", retVal.Text);
		}
		return retVal;
	}

	/// <summary>
	/// Check if this object is valid returning false and appropriate message if not
	/// </summary>
	/// <returns></returns>
	protected override MethodResult ValidEventSpecificParameters()
	{
		MethodResult retVal = new MethodResult(true);
		retVal.AND(ValidSizeAccumulatorName());
		retVal.AND(ValidScaleAccumulatorName());
		retVal.AND(ValidMateAccumulatorName());
		retVal.AND(ValidTraits());
		retVal.AND(ValidTraitCombinations());
		retVal.AND(ValidNatalAffinityName());
		retVal.AND(ValidBreedingAffinityName());
		return retVal;
	}
	/// <summary>
	/// Set default log parametrs
	/// </summary>
	protected override void SetDefaultLogParameters()
	{
		base.SetDefaultLogParameters();
		SetLogParameter(LogParams.logPropagationBirths, true);
		SetLogParameter(LogParams.logPropagationFecundity, true);
		SetLogParameter(LogParams.logPropagationGenetics, true);
	}
	/// <summary>
	/// Check for valid accumulator name
	/// </summary>
	/// <param name="prefix"></param>
	/// <param name="accumulatorName"></param>
	/// <returns></returns>
	private MethodResult ValidAccumulatorName(string prefix, string accumulatorName)
	{
		// The population is checked first. If it fails, its message is replaced with the prefixed
		// text.
		MethodResult retVal = ValidPopulation();
		if ((bool)retVal)
		{
			if (accumulatorName == "")
			{
				string s = string.Format("{0}: cannot be left unspecified", prefix);
				retVal.SetStatus(MethodResult.FailLevel.Error, s);
			}
			else if (!_pop.AccumulatorData.Contains(accumulatorName))
			{
				string s = string.Format("{0} specified accumulator name is invalid.", prefix);
				retVal.SetStatus(MethodResult.FailLevel.Error, s);
			}
		}
		else
		{
			retVal.Text = string.Format("{0}: cannot validate when population is invalid.", prefix);
		}
		return retVal;
	}
	/// <summary>
	/// The rename handlers keep the stored names in step with the population's traits and
	/// accumulators.
	/// </summary>
	private void TraitsData_Renamed(object sender, RenamedEventArgs e)
	{
		_tsData.ChangeTraitName(e.OldName, e.NewName);
		OnDependencyChanged(new System.EventArgs());
	}
	private void AccumulatorData_Renamed(object sender, RenamedEventArgs e)
	{
		if (_sizeAccumulatorName == e.OldName)
		{
			_sizeAccumulatorName = e.NewName;
		}
		if (_scaleAccumulatorName == e.OldName)
		{
			_scaleAccumulatorName = e.NewName;
		}
		if (_mateAccumulatorName == e.OldName)
		{
			_mateAccumulatorName = e.NewName;
		}
		OnDependencyChanged(new System.EventArgs());
	}
	private void AffinitiesData_Renamed(object sender, RenamedEventArgs e)
	{
		if (_natalAffinityName == e.OldName)
		{
			_natalAffinityName = e.NewName;
		}
		if (_breedingAffinityName == e.OldName)
		{
			_breedingAffinityName = e.NewName;
		}
		OnDependencyChanged(new System.EventArgs());
	}
}
}
