using System;
using System.IO;
using System.Xml;
using System.ComponentModel;

namespace HexSimDomain
{
	/// <summary>
	/// SimParameters is a representation of the simulation parameters XML element defining information for the sim run.
	/// TheScenario contains a SimParameters object.
	/// </summary>
	public sealed class SimParameters
	{
		public enum MatrixStochasticityMode
		{
            [Description("None")]
            none = 0,
            [Description("Cyclic")]
            sequential,
            [Description("Random")]
            random,
		}

		#region Private Data Members

		private uint _steps;
        /// <summary>
        /// Simulation runs before this step should not be output.
        /// </summary>
        private uint _startLogStep;
        private MatrixStochasticityMode _matrixStochasticity;
        private int _simulationSeed;
        private bool _useSimulationSeed;

		/// <summary>
		/// The scenario to which these simulation parameters belong.
		/// </summary>
		private Scenario _scenario;
		#endregion // Private Data Members

        #region Public Properties
        /// <summary>
        /// Returns the XML element name for the SimParameters element when this simulation parameter is written to XML.
        /// </summary>
        public string XmlElementName
        {
            get { return "simulationParameters"; }
        }
        /// <summary>
        /// Gets or sets the number of time steps to run per replicate run.
        /// Setting must be > 0.
        /// </summary>
        public uint Steps
        {
            get
            {
                return _steps;
            }
            set
            {
                if (_steps != value)
                {
                    _steps = value;
                }
            }
        }
        
        /// <summary>
        /// The first step for which log and entries will be generated.
        /// </summary>
        public uint StartLogStep
        {
            get { return _startLogStep; }
            set
            {
                if (_startLogStep != value)
                {
                    _startLogStep = value;
                }
            }
        }

        /// <summary>
        /// Gets the maximum number of scenario matrices + 1 (for no move) that the scenario contains in any of its events.
        /// This is equivalent to the maximum number of movement matrix elements in the scenario across all events.  Not a 
        /// settable value in scenario as it is dependent on underlying events.
        /// </summary>
        public uint MaxMatrices
        {
            get
            {
                uint result = 0;
                if (_scenario != null)
                {
                    result = (uint)_scenario.Events.GetMaxMatrixCount();
                }
                return result;
            }
        }

