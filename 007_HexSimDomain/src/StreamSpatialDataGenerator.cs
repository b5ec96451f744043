/*
 * Holds an expression plus the ordered list of input names it reads, validates both against a
 * Scenario, and writes them to and from XML. Every SetGenerator call replaces the list with a
 * fresh copy and clears the cached validity flag, so ValidGeneratorExpression recompiles after any
 * change. The Scenario-aware SetGenerator and Clear keep the scenario's data references in step
 * with the list. XML input swaps category enum names for their descriptions, and XMLOutput swaps
 * them back.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;

namespace HexSimDomain
{
    // Tells how to create spatial data using its GeneratorExpression to compute
    // data from its GeneratorInputNames.
    // The expression refers to the inputs as "h1", "max1", "min1", "h2", ...
    //
    // An input name is either a spatial data series name or a stream name
    // such as stream:accumulator:[accumName] or stream:property:[propName].
    public class StreamSpatialDataGenerator : ICloneable
    {
        string _generatorExpression;
        List<string> _generatorInputNames;
        bool _active;
        /// <summary>
        /// Set only after ExpressionParser.BuildClass succeeds for the current expression.
        /// </summary>
        bool _validGeneratorExpression;

        public string GeneratorExpression { get { return _generatorExpression; } }
        /// <summary>
        /// ToArray returns a new array on each call, so callers cannot alter the stored list, and
        /// loops over it see a snapshot.
        /// </summary>
        public string[] GeneratorInputNames { get { return _generatorInputNames.ToArray(); } }
        public bool IsActive { get { return _active; } set { _active = value; } }

        public StreamSpatialDataGenerator()
        {
            SetGenerator("", new string[] { });
            _active = true;
        }

        #region Cloning ---------------------------------------

        /// <summary>
        /// MemberwiseClone alone would share _generatorInputNames. SetGenerator gives the copy its
        /// own list and clears its validity flag.
        /// </summary>
        public virtual object Clone()
        {
            StreamSpatialDataGenerator a = (StreamSpatialDataGenerator)this.MemberwiseClone();
            a.SetGenerator(GeneratorExpression, GeneratorInputNames);
            return a;
        }

        #endregion ---------------------------------------

        /// <summary>
        /// Each input name has at most one reference removed, checked in this order: a series known
        /// to HMMgr and not persistent, then persistent data, then persistent stream data. Other
        /// names are left alone. A null scenario only resets the generator.
        /// </summary>
        public void Clear(Scenario theScenario)
        {
            if (theScenario != null)
            {
                foreach (string inputName in GeneratorInputNames)
                {
                    if (!theScenario.HasPersistantDataReference(inputName) && theScenario.WSMgr.HMMgr.Contains(inputName))
                    {
                        theScenario.RemoveSpatialDataReference(inputName);
                    }
                    else if (theScenario.HasPersistantDataReference(inputName))
                    {
                        theScenario.RemovePersistantDataReference(inputName);
                    }
                    else if (theScenario.HasPersistantStreamDataReference(inputName))
                    {
                        theScenario.RemovePersistantStreamDataReference(inputName);
                    }
                }
            }
            SetGenerator("", new string[0]);
        }
 
       /// <summary>
       /// New names are registered before the current ones are released, and both loops read the
       /// list before SetGenerator replaces it. A name in both lists therefore gets one add and one
       /// remove. Only non-persistent series known to HMMgr are touched here.
       /// </summary>
       public void SetGenerator(string expression, string[] inputNames, Scenario theScenario)
        {
            if (theScenario != null)
            {
                foreach (string inputName in inputNames)
                {
                    if (!theScenario.HasPersistantDataReference(inputName) && theScenario.WSMgr.HMMgr.Contains(inputName))
                    {
                        theScenario.AddSpatialDataReference(inputName);
                    }
                }
                foreach (string inputName in GeneratorInputNames)
                {
                    if (!theScenario.HasPersistantDataReference(inputName) && theScenario.WSMgr.HMMgr.Contains(inputName))
                    {
                        theScenario.RemoveSpatialDataReference(inputName);
                    }
                }
            }
            SetGenerator(expression, inputNames);
        }
        public void SetGenerator(string expression, IEnumerable<string> inputNames)
        {
            _generatorExpression = expression;
            _validGeneratorExpression = false;
            _generatorInputNames = new List<string>(inputNames);
        }
        /// <summary>
        /// Every matching entry is renamed. The validity flag is kept, since the expression refers
        /// to inputs by position (h1, max1, ...) and the count does not change.
        /// </summary>
        public void SeriesRenameUpdate(string oldName, string newName, Scenario theScenario)
        {
            for (int i = 0; i < _generatorInputNames.Count; i++ )
            {
                if( _generatorInputNames[i] == oldName )
                {
                    _generatorInputNames[i] = newName;
                }
            }
        }
        /// <summary>
        /// Only a null or empty expression or a null array fails; an empty name array passes.
        /// </summary>
        public static bool IsValidGeneratorData(string expression, string[] inputNames)
        {
            if ( expression == null || expression == "" || inputNames == null || inputNames.Length < 0 )
                return false;

            return true;
        }
        /// <summary>
        /// A name such as a:b, whose middle part is neither accumulator nor property, has that part
        /// parsed as a PopHexDataCategory name and replaced by its description. Enum.Parse throws
        /// for an unknown name. Accumulator and property names pass through unchanged.
        /// </summary>
        public void XMLInitialization(System.Xml.XmlNode node, bool isGenerator)
        {
            string generatorExpression = XMLutil.GetString(node, "expression");
            List<string> generatorInputNames = new List<string>();
            XmlNodeList nodeList = node.SelectNodes("streamPropName");
            foreach (XmlNode n in nodeList)
            {
                string nName = XMLutil.GetString(n);
                if (nName.Contains(":"))
                {
                    string[] names = nName.Split(':');
                    string oldCategory = names[1];
                    if (oldCategory != "accumulator" && oldCategory != "property")
                    {
                        PopHexDataCategory phdCat = (PopHexDataCategory)Enum.Parse(typeof(PopHexDataCategory), names[1]);
                        string newCategory = AttributeUtils.GetDescription(phdCat);
                        nName = string.Format("{0}:{1}", (object)names[0], (object)newCategory);
                    }
                }
                generatorInputNames.Add(nName);
            }
            SetGenerator(generatorExpression, generatorInputNames.ToArray());
        }
        public void XMLOutput(XmlTextWriter xmlw, string element)
        {
            xmlw.WriteStartElement(element);

                xmlw.WriteElementString("expression", GeneratorExpression);
                foreach (string nName in GeneratorInputNames)
                {
                    // Reverses XMLInitialization: accumulator and property names are written in
                    // three parts, and any other colon name has its description matched back to
                    // the enum name. If no category's description matches, nothing is written for
                    // that name.
                    if (nName.Contains(":"))
                    {
                        string[] names = nName.Split(':');
                        if (names[1] == "accumulator")
                        {
                            xmlw.WriteElementString("streamPropName", string.Format("{0}:{1}:{2}", names[0], "accumulator", names[2]));
                        }
                        else if (names[1] == "property")
                        {
                            xmlw.WriteElementString("streamPropName", string.Format("{0}:{1}:{2}", names[0], "property", names[2]));
                        }
                        else              // One was converted when it was input.
                        {
                            foreach (PopHexDataCategory phdCat in Enum.GetValues(typeof(PopHexDataCategory)))
                            {
                                if (names[1] == AttributeUtils.GetDescription(phdCat))
                                {
                                    xmlw.WriteElementString("streamPropName", string.Format("{0}:{1}", names[0], phdCat.ToString()));
                                    break;
                                }
                            }
                        }
                    }
                    else
                    {
                        xmlw.WriteElementString("streamPropName", nName);
                    }
                }               

            xmlw.WriteEndElement();
        }

        #region Debugging -----------------------------


        /// <summary>
        /// Inputs are listed numbered from 0, while the expression calls the first one h1.
        /// </summary>
        public string AsString()
        {
            StringBuilder sb = new StringBuilder("StreamSpatialDataGenerator:");
            sb.AppendFormat("\nGeneratorExpression=\"{0}\"", _generatorExpression);
            sb.AppendFormat("\nGeneratorInputNames:");
            for ( int i = 0; i < _generatorInputNames.Count; i++ )
            {
                sb.AppendFormat("\n{0}. \"{1}\"", i, _generatorInputNames[i]);
            }
            return sb.ToString();
        }
        #endregion -------------

        #region Data Validation -----------------------

        /// <summary>
        /// Example: two inputs give the names h1, max1, min1, h2, max2, min2 for BuildClass.
        /// Success is cached, so later calls skip the compile until SetGenerator clears the flag.
        /// On success Text stays empty.
        /// </summary>
        public MethodResult ValidGeneratorExpression()
        {
            MethodResult mR = new MethodResult((_generatorExpression??"")!="");
            if (!mR)
            {
                mR.Text = "Generator expression is empty.";
                return mR;
            }
            else if (!_validGeneratorExpression)
            {
                int c = _generatorInputNames.Count;
                string[] names = new string[c * 3];
                for (int i = 0; i < c; i++)
                {
                    names[3 * i] = string.Format("h{0}", i + 1);
                    names[3 * i + 1] = string.Format("max{0}", i + 1);
                    names[3 * i + 2] = string.Format("min{0}", i + 1);
                }

                // Setting Status false also sets the level to Error.
                mR.Status = ExpressionParser.BuildClass(_generatorExpression, names);
                if (!mR)
                {
                    mR.Text = "Invalid generator expression.";
                    return mR;
                }
                _validGeneratorExpression = true;
            }
            return mR;
        }

        /// <summary>
        /// A name is accepted if it is one of these: a persistent stream data name written against
        /// the first stream series, one of the scenario's PopParams generator input names, or
        /// series:property:name for any series property. Every missing name adds its own line, so
        /// the text lists all failures.
        /// </summary>
        public MethodResult ValidGeneratorInputNames(Scenario scenario)
        {
            MethodResult mR = new MethodResult(true);
            if (scenario == null)
            {
                mR.Status = false;
                mR.Text = "Cannot verify generator input names when scenario is null.";
                return mR;
            }
           
            StreamNetworksManager snMgr = scenario.WSMgr.SNMgr;
            List<string> accNames = new List<string>(scenario.PopParams.GeneratorInputNames);
            List<string> propNames = new List<string>();
            foreach (string sName in snMgr.SeriesNames)
            {
                foreach (string pName in snMgr.GetPropertyNames(sName))
                {
                    string pn = string.Format("{0}:property:{1}",sName,pName);
                    propNames.Add(pn);
                }
            }
            List<string> dataSetNames = new List<string>();
            foreach (var ds in scenario.GetPersistantStreamDataNames())
            {
                // Persistent names are always formatted with the first series name, whatever
                // series the input name uses.
                string sName1 = snMgr.SeriesNames[0];
                string pName1 = string.Format("{0}:property:{1}", sName1, ds);
                dataSetNames.Add(pName1);
            }
            foreach (string name in GeneratorInputNames)
            {
                if (!dataSetNames.Contains(name))
                {
                    if (!accNames.Contains(name) && !propNames.Contains(name))
                    {
                        mR.Status = false;
                        mR.Text += string.Format("Generator input name \"{0}\" not found.\n", name);
                    }
                }
            }
            return mR;
        }
        /// <summary>
        /// Both checks always run, and AND keeps both messages and the worse level.
        /// </summary>
        public MethodResult ValidForSimulation(Scenario scenario)
        {
            MethodResult mR = new MethodResult(true);
            mR.AND(ValidGeneratorExpression());
            mR.AND(ValidGeneratorInputNames(scenario));
            return mR;
        }

        #endregion Data Validation
    }
}
