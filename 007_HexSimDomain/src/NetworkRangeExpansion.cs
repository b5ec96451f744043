using System.ComponentModel;
using System.Xml;
using System.Text;
using System.Collections.Generic;

namespace HexSimDomain
{
/// <summary>
/// Summary description for NetworkRangeExpansion.
/// </summary>
[Description("Network Range Expansion")]
[ControlType("HexSimGUI.NetworkRangeExpansionCtrl")]
[PopulationTypeRequirement(PopParameters.PopulationType.aquatic)]
public class NetworkRangeExpansion : HexSimEvent
{
	/// <summary>
	/// Usable only with aquatic populations, as required by the class attribute.
	/// </summary>
	private bool _allowGroupContraction;
	private string _groupQualityName;
	private static string _xmlElementName = "networkRangeExpansionEvent";
	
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
	/// Get or sets the flag for activation of creating group at source when imc&lt;1.
	/// </summary>
	public bool AllowGroupContraction
	{
		get { return _allowGroupContraction; }
		set { _allowGroupContraction = value; }
	}
	/// <summary>
	/// Get or sets the name of the quality (property) used to get group location when negative affinity present. 
	/// </summary>
	public string GroupQualityName
	{
		get { return _groupQualityName; }
		set { _groupQualityName = value; }
	}

	/// <summary>
	/// Get or sets the population parameters
	/// </summary>
	public override PopParameters Population
	{
		// Only the getter is overridden, so assignment uses the base setter. Unlike Propagation,
		// no rename handlers are attached.
		get {return base.Population;}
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
	public NetworkRangeExpansion(string name, Scenario scenario, PopParameters population) : base(name, scenario, population)
	{
		_groupQualityName = "";
		_allowGroupContraction = false;
	}
	/// <summary>
	/// Constructor
	/// </summary>
	public NetworkRangeExpansion() : this(string.Empty, null, null)
	{
	}
	/// <summary>
	/// Population related events
	/// </summary>
	/// <param name="sender"></param>
	/// <param name="args"></param>
	public override void PopulationChanged(object sender, DependencyChangedEventArgs args)
	{
		OnDependencyChanged(new System.EventArgs());
	}
	/// <summary>
	/// Population deleted
	/// </summary>
	/// <param name="sender"></param>
	/// <param name="args"></param>
	public override void PopulationDeleted(object sender, System.EventArgs args)
	{
		_pop = null;
		base.PopulationDeleted(sender, args);
	}
	/// <summary>
	/// Event unwires notification from objects it is WSInterface to
	/// </summary>
	public override void UnwireEvents()
	{
		base.UnwireEvents();
	}
	/// <summary>
	/// populate object from xml node
	/// </summary>
	/// <param name="node">xml node</param>
	public override void XMLInitialization(XmlNode node)
	{
		base.XMLInitialization(node);
		// The XML element names "createGroup" and "groupQuality" must match those written in
		// XMLOutput.
		_allowGroupContraction = XMLutil.GetBool(node, "createGroup");
		_groupQualityName = XMLutil.GetString(node, "groupQuality");
		
	}
	/// <summary>
	/// output object to xml
	/// </summary>
	/// <param name="xmlw"></param>
	public override void XMLOutput(XmlTextWriter xmlw)
	{
		base.XMLOutput(xmlw);

		xmlw.WriteElementString("createGroup", XMLutil.MakeString(_allowGroupContraction));
		xmlw.WriteElementString("groupQuality", _groupQualityName);
		// These close two elements left open before this method's own elements.
		xmlw.WriteEndElement();
		xmlw.WriteEndElement();
	}

	/// <summary>
	/// Check if group quality name valid
	/// </summary>
	/// <returns></returns>
	public MethodResult ValidGroupQualityName()
	{
		MethodResult retVal = ValidPropertyName(_groupQualityName);
		return retVal;
	}
	/// <summary>
	/// Check if this object is valid returning false and appropriate message if not
	/// </summary>
	/// <returns></returns>
	protected override MethodResult ValidEventSpecificParameters()
	{
		MethodResult retVal = new MethodResult(true);
		retVal.AND(ValidGroupQualityName());
		return retVal;
	}
	/// <summary>
	/// Set default log parametrs
	/// </summary>
	protected override void SetDefaultLogParameters()
	{
		base.SetDefaultLogParameters();
	}
	/// <summary>
	/// Check for valid stream network property name
	/// </summary>
	/// <param name="propertyName"></param>
	/// <returns></returns>
	private MethodResult ValidPropertyName(string propertyName)
	{
		// The checks run in order: valid population, named stream network series, series present
		// in the manager, then property in that series. A name not found in the series still
		// passes if it is one of the scenario's persistent stream data names.
		MethodResult retVal = ValidPopulation();
		if ((bool)retVal)
		{
			string gisSeriesName = _pop.StreamNetworkSpatialData.SeriesName;
			if (gisSeriesName == "")
			{
				retVal.SetStatus(MethodResult.FailLevel.Error, "Population's Stream Network spatial data is unspecified.");
			}
			else
			{
				if (!TheScenario.WSMgr.SNMgr.Contains(gisSeriesName))
				{
					retVal.SetStatus(MethodResult.FailLevel.Error, "Population's specified Stream Network spatial data does not exist.");
				}
				else
				{
					retVal = TheScenario.WSMgr.SNMgr[gisSeriesName].ValidPropertyName(propertyName);
					if (!(bool)retVal)
					{
						//maybe it is a persistent property
						List<string> persistentNames = TheScenario.GetPersistantStreamDataNames();
						if (persistentNames.Contains(propertyName))
						{
							retVal = new MethodResult(true);
						}
					}
				}
			}
		}
		else
		{
			retVal.Text = "Cannot validate when population is invalid.";
		}
		return retVal;
	}
}
}