        public MatrixStochasticityMode MatrixStochasticity
        {
            get { return _matrixStochasticity; }
            set 
            {
                if (_matrixStochasticity != value)
                {
                    _matrixStochasticity = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets the seed passed into the random number generator used by HexSim.
        /// Actually, the seed is negated, so that a negative passed implies using the system clock,
        /// and a positive passed implies a fixed random number sequence.  Zero seems ambiguous.
        /// </summary>
        public int SimulationSeed
        {
            get { return _simulationSeed; }
            set { _simulationSeed = value; }
        }

        /// <summary>
        /// Properties UseSimulationSeed indicates that a seed will be saved to the scenario 
        /// XML file and used to generate simulation results.
        /// </summary>
        public bool UseSimulationSeed
        {
            get { return _useSimulationSeed; }
            set { _useSimulationSeed = value; }
        }

        /// <summary>
        /// Property TheScenario gets or sets the Scenario for which this object contains simulation parameters.
        /// </summary>
        public Scenario TheScenario
        {
            get { return _scenario; }
            set { _scenario = value; }
        }
        #endregion // Public Properties

        #region Constructors
        public SimParameters(Scenario scenario)
        {
            _scenario = scenario;
            _steps = 1;
            _matrixStochasticity = MatrixStochasticityMode.random;
            _simulationSeed = 0xfab0;
            // The stored default is negative; by the property notes, a negative seed means the
            // system clock is used.
            _simulationSeed = -_simulationSeed;
            _useSimulationSeed = false;
        }

        #endregion // Constructors

        #region Input/Output
        public void XMLInitialize(XmlNode node)
        {
            this.Steps = XMLutil.GetUInt32(node, "timesteps");

            // For now range restriction is a hard coded default of 0.
            _startLogStep = 0;
            // startLogStep is optional in the XML and stays 0 when absent.
            if(node["startLogStep"] != null)
            {
                _startLogStep = XMLutil.GetUInt32(node, "startLogStep");
            }
            // Load the matrix factor sampling mode.  For nonexistent element in XML file, use a default value of monte carlo.
            // Same goes for where nonexistent enumeration constants, since zero disables stochasticity.
            _matrixStochasticity = MatrixStochasticityMode.random;
            if (node["matrixStochasticity"] != null)
            {
                _matrixStochasticity = (MatrixStochasticityMode)XMLutil.GetEnum(node, "matrixStochasticity", typeof(MatrixStochasticityMode));
                // A loaded "none" is read as random, so none can never come back from XML even
                // though it can be written.
                if (_matrixStochasticity == MatrixStochasticityMode.none)
                {
                    _matrixStochasticity = MatrixStochasticityMode.random;
                }
            }
            // The seed is only written when it is in use, so its presence sets the flag.
            _useSimulationSeed = false;
            if (node["simulationSeed"] != null)
            {
                _simulationSeed = XMLutil.GetInt32(node, "simulationSeed");
                _useSimulationSeed = true;
            }
        }

        public void XMLOutput(XmlTextWriter xmlw)
        {
            xmlw.WriteStartElement("simulationParameters");

            xmlw.WriteElementString("timesteps", this.Steps.ToString());

            xmlw.WriteElementString("startLogStep", this.StartLogStep.ToString());

            // maxMatrices is written from the scenario's events but never read back by
            // XMLInitialize.
            xmlw.WriteElementString("maxMatrices", this.MaxMatrices.ToString());

            xmlw.WriteElementString("matrixStochasticity", _matrixStochasticity.ToString());
            
            // The log flag is always written as true.
            xmlw.WriteElementString("simulationLog", XMLutil.MakeString(true));

            if (UseSimulationSeed)
            {
                xmlw.WriteElementString("simulationSeed", SimulationSeed.ToString());
            }

            xmlw.WriteEndElement();
        }
        
        #endregion
	
		/// <summary>
		/// Reload saved reloads the initial SimParameters configuration from the scenario source XML file.
		/// </summary>
		/// <returns>MethodResult of interest if source xml doesn't exist.</returns>
		public MethodResult Reload()
		{
			// Local variable.
			MethodResult result = new MethodResult(true);

            // Find the stored SimParameters element in the temp file
            string fileName = _scenario.XmlFullName;
            string tempFileName = _scenario.TmpFullName;

            XmlNode node = null;
            // The temp file wins over the source file, so unsaved edits are what a reload brings
            // back.
            if (File.Exists(tempFileName))
            {
                node = XMLutil.GetSavedElement(tempFileName, this.XmlElementName);
            }
            else if (File.Exists(fileName))
            {
                node = XMLutil.GetSavedElement(fileName, this.XmlElementName);
            }
            else
            {
                result.Status = false;
                result.Text = "No scenario source file to reload from.";
                return result;
            }


            if (node != null)
            {
                this.XMLInitialize(node);
            }
            else
            {
                result.Status = false;
                result.Text = String.Format("SimParameters does not exist in Scenario source file.",
                    new Object[]{});
            }
			return result;
		}
        
        #region Parameter Validators
        public MethodResult ValidParameters()
        {
            // Get a restriction level and status message.
            MethodResult result = new MethodResult(true);
            result.AND(ValidSteps());
            // ValidStartLogStep is not part of this check, so a start step past Steps + 1 does not
            // fail ValidParameters.
            result.AND(ValidMatrixStochasticity());

            if (!result)
            {
                result.Text = "\nSimulation Parameter error(s):\n" + result.Text;
            }

            return result;
        }

        // Return a valid restriction level and status/error message for testing the timestep data member.
        public MethodResult ValidSteps()
        {
            MethodResult result = new MethodResult(this.Steps != 0);
            if (!result)
            {
                result.Text = "Steps must be greater than zero.";
            }
            return result;
        }

        public MethodResult ValidStartLogStep()
        {
            string errorText = "Logging Start Step cannot exceed Steps + 1.";

            // _startLogStep can be _steps+1 to produce no log output.
            bool valid = (_startLogStep <= 
                (_steps + 1));
            MethodResult result = new MethodResult(valid, "", errorText);

            return result;
        }

        public MethodResult ValidMatrixStochasticity()
        {
            MethodResult result = new MethodResult(true);

            uint numMatrices = this.MaxMatrices;

            // With no matrices, only sequential is an error; with exactly one, any mode passes.
            if (numMatrices < 1)
            {
                if (_matrixStochasticity == MatrixStochasticityMode.sequential)
                {
                    result.SetStatus(MethodResult.FailLevel.Error, String.Format(
                        "Stochasticity cannot be set \"{0}\" when no events contain stochastic elements.",
                        AttributeUtils.GetDescription(_matrixStochasticity)));
                }
            }
            else if (numMatrices > 1)
            {
                if (_matrixStochasticity == MatrixStochasticityMode.none)
                {
                    result.SetStatus(MethodResult.FailLevel.Error, String.Format(
                        "Stochasticity cannot be set \"{0}\" when there are events containing stochastic elements.", AttributeUtils.GetDescription(_matrixStochasticity)));
                }
            }
            return result;
        }
        #endregion // Parameter Validators
	}
}
