/*
 * Builds the command line for an external graph-analysis program from a form and runs it as a
 * child process. Picking a function sets which inputs are enabled and which executable is used:
 * either "Network Flow.exe" or pythonflow.exe, both found beside the running assembly. Picking an
 * input-file type relabels and enables the file rows. Browse handlers and the Validated handlers
 * of the number boxes copy values into private fields. Run reads only those fields, not the
 * controls. Run checks the fields and starts the process. It sends the process's stdout and stderr
 * lines to the host's OutputString callback and re-enables the Run button from the Exited event.
 */
using System;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using System.Diagnostics;
		
using HexSimDomain;
using HexSimGUIUtils;

#pragma warning disable CS0414

namespace HexSimGUI
{
	/// <summary>
	/// Each function value maps to one command-line switch and one of two executables. The set of
	/// controls that take part in validation depends on the selected function and input-file type,
	/// because each validator skips a control that is disabled.
	/// </summary>
	public class CatFileCtrl : System.Windows.Forms.UserControl
	{
        /// <summary>
        /// Members rely on default numbering from zero. The trailing "= n" notes in FunctionOption
        /// and FunctionType repeat those values, so reordering members makes those notes stale.
        /// Each member carries a Description string. Unknown is removed from the selector in the
        /// constructor, so it cannot be chosen.
        /// </summary>
        private enum functions
        {
            // Python Flow
            [System.ComponentModel.Description("Shortest-Path Betweenness Centrality")]
			BetweennessCentrality,
            [System.ComponentModel.Description("Shortest-Path Betweenness Centrality Subset")]
            BetweennessCentralitySubset,
            [System.ComponentModel.Description("Current Flow Betweenness Centrality")]
            CFBetweennessCentrality,
            [System.ComponentModel.Description("Current Flow Betweenness Centrality Subset")]
            CFBetweennessCentralitySubset,
            // Network Flow
            [System.ComponentModel.Description("Minimum Cost Flow")]
            MinCostFlow,
            [System.ComponentModel.Description("Time-Series Minimum Cost Flow")]
            MinCostFlow2,
            [System.ComponentModel.Description("[Beta] Minimum Cut")]
            MinCut,
            [System.ComponentModel.Description("[Beta] Maximum Flow")]
            MaxFlow,
            [System.ComponentModel.Description("[Beta] Maximum Flow - Flow Value")]
            MaxFlowValue,
            [System.ComponentModel.Description("[Beta] Maxumum Flow - Normalized")]
            MaxFlowNormalized,
            [System.ComponentModel.Description("[Beta] Page Rank")]
            PageRank,
            // Unknown Flow
            [System.ComponentModel.Description(">>> Unknown <<<")]
            Unknown
        }
        /// <summary>
        /// Chooses the executable in _btnRun_Click and the branch in GetOptionsString that builds
        /// the switches.
        /// </summary>
        private enum functionType 
        {
            [System.ComponentModel.Description("Network Flow")]
            NetworkFlow,
            [System.ComponentModel.Description("Python Flow")]
            PythonFlow
        }
        /// <summary>
        /// Drives UpdateInputFileState. Coordinates is the only type that adds the -d
        /// maximum-distance switch, and only for network-flow functions.
        /// </summary>
        private enum InputFileType
        {
            [System.ComponentModel.Description(">>> None Selected <<<")]
            None,
            [System.ComponentModel.Description("Generic Data")]
            Generic,
            [System.ComponentModel.Description("Coordinate Data")]
            Coordinates,
            [System.ComponentModel.Description("Source and Target Data")]
            SourceAndTarget
        }

        /// <summary>
        /// Set from the function selector. The constructor's default of MaxFlow is pushed into the
        /// selector by OnLoad.
        /// </summary>
        private functions _function;
        /// <summary>
        /// Set from the input-type selector. The constructor's default is Generic.
        /// </summary>
        private InputFileType _inputSelection;

        /// <summary>
        /// Full path passed quoted as the second-to-last argument. It must name an existing file
        /// before Run starts.
        /// </summary>
        private String _graphFile;
        /// <summary>
        /// Path used as -i for network-flow functions and as -x (source) for python-flow functions.
        /// An empty string omits the switch.
        /// </summary>
        private String _inputFile;
        /// <summary>
        /// Second input path, sent as -y for python-flow functions only.
        /// </summary>
        private String _inputFile2;
        /// <summary>
        /// Full path passed quoted as the last argument. It must be given, but the file need not
        /// exist yet.
        /// </summary>
        private String _outputFile;
        /// <summary>
        /// Processor count, clamped to at least 1. It is the upper limit for the thread count.
        /// </summary>
        private Int32 _cpuCount;
        /// <summary>
        /// Integer sent after -n when the No Data checkbox is checked. It starts at -9999 and is
        /// updated only when its number box is validated.
        /// </summary>
        private Int32 _NODATA;
        private Int32 _numberOfThreads;
        private Double _supplyFraction;
        private Double _maxDistance;
        /// <summary>
        /// Value sent after -a for three python-flow functions. Choosing one of those functions
        /// overwrites it with a preset value.
        /// </summary>
        private Double _randomMoveProbability;

        /// <summary>
        /// Receives every line the child process writes, plus the command echo and the completion
        /// message. It is called without a null check, so the host must assign it before Run is
        /// clicked.
        /// </summary>
        private CATDialog.OutputStringCallback _outputString;
        /// <summary>
        /// Supplies the starting folder for the browse dialogs. SetDataSource never leaves it null.
        /// </summary>
        private WorkspaceManager _wsMgr;

        public CATDialog.OutputStringCallback OutputString
        {
            set
            {
                _outputString = value;
            }
        }

        /// <summary>
        /// Reads the checkbox directly, so GetOptionsString reflects its state at the moment Run is
        /// clicked.
        /// </summary>
        private bool UseScaling
        {
            get
            {
                return _ckbUseScaling.Checked;
            }
        }

        private bool UseNoDataValue
        {
            get
            {
                return _ckbUseNoDataValue.Checked;
            }
        }

        /// <summary>
        /// Maps the selected function to its leading switch. For example, MinCostFlow gives
        /// "-mcft2" and PageRank gives "-f". Any value not listed gives an empty string.
        /// </summary>
        private string FunctionOption
        {
            get
            {
                if      (_function == functions.MaxFlow)                    { return "-mft";      }
                else if (_function == functions.MaxFlowValue)               { return "-mfvt";     }
                else if (_function == functions.MaxFlowNormalized)          { return "-mfnt";     }
                else if (_function == functions.MinCut)                     { return "-mc";       } // MinCut = 6,
                else if (_function == functions.MinCostFlow)                { return "-mcft2";    } // MinCostFlow = 4,
                else if (_function == functions.MinCostFlow2)               { return "-mcf2";     } // MinCostFlow2 = 5,
                else if (_function == functions.BetweennessCentrality)      { return "-b";        } // BetweennessCentrality = 0,
                else if (_function == functions.BetweennessCentralitySubset) { return "-d"; } // BetweennessCentralitySubset = 1,
                else if (_function == functions.CFBetweennessCentrality)       { return "-c";        } // CFBetweennessCentrality = 2,
                else if (_function == functions.CFBetweennessCentralitySubset) { return "-e"; } // CFBetweennessCentralitySubset = 3
                else if (_function == functions.PageRank) { return "-f"; }
                else { return ""; }
            }
        }

        /// <summary>
        /// Any function not listed falls back to NetworkFlow, which selects "Network Flow.exe" in
        /// _btnRun_Click.
        /// </summary>
        private functionType FunctionType 
        {
            get
            {
                if (_function == functions.MaxFlow) { return functionType.NetworkFlow; }
                else if (_function == functions.MaxFlowValue) { return functionType.NetworkFlow; }
                else if (_function == functions.MaxFlowNormalized) { return functionType.NetworkFlow; }
                else if (_function == functions.MinCut) { return functionType.NetworkFlow; } // MinCut = 6,
                else if (_function == functions.MinCostFlow) { return functionType.NetworkFlow; } // MinCostFlow = 4,
                else if (_function == functions.MinCostFlow2) { return functionType.NetworkFlow; } // MinCostFlow2 = 5,
                else if (_function == functions.BetweennessCentrality) { return functionType.PythonFlow; } // BetweennessCentrality = 0,
                else if (_function == functions.BetweennessCentralitySubset) { return functionType.PythonFlow; } // BetweennessCentralitySubset = 1,
                else if (_function == functions.CFBetweennessCentrality) { return functionType.PythonFlow; } // CFBetweennessCentrality = 2,
                else if (_function == functions.CFBetweennessCentralitySubset) { return functionType.PythonFlow; } // CFBetweennessCentralitySubset = 3
                else if (_function == functions.PageRank) { return functionType.PythonFlow; } // PageRank
                else { return functionType.NetworkFlow; }
            }
        }

        private string InputFileFullName
        {
            get
            {
                return _inputFile;
                
            }
        }
        /// <summary>
        /// Reads the same field as InputFileFullName and SourceFileFullName: the first input box
        /// holds coordinates, generic data or sources, depending on the input type.
        /// </summary>
        private string CoordFileFullName
        {
            get
            {
                return _inputFile;

            }
        }
        /// <summary>
        /// GetOptionsString reads this for the -x switch.
        /// </summary>
        private string SourceFileFullName
        {
            get
            {
                return _inputFile;

            }
        }
        /// <summary>
        /// Reads the second input box, which GetOptionsString sends with -y.
        /// </summary>
        private string TargetFileFullName
        {
            get
            {
                return _inputFile2;
            }
        }
        /// <summary>
        /// Fills both selectors, removes the functions that cannot run, and sets defaults in the
        /// fields. The controls get these values later in OnLoad.
        /// </summary>
        public CatFileCtrl()
        {
            _wsMgr = new WorkspaceManager();
            InitializeComponent();

            // The SelectedValueChanged handler is detached while the list is filled and trimmed
            // and reattached afterward. This stops loading and removing items through that event
            // from overwriting _function.
            _cbxFunction.SelectedValueChanged -= new EventHandler(_cbxFunction_SelectedValueChanged);
            _cbxFunction.InitSelectionItems(typeof(functions));
            // Python-flow functions are offered only when pythonflow.exe sits in a pythonflow
            // subfolder next to this assembly. _btnRun_Click builds the same path to start it.
            String pythonExe = String.Format("{0}{1}pythonflow{1}pythonflow.exe", Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), Path.DirectorySeparatorChar);
            if (!File.Exists(pythonExe))
            {
                _cbxFunction.RemoveItem(functions.BetweennessCentrality);
                _cbxFunction.RemoveItem(functions.BetweennessCentralitySubset);
                _cbxFunction.RemoveItem(functions.CFBetweennessCentrality);
                _cbxFunction.RemoveItem(functions.CFBetweennessCentralitySubset);
                _cbxFunction.RemoveItem(functions.PageRank);
            }
            _cbxFunction.RemoveItem(functions.Unknown);
            _cbxFunction.SelectedValueChanged += new EventHandler(_cbxFunction_SelectedValueChanged);

            // The same detach-and-reattach pattern keeps the input-type handler from running while
            // the items are loaded.
            _cbxInputFileType.SelectedValueChanged -= new EventHandler(_cbxInputFileType_SelectedValueChanged);
            _cbxInputFileType.InitSelectionItems(typeof(InputFileType));
            _cbxInputFileType.SelectedValueChanged += new EventHandler(_cbxInputFileType_SelectedValueChanged);

            _function = functions.MaxFlow;
            _inputSelection = InputFileType.Generic;
            _graphFile = ""; 
            _inputFile = "";
            _inputFile2 = "";
            _outputFile = "";
            _cpuCount = Environment.ProcessorCount;
            // Guards the thread validator's upper bound. With a count of 0, any thread count would
            // fail, because it would have to be both at least 1 and at most 0.
            if (_cpuCount < 1) { _cpuCount = 1; }
            _NODATA = -9999;
            // The thread count defaults to every processor, which is the largest value
            // ValidNumberOfThreads accepts.
            _numberOfThreads = _cpuCount;
            _supplyFraction = 1.0;
            _maxDistance = 0.0;
            _randomMoveProbability = 0.85;
        }

        /// <summary>
        /// A null workspace manager is replaced with a new one, so the browse handlers can always
        /// read CurrentWorkspaceIsValid without their own null check.
        /// </summary>
        public void SetDataSource(WorkspaceManager wsMgr)
        {
            if (wsMgr is null)
            {
                _wsMgr = new WorkspaceManager();
            }
            else
            {
                _wsMgr = wsMgr;
            }
        }

        /// <summary>
        /// Builds the switches that go before the quoted graph and output paths. Decimal values use
        /// the invariant culture so the decimal separator is always a period. For example, MaxFlow
        /// with scaling on, No Data off, Generic input, 4 threads, supply 1.0 and input a.txt gives
        /// "-mft -s  -t 4  -f 1  -i "a.txt" ". The switches are added whether or not their controls
        /// are enabled.
        /// </summary>
        private string GetOptionsString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(FunctionOption);
            if (FunctionType == functionType.NetworkFlow)
            {
                if (UseScaling)
                {
                    sb.Append(" -s ");
                }
                if (UseNoDataValue)
                {
                    sb.AppendFormat(" -n {0} ", _NODATA);
                }
                // Maximum distance goes out only for coordinate input. When the input type is
                // Generic, the -d switch is left out even if the box holds a value.
                if (_inputSelection == InputFileType.Coordinates)
                {
                    sb.AppendFormat(System.Globalization.CultureInfo.InvariantCulture, " -d {0} ", _maxDistance);
                }
                // Threads and supply fraction are always added for network-flow functions, even
                // when their boxes are disabled. For example, MinCut still sends "-t" and "-f"
                // with the stored field values.
                sb.AppendFormat(" -t {0} ", _numberOfThreads);
                sb.AppendFormat(System.Globalization.CultureInfo.InvariantCulture, " -f {0} ", _supplyFraction);
                if (!string.IsNullOrEmpty(_inputFile))
                {
                    sb.AppendFormat(" -i \"{0}\" ", _inputFile);
                }
            }
            else // FunctionType == functionType.PythonFlow
            {
                // Python-flow functions take the two input files as -x and -y. For example,
                // PageRank with files s and t and probability 0.95 gives "-f -x "s"  -y "t"  -a
                // 0.95".
                if (!string.IsNullOrEmpty(SourceFileFullName))
                {
                    sb.AppendFormat(" -x \"{0}\" ", SourceFileFullName);
                }
                if (!string.IsNullOrEmpty(TargetFileFullName))
                {
                    sb.AppendFormat(" -y \"{0}\" ", TargetFileFullName);
                }
                // Only these three functions take the probability. The two subset variants run
                // without -a.
                if (_function == functions.PageRank || _function == functions.BetweennessCentrality || _function == functions.CFBetweennessCentrality)
                {
                    sb.AppendFormat(System.Globalization.CultureInfo.InvariantCulture, " -a {0}", _randomMoveProbability);
                }
            }
            
            return sb.ToString();
        }

        /// <summary>
        /// Every control is enabled first, and then each function disables what it does not use.
        /// Because each validator skips disabled boxes, this also decides which values are checked
        /// before Run. The input-file-2 row and the input-type selector are not touched here.
        /// </summary>
        private void UpdateFunctionDependentCtrlState()
        {
            SetAllCtrlsEnabledState(true);
            if      (_function == functions.MinCut)
            {
                SetUseScalingEnabledState(false);
                SetNoDataValueEnabledState(false);
                SetNumberOfThreadsEnabledState(false);
                SetSupplyFractionEnabledState(false);
                SetRandomMoveProbabilityState(false);
            }
            else if (_function == functions.MaxFlow)
            {
                SetSupplyFractionEnabledState(false);
                SetRandomMoveProbabilityState(false);
            }
            else if (_function == functions.MaxFlowValue)
            {
                SetSupplyFractionEnabledState(false);
                SetRandomMoveProbabilityState(false);
            }
            else if (_function == functions.MaxFlowNormalized)
            {
                SetUseScalingEnabledState(false);
                SetSupplyFractionEnabledState(false);
                SetRandomMoveProbabilityState(false);
            }
            else if (_function == functions.MinCostFlow || _function == functions.MinCostFlow2 )
            {
                SetRandomMoveProbabilityState(false);
            }
            else if (_function == functions.BetweennessCentrality)
            {
                // change the default randomness based on this the selection of this function for convenience
                _nbxRandomMoveProbability.Number = 0.05;
                _randomMoveProbability = 0.05;

                SetUseScalingEnabledState(false);
                SetNoDataValueEnabledState(false);
                SetNumberOfThreadsEnabledState(false);
                SetSupplyFractionEnabledState(false);
            }
            else if (_function == functions.BetweennessCentralitySubset ) 
            {
                SetUseScalingEnabledState(false);
                SetNoDataValueEnabledState(false);
                SetNumberOfThreadsEnabledState(false);
                SetSupplyFractionEnabledState(false);
                SetRandomMoveProbabilityState(false);
            }
            else if (_function == functions.CFBetweennessCentrality)
            {
                // change the default randomness based on this the selection of this function for convenience
                _nbxRandomMoveProbability.Number = 0.1;
                _randomMoveProbability = 0.1;

                SetUseScalingEnabledState(false);
                SetNoDataValueEnabledState(false);
                SetNumberOfThreadsEnabledState(false);
                SetSupplyFractionEnabledState(false);
            }
            else if (_function == functions.CFBetweennessCentralitySubset)
            {
                SetUseScalingEnabledState(false);
                SetNoDataValueEnabledState(false);
                SetNumberOfThreadsEnabledState(false);
                SetSupplyFractionEnabledState(false);
                SetRandomMoveProbabilityState(false);
            }
            else if (_function == functions.PageRank)
            {
                // change the default randomness based on this the selection of this function for convenience
                _nbxRandomMoveProbability.Number = 0.95;
                _randomMoveProbability = 0.95;

                SetUseScalingEnabledState(false);
                SetNoDataValueEnabledState(false);
                SetNumberOfThreadsEnabledState(false);
                SetSupplyFractionEnabledState(false);
            }
        }
        /// <summary>
        /// Labels are reset to their generic text and all three rows are enabled before the
        /// selected type narrows them. The result therefore depends only on _inputSelection, not on
        /// the previous state. SetAllCtrlsEnabledState in UpdateFunctionDependentCtrlState
        /// re-enables input 1 and max distance, so OnLoad calls this method after it.
        /// </summary>
        private void UpdateInputFileState()
        {
            _lblInputFile.Text = "Input File 1";
            _lblInputFile2.Text = "Input File 2";

            SetInputFileEnabledState(true);
            SetInputFile2EnabledState(true);
            SetMaxDistanceEnabledState(true);
            // With no input type, both file rows and max distance are disabled. The path fields
            // keep any value chosen earlier.
            if (_inputSelection == InputFileType.None)
            {
                _lblInputFile.Text = "( Unused )";
                SetInputFileEnabledState(false);
                _lblInputFile2.Text = "( Unused )";
                SetInputFile2EnabledState(false);
                SetMaxDistanceEnabledState(false);
            }
            else if (_inputSelection == InputFileType.Generic)  // file1(generic)
            {
                _lblInputFile.Text = "Input File";
                SetInputFile2EnabledState(false);
                _lblInputFile2.Text = "( Unused )";
                SetMaxDistanceEnabledState(false);
            }
            else if (_inputSelection == InputFileType.Coordinates)  // file1(coords)
            {
                _lblInputFile.Text = "Coordinates File";
                SetInputFile2EnabledState(false);
                _lblInputFile2.Text = "Unused";
                SetMaxDistanceEnabledState(true);
            }
            else if (_inputSelection == InputFileType.SourceAndTarget)  // file1(source),file2(target)
            {
                _lblInputFile.Text = "Source File";
                _lblInputFile2.Text = "Target File";
                SetMaxDistanceEnabledState(false);

            }
        }

        /// <summary>
        /// Covers every row except the function selector, the input-type selector, the second input
        /// file and the Run button.
        /// </summary>
        private void SetAllCtrlsEnabledState(bool isEnabled)
        {
            SetGraphFileEnabledState(isEnabled);
            SetInputFileEnabledState(isEnabled);
            SetOutputFileEnabledState(isEnabled);
            SetUseScalingEnabledState(isEnabled);
            SetNoDataValueEnabledState(isEnabled);
            SetNumberOfThreadsEnabledState(isEnabled);
            SetSupplyFractionEnabledState(isEnabled);
            SetMaxDistanceEnabledState(isEnabled);
            SetRandomMoveProbabilityState(isEnabled);
        }

        private void SetGraphFileEnabledState(bool isEnabled)
        {
            _lblGraphFile.Enabled = isEnabled;
            _tbxGraphFile.Enabled = isEnabled;
            _btnGraphFileBrowse.Enabled = isEnabled;
        }

        private void SetCbxInputFileEnabledState(bool isEnabled) 
        {
            _lblInputFileType.Enabled = isEnabled;
            _cbxInputFileType.Enabled = isEnabled;
        }
        private void SetInputFileEnabledState(bool isEnabled)
        {
            _lblInputFile.Enabled = isEnabled;
            _tbxInputFile.Enabled = isEnabled;
            _btnInputFileBrowse.Enabled = isEnabled;
        }
        private void SetInputFile2EnabledState(bool isEnabled)
        {
            _lblInputFile2.Enabled = isEnabled;
            _tbxInputFile2.Enabled = isEnabled;
            _btnInputFile2Browse.Enabled = isEnabled;
        }
        private void SetOutputFileEnabledState(bool isEnabled)
        {
            _lblOutputFile.Enabled = isEnabled;
            _tbxOutputFile.Enabled = isEnabled;
            _btnOutputFileBrowse.Enabled = isEnabled;
        }
        private void SetUseScalingEnabledState(bool isEnabled)
        {
            _ckbUseScaling.Enabled = isEnabled;
        }
        /// <summary>
        /// The No Data number box becomes enabled only when the row is enabled and the checkbox is
        /// checked. A checked box inside a disabled row leaves the number box disabled.
        /// </summary>
        private void SetNoDataValueEnabledState(bool isEnabled)
        {
            _nbxNoData.Enabled = isEnabled && _ckbUseNoDataValue.Checked;
            _ckbUseNoDataValue.Enabled = isEnabled;
        }
        private void SetNumberOfThreadsEnabledState(bool isEnabled)
        {
            _lblNumberOfThreads.Enabled = isEnabled;
            _nbxNumberOfThreads.Enabled = isEnabled;
        }
        private void SetSupplyFractionEnabledState(bool isEnabled)
        {
            _lblSupplyFraction.Enabled = isEnabled;
            _nbxSupplyFraction.Enabled = isEnabled;
        }
        private void SetMaxDistanceEnabledState(bool isEnabled)
        {
            _lblMaxDistance.Enabled = isEnabled;
            _nbxMaxDistance.Enabled = isEnabled;
        }
        /// <summary>
        /// Also resets the label text to "Probability" on every call, whether enabling or
        /// disabling.
        /// </summary>
        private void SetRandomMoveProbabilityState(bool isEnabled)
        {
            _lblRandomMoveProbability.Text = "Probability";
            _lblRandomMoveProbability.Enabled = isEnabled;
            _nbxRandomMoveProbability.Enabled = isEnabled;
        }

        /// <summary>
        /// Runs on a thread that reads the redirected stream, not the UI thread, and passes each
        /// line to the host callback. Data is null once the stream ends.
        /// </summary>
        private void proc_OutputDataReceived(object sender, DataReceivedEventArgs e)
        {
            _outputString(e.Data);
        }

        private void proc_ErrorDataReceived(object sender, DataReceivedEventArgs e)
        {
            _outputString(e.Data);
        }

        /// <summary>
        /// Raised only because EnableRaisingEvents is set in _btnRun_Click. It comes on a worker
        /// thread, so RestoreButton marshals the call itself.
        /// </summary>
        private void proc_Exited(object sender, EventArgs e)
        {
            RestoreButton();
        }

        public delegate void RestoreButtonCallback();
        /// <summary>
        /// Undoes the busy state set by _btnRun_Click: it re-enables Run, restores the saved cursor
        /// and reports the output path shown in the text box. The disposed check returns early when
        /// the control has been closed before the process ends.
        /// </summary>
        public void RestoreButton()
        {
            if (this.IsDisposed) { return; }

            // InvokeRequired required compares the thread ID of the
            // calling thread to the thread ID of the creating thread.
            // If these threads are different, it returns true.
            if (this.InvokeRequired)
            {
                // Invoke blocks the caller until the UI thread has re-run this method, and that
                // second call takes the else branch.
                RestoreButtonCallback d = new RestoreButtonCallback(RestoreButton);
                this.Invoke(d, new object[] { });
            }
            else
            {
                _btnRun.Enabled = true;
                this.Cursor = saveCursor;
                _outputString(string.Format("Wrote output file {0}", _tbxOutputFile.Text));
            }
        }
        #region Validation Methods
        /// <summary>
        /// The graph file is required and must already exist.
        /// </summary>
        public MethodResult ValidGraphFile()
        {
            return ValidFileFullName("Graph File", _graphFile, false, true);
        }
        /// <summary>
        /// The output file is required but need not exist, since the external program writes it.
        /// </summary>
        public MethodResult ValidOutputFile()
        {
            return ValidFileFullName("Output File", _outputFile, false, false);
        }
        /// <summary>
        /// The input file may be empty, which just leaves -i or -x out of the command. When it is
        /// given, it must exist.
        /// </summary>
        public MethodResult ValidInputFile()
        {
           return ValidFileFullName("Input File", _inputFile, true, true);
        }
        public MethodResult ValidInputFile2()
        {
            return ValidFileFullName("Input File", _inputFile2, true, true);
        }
        /// <summary>
        /// Empty or null fails only when allowUnspecified is false. A non-empty path fails only
        /// when mustExist is true and no file is there. Every other combination returns the initial
        /// success result. For example, ("Output File", "", false, false) reports "Output File
        /// cannot be left unspecified."
        /// </summary>
        public MethodResult ValidFileFullName(string labelName, string fullName, bool allowUnspecified, bool mustExist)
        {
            MethodResult result = new MethodResult(true);
            if (string.IsNullOrEmpty(fullName))
            {
                if (!allowUnspecified)
                {
                    result.SetStatus(MethodResult.FailLevel.Error, string.Format("{0} cannot be left unspecified.", labelName));
                }
            }
            else
            {
                if (mustExist)
                {
                    if (!File.Exists(fullName))
                    {
                        result.SetStatus(MethodResult.FailLevel.Error, string.Format("{0}: \"{1}\" does not exist.", labelName, fullName));
                    }
                }
            }

            return result;
        }
        /// <summary>
        /// Checks only while the box is enabled, so MinCut and the python-flow functions skip this
        /// check. The valid range is 1 to _cpuCount. For example, with 8 processors, 12 gives "must
        /// not exceed 8".
        /// </summary>
        public MethodResult ValidNumberOfThreads()
        {
            MethodResult result = new MethodResult(true);
            if (_nbxNumberOfThreads.Enabled)
            {
                if (_numberOfThreads < 1)
                {
                    result.SetStatus(MethodResult.FailLevel.Error, "Number of Threads must be at least 1.");
                }
                else if (_numberOfThreads > _cpuCount)
                {
                    result.SetStatus(MethodResult.FailLevel.Error, string.Format("Number of Threads must not exceed {0}.", _cpuCount));
                }
            }
            return result;
        }
        /// <summary>
        /// The inclusive range is 0 to 1. The check is skipped while the box is disabled, which is
        /// the case for every function except the two min-cost-flow ones.
        /// </summary>
        public MethodResult ValidSupplyFraction()
        {
            MethodResult result = new MethodResult(true);
            if (_nbxSupplyFraction.Enabled)
            {
                if (_supplyFraction < 0.0 || _supplyFraction > 1.0)
                {
                    result.SetStatus(MethodResult.FailLevel.Error, "Supply Fraction value must be in the range [0.0000, 1.0000]");
                }
            }

            return result;
        }
        /// <summary>
        /// Zero is accepted. The check runs only while the box is enabled, which
        /// UpdateInputFileState limits to coordinate input.
        /// </summary>
        public MethodResult ValidMaxDistance()
        {
            MethodResult result = new MethodResult(true);
            if (_nbxMaxDistance.Enabled)
            {
                if (_maxDistance < 0.0)
                {
                    result.SetStatus(MethodResult.FailLevel.Error, "Max Distance value must be zero or more.");
                }
            }

            return result;
        }
        /// <summary>
        /// The inclusive range is 0 to 1, checked only while the box is enabled.
        /// </summary>
        public MethodResult ValidRandomMoveProbability()
        {
            MethodResult result = new MethodResult(true);
            if (_nbxRandomMoveProbability.Enabled)
            {
                if (_randomMoveProbability < 0.0 || _randomMoveProbability > 1.0)
                {
                    result.SetStatus(MethodResult.FailLevel.Error, "Probability value must be in the range [0.0000, 1.0000]");
                }
            }

            return result;
        }

        /// <summary>
        /// Starts from the graph-file result and combines it with the input-file-1, output, thread,
        /// supply and distance checks. Each numeric check passes trivially when its box is
        /// disabled.
        /// </summary>
        public MethodResult ValidToRun()
        {
            MethodResult result = ValidGraphFile();
            result.AND(ValidInputFile());
            result.AND(ValidOutputFile());
            result.AND(ValidNumberOfThreads());
            result.AND(ValidSupplyFraction());
            result.AND(ValidMaxDistance());
            return result;
        }
        #endregion

        #region Event Handlers
        /// <summary>
        /// The dialog opens in the workspace analysis folder when the workspace is valid. Choosing
        /// a file updates the read-only text box, the field and the validation tooltip. Cancelling
        /// changes nothing.
        /// </summary>
        private void _btnGraphFileBrowse_Click(object sender, System.EventArgs e)
        {
            OpenFileDialog dlg = new OpenFileDialog();
            if (_wsMgr.CurrentWorkspaceIsValid)
            {
                dlg.InitialDirectory = _wsMgr.CurrentWorkspace.AnalysisDir.FullName;
            }
            DialogResult result = dlg.ShowDialog();
            if (result == DialogResult.OK)
            {
                _tbxGraphFile.Text = dlg.FileName;
                _graphFile = dlg.FileName;
                _vtt.SetValidation(_lblGraphFile, ValidGraphFile());
            }
        }

        /// <summary>
        /// The starting folder is used only when the workspace is valid and its analysis folder
        /// exists on disk.
        /// </summary>
        private void _btnInputFileBrowse_Click(object sender, System.EventArgs e)
        {
            OpenFileDialog dlg = new OpenFileDialog();
            if (_wsMgr.CurrentWorkspaceIsValid && _wsMgr.CurrentWorkspace.AnalysisDir.Exists)
            {
                dlg.InitialDirectory = _wsMgr.CurrentWorkspace.AnalysisDir.FullName;
            }
            DialogResult result = dlg.ShowDialog();
            if (result == DialogResult.OK)
            {
                _tbxInputFile.Text = dlg.FileName;
                _inputFile = dlg.FileName;
                _vtt.SetValidation(_lblInputFile, ValidInputFile());
            }
        }

        private void _btnInputFile2Browse_Click(object sender, System.EventArgs e)
        {
            OpenFileDialog dlg = new OpenFileDialog();
            if (_wsMgr.CurrentWorkspaceIsValid && _wsMgr.CurrentWorkspace.AnalysisDir.Exists)
            {
                dlg.InitialDirectory = _wsMgr.CurrentWorkspace.AnalysisDir.FullName;
            }
            DialogResult result = dlg.ShowDialog();
            if (result == DialogResult.OK)
            {
                _tbxInputFile2.Text = dlg.FileName;
                _inputFile2 = dlg.FileName;
                _vtt.SetValidation(_lblInputFile2, ValidInputFile2());
            }
        }

        /// <summary>
        /// A save dialog is used, so a path to a file that does not exist yet can be chosen,
        /// matching ValidOutputFile.
        /// </summary>
        private void _btnOutputFileBrowse_Click(object sender, System.EventArgs e)
        {
            SaveFileDialog dlg = new SaveFileDialog();
            if (_wsMgr.CurrentWorkspaceIsValid && _wsMgr.CurrentWorkspace.AnalysisDir.Exists)
            {
                dlg.InitialDirectory = _wsMgr.CurrentWorkspace.AnalysisDir.FullName;
            }
            DialogResult result = dlg.ShowDialog();
            if (result == DialogResult.OK)
            {
                _tbxOutputFile.Text = dlg.FileName;
                _outputFile = dlg.FileName;
                _vtt.SetValidation(_lblOutputFile, ValidOutputFile());
            }
        }

        /// <summary>
        /// Cursor in effect before Run. RestoreButton and the catch block in _btnRun_Click put it
        /// back.
        /// </summary>
        private Cursor saveCursor;
        /// <summary>
        /// Validates the fields, then puts the control in a busy state and starts the external
        /// program asynchronously. The busy state lasts until the Exited event calls RestoreButton.
        /// Output lines arrive through the handlers while the method has already returned.
        /// </summary>
        private void _btnRun_Click(object sender, System.EventArgs e)
        {
            try
            {
                MethodResult mr = ValidToRun();
                if (!mr)
                {
                    MessageBox.Show(mr.Text, "Invalid Data", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    saveCursor = this.Cursor;
                    this.Cursor = Cursors.WaitCursor;
                    _btnRun.Enabled = false;

                    Process proc = new Process();
                    proc.EnableRaisingEvents = true;
                    // Redirection requires UseShellExecute to be false, which is set below before
                    // Start.
                    proc.StartInfo.RedirectStandardOutput = true;
                    proc.StartInfo.RedirectStandardError = true;

                    // The path is not quoted: FileName is taken as it is, space included.
                    string executable = String.Format("{0}{1}Network Flow.exe", Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), Path.DirectorySeparatorChar);
                    // The same -f style switch letters go to two different executables, so a
                    // switch's meaning depends on FunctionType.
                    if (FunctionType == functionType.PythonFlow)
                    {
                        executable = String.Format("{0}{1}pythonflow{1}pythonflow.exe", Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), Path.DirectorySeparatorChar);
                    }
                    proc.StartInfo.FileName = executable;
                    string option = GetOptionsString();
                    // For example, MinCut with graph g.txt and output o.txt gives "-mc -t 4  -f 1
                    // "g.txt" "o.txt"" when input 1 is empty.
                    proc.StartInfo.Arguments = string.Format("{0} \"{1}\" \"{2}\"", option, _graphFile, _outputFile);

                    _outputString(string.Format("{0} {1}", executable, proc.StartInfo.Arguments));

                    proc.StartInfo.UseShellExecute = false;
                    proc.StartInfo.CreateNoWindow = true;
                    proc.OutputDataReceived += new DataReceivedEventHandler(proc_OutputDataReceived);
                    proc.ErrorDataReceived += new DataReceivedEventHandler(proc_ErrorDataReceived);
                    proc.Exited += new EventHandler(proc_Exited);
                    proc.Start();
                    // The asynchronous line readers must start after Start. Until then the two
                    // DataReceived handlers get nothing.
                    proc.BeginOutputReadLine();
                    proc.BeginErrorReadLine();
                }             
            }
            catch (Exception ex)
            {
                // A disabled Run button means the failure came after the busy state was set, for
                // example when Start fails. Only then are the cursor and button restored.
                if (!_btnRun.Enabled)
                {
                    this.Cursor = saveCursor;
                    _btnRun.Enabled = true;
                }
                MessageBox.Show(string.Format("Run failed: {0}", ex.Message), "Run Failed", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// The designer wires this to SelectedIndexChanged, and the constructor wires it to
        /// SelectedValueChanged. Each call stores the function and reapplies the enabled states and
        /// probability presets.
        /// </summary>
        private void _cbxFunction_SelectedValueChanged(object sender, System.EventArgs e)
        {
            _function = (functions)_cbxFunction.GetSelectionValue();
            UpdateFunctionDependentCtrlState();
        }

        /// <summary>
        /// Reapplies labels and enabled rows for the chosen input type.
        /// </summary>
        private void _cbxInputFileType_SelectedValueChanged(object sender, EventArgs e)
        {
            _inputSelection = (InputFileType)_cbxInputFileType.GetSelectionValue();
            UpdateInputFileState();
        }

        private void _ckbUseScaling_CheckedChanged(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// Stores the value without validation, because any integer is accepted for -n.
        /// </summary>
        private void _nbxNoData_Validated(object sender, System.EventArgs e)
        {
            _NODATA = _nbxNoData.Number;
        }

        /// <summary>
        /// Each number box writes to its field only on Validated, after focus leaves.
        /// GetOptionsString and the validators read these fields, not the boxes.
        /// </summary>
        private void _nbxNumberOfThreads_Validated(object sender, System.EventArgs e)
        {
            _numberOfThreads = _nbxNumberOfThreads.Number;
            _vtt.SetValidation(_nbxNumberOfThreads, ValidNumberOfThreads());
        }

        private void _nbxSupplyFraction_Validated(object sender, System.EventArgs e)
        {
            _supplyFraction = _nbxSupplyFraction.Number;
            _vtt.SetValidation(_nbxSupplyFraction, ValidSupplyFraction());
        }

        private void _nbxMaxDistance_Validated(object sender, EventArgs e)
        {
            _maxDistance = _nbxMaxDistance.Number;
            _vtt.SetValidation(_nbxMaxDistance, ValidMaxDistance());
        }

        private void _nbxRandomMoveProbability_Validated(object sender, EventArgs e)
        {
            _randomMoveProbability = _nbxRandomMoveProbability.Number;
            _vtt.SetValidation(_nbxRandomMoveProbability, ValidRandomMoveProbability());
        }

        /// <summary>
        /// Wired to Click in the designer. It enables the number box to match the checkbox, without
        /// checking whether the No Data row is disabled for the current function.
        /// </summary>
        private void _ckbUseNoDataValue_CheckedChanged(object sender, System.EventArgs e)
        {
            _nbxNoData.Enabled = UseNoDataValue;
        }
        /// <summary>
        /// The tooltip is shown only when the hovered control has non-empty text, so valid controls
        /// stay silent.
        /// </summary>
        private void validation_MouseEnter(object sender, System.EventArgs e)
        {
            // Set ToolTip position and display the custom control
            Control ctrl = (Control)sender;
            string ttstring = _vtt.GetToolTip(ctrl);
			
            if (ttstring != "")
            {
                _vtt.Active = true;
                _vtt.Show(ttstring, ctrl);
            }
        }

        /// <summary>
        /// Hides the tooltip if one was shown and always leaves it inactive until the next hover
        /// with text.
        /// </summary>
        private void validation_MouseLeave(object sender, System.EventArgs e)
        {
            Control ctrl = (Control)sender;
            if (_vtt.Active)
            {
                _vtt.Hide(ctrl);
            }
            _vtt.Active = false;
        }

        #endregion

        /// <summary>
        /// Pushes every field into its control and refreshes each validation tooltip. The function
        /// state is applied before the input-file state, so the input-type rules decide the file
        /// rows. Both checkboxes are cleared on every load, which drops -s and -n until they are
        /// checked again.
        /// </summary>
        protected override void OnLoad(System.EventArgs e)
        {
            _cbxFunction.SetSelection(_function);
            UpdateFunctionDependentCtrlState();

            _tbxGraphFile.Text = _graphFile;

            _vtt.SetValidation(_lblGraphFile, ValidGraphFile());
            _cbxInputFileType.SetSelection(_inputSelection);
            UpdateInputFileState();
            _tbxInputFile.Text = _inputFile;
            _vtt.SetValidation(_lblInputFile, ValidInputFile());
            _tbxInputFile2.Text = _inputFile2;
            _vtt.SetValidation(_lblInputFile2, ValidInputFile2());
            _tbxOutputFile.Text = _outputFile;
            _vtt.SetValidation(_lblOutputFile, ValidOutputFile());
            _ckbUseScaling.Checked = false;
            _ckbUseNoDataValue.Checked = false;
            _nbxNoData.Number = _NODATA;
            // Clearing the checkbox in code does not raise the Click handler, so the number box is
            // disabled here directly.
            _nbxNoData.Enabled = UseNoDataValue;
            _nbxNumberOfThreads.Number = _numberOfThreads;
            _vtt.SetValidation(_nbxNumberOfThreads, ValidNumberOfThreads());
            _nbxSupplyFraction.Number = _supplyFraction;
            _vtt.SetValidation(_nbxSupplyFraction, ValidSupplyFraction());
            _nbxMaxDistance.Number = _maxDistance;
            _vtt.SetValidation(_nbxMaxDistance, ValidMaxDistance());
            _nbxRandomMoveProbability.Number = _randomMoveProbability;
            _vtt.SetValidation(_nbxRandomMoveProbability, ValidRandomMoveProbability());
            
            base.OnLoad(e);
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            this._tlp = new System.Windows.Forms.TableLayoutPanel();
            this._cbxInputFileType = new HexSimGUIUtils.DropDownEnumSelectorCtrl();
            this._lblFunction = new System.Windows.Forms.Label();
            this._lblInputFile = new System.Windows.Forms.Label();
            this._lblNumberOfThreads = new System.Windows.Forms.Label();
            this._btnInputFileBrowse = new System.Windows.Forms.Button();
            this._btnOutputFileBrowse = new System.Windows.Forms.Button();
            this._lblOutputFile = new System.Windows.Forms.Label();
            this._lblGraphFile = new System.Windows.Forms.Label();
            this._btnGraphFileBrowse = new System.Windows.Forms.Button();
            this._lblSupplyFraction = new System.Windows.Forms.Label();
            this._ckbUseScaling = new System.Windows.Forms.CheckBox();
            this._btnRun = new System.Windows.Forms.Button();
            this._cbxFunction = new HexSimGUIUtils.DropDownEnumSelectorCtrl();
            this._tbxGraphFile = new System.Windows.Forms.TextBox();
            this._tbxInputFile = new System.Windows.Forms.TextBox();
            this._tbxOutputFile = new System.Windows.Forms.TextBox();
            this._nbxNoData = new HexSimGUIUtils.NumIntBox();
            this._nbxNumberOfThreads = new HexSimGUIUtils.NumIntBox();
            this._nbxSupplyFraction = new HexSimGUIUtils.NumDoubleBox();
            this._ckbUseNoDataValue = new System.Windows.Forms.CheckBox();
            this._nbxMaxDistance = new HexSimGUIUtils.NumDoubleBox();
            this._lblRandomMoveProbability = new System.Windows.Forms.Label();
            this._nbxRandomMoveProbability = new HexSimGUIUtils.NumDoubleBox();
            this._lblInputFile2 = new System.Windows.Forms.Label();
            this._tbxInputFile2 = new System.Windows.Forms.TextBox();
            this._btnInputFile2Browse = new System.Windows.Forms.Button();
            this._lblInputFileType = new System.Windows.Forms.Label();
            this._lblMaxDistance = new System.Windows.Forms.Label();
            this._vtt = new ValidationToolTip(this.components);
            this._tlp.SuspendLayout();
            this.SuspendLayout();
            // 
            // _tlp
            // 
            this._tlp.ColumnCount = 3;
            this._tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._tlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._tlp.Controls.Add(this._cbxInputFileType, 1, 4);
            this._tlp.Controls.Add(this._lblFunction, 0, 0);
            this._tlp.Controls.Add(this._lblInputFile, 0, 5);
            this._tlp.Controls.Add(this._lblNumberOfThreads, 0, 13);
            this._tlp.Controls.Add(this._btnInputFileBrowse, 2, 5);
            this._tlp.Controls.Add(this._btnOutputFileBrowse, 2, 9);
            this._tlp.Controls.Add(this._lblOutputFile, 0, 9);
            this._tlp.Controls.Add(this._lblGraphFile, 0, 2);
            this._tlp.Controls.Add(this._btnGraphFileBrowse, 2, 2);
            this._tlp.Controls.Add(this._lblSupplyFraction, 0, 14);
            this._tlp.Controls.Add(this._ckbUseScaling, 0, 11);
            this._tlp.Controls.Add(this._btnRun, 0, 17);
            this._tlp.Controls.Add(this._cbxFunction, 1, 0);
            this._tlp.Controls.Add(this._tbxGraphFile, 1, 2);
            this._tlp.Controls.Add(this._tbxInputFile, 1, 5);
            this._tlp.Controls.Add(this._tbxOutputFile, 1, 9);
            this._tlp.Controls.Add(this._nbxNoData, 1, 12);
            this._tlp.Controls.Add(this._nbxNumberOfThreads, 1, 13);
            this._tlp.Controls.Add(this._nbxSupplyFraction, 1, 14);
            this._tlp.Controls.Add(this._ckbUseNoDataValue, 0, 12);
            this._tlp.Controls.Add(this._nbxMaxDistance, 1, 7);
            this._tlp.Controls.Add(this._lblRandomMoveProbability, 0, 15);
            this._tlp.Controls.Add(this._nbxRandomMoveProbability, 1, 15);
            this._tlp.Controls.Add(this._lblInputFile2, 0, 6);
            this._tlp.Controls.Add(this._tbxInputFile2, 1, 6);
            this._tlp.Controls.Add(this._btnInputFile2Browse, 2, 6);
            this._tlp.Controls.Add(this._lblInputFileType, 0, 4);
            this._tlp.Controls.Add(this._lblMaxDistance, 0, 7);
            this._tlp.Dock = System.Windows.Forms.DockStyle.Fill;
            this._tlp.Location = new System.Drawing.Point(0, 0);
            this._tlp.Margin = new System.Windows.Forms.Padding(2);
            this._tlp.Name = "_tlp";
            this._tlp.RowCount = 18;
            this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 8F));
            this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 8F));
            this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 8F));
            this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 8F));
            this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._tlp.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tlp.Size = new System.Drawing.Size(384, 380);
            this._tlp.TabIndex = 1;
            // 
            // _cbxInputFileType
            // 
            this._cbxInputFileType.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this._cbxInputFileType.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this._cbxInputFileType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._cbxInputFileType.ForeColor = System.Drawing.SystemColors.WindowText;
            this._cbxInputFileType.FormattingEnabled = true;
            this._cbxInputFileType.Location = new System.Drawing.Point(104, 70);
            this._cbxInputFileType.Margin = new System.Windows.Forms.Padding(2);
            this._cbxInputFileType.Name = "_cbxInputFileType";
            this._cbxInputFileType.SelectionForeColor = System.Drawing.SystemColors.WindowText;
            this._cbxInputFileType.Size = new System.Drawing.Size(199, 21);
            this._cbxInputFileType.TabIndex = 2;
            // 
            // _lblFunction
            // 
            this._lblFunction.Anchor = System.Windows.Forms.AnchorStyles.Left; this._lblFunction.AutoSize = true;
            this._lblFunction.Location = new System.Drawing.Point(2, 6);
            this._lblFunction.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this._lblFunction.Name = "_lblFunction";
            this._lblFunction.Size = new System.Drawing.Size(48, 13);
            this._lblFunction.TabIndex = 21;
            this._lblFunction.Text = "Function";
            this._lblFunction.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _lblInputFile
            // 
            this._lblInputFile.Anchor = System.Windows.Forms.AnchorStyles.Left; this._lblInputFile.AutoSize = true;
            this._lblInputFile.Location = new System.Drawing.Point(2, 100);
            this._lblInputFile.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this._lblInputFile.Name = "_lblInputFile";
            this._lblInputFile.Size = new System.Drawing.Size(50, 13);
            this._lblInputFile.TabIndex = 17;
            this._lblInputFile.Text = "Input File";
            this._lblInputFile.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._lblInputFile.MouseEnter += new System.EventHandler(this.validation_MouseEnter);
            this._lblInputFile.MouseLeave += new System.EventHandler(this.validation_MouseLeave);
            // 
            // _lblNumberOfThreads
            // 
            this._lblNumberOfThreads.Anchor = System.Windows.Forms.AnchorStyles.Left; this._lblNumberOfThreads.AutoSize = true;
            this._lblNumberOfThreads.Location = new System.Drawing.Point(2, 272);
            this._lblNumberOfThreads.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this._lblNumberOfThreads.Name = "_lblNumberOfThreads";
            this._lblNumberOfThreads.Size = new System.Drawing.Size(98, 13);
            this._lblNumberOfThreads.TabIndex = 13;
            this._lblNumberOfThreads.Text = "Number of Threads";
            // 
            // _btnInputFileBrowse
            // 
            this._btnInputFileBrowse.Location = new System.Drawing.Point(307, 95);
            this._btnInputFileBrowse.Margin = new System.Windows.Forms.Padding(2);
            this._btnInputFileBrowse.Name = "_btnInputFileBrowse";
            this._btnInputFileBrowse.Size = new System.Drawing.Size(75, 23);
            this._btnInputFileBrowse.TabIndex = 3;
            this._btnInputFileBrowse.Text = "Browse";
            this._btnInputFileBrowse.UseVisualStyleBackColor = true;
            this._btnInputFileBrowse.Click += new System.EventHandler(this._btnInputFileBrowse_Click);
            // 
            // _btnOutputFileBrowse
            // 
            this._btnOutputFileBrowse.Location = new System.Drawing.Point(307, 183);
            this._btnOutputFileBrowse.Margin = new System.Windows.Forms.Padding(2);
            this._btnOutputFileBrowse.Name = "_btnOutputFileBrowse";
            this._btnOutputFileBrowse.Size = new System.Drawing.Size(75, 23);
            this._btnOutputFileBrowse.TabIndex = 6;
            this._btnOutputFileBrowse.Text = "Browse";
            this._btnOutputFileBrowse.UseVisualStyleBackColor = true;
            this._btnOutputFileBrowse.Click += new System.EventHandler(this._btnOutputFileBrowse_Click);
            // 
            // _lblOutputFile
            // 
            this._lblOutputFile.Anchor = System.Windows.Forms.AnchorStyles.Left; this._lblOutputFile.AutoSize = true;
            this._lblOutputFile.Location = new System.Drawing.Point(2, 188);
            this._lblOutputFile.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this._lblOutputFile.Name = "_lblOutputFile";
            this._lblOutputFile.Size = new System.Drawing.Size(58, 13);
            this._lblOutputFile.TabIndex = 15;
            this._lblOutputFile.Text = "Output File";
            this._lblOutputFile.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._lblOutputFile.MouseEnter += new System.EventHandler(this.validation_MouseEnter);
            this._lblOutputFile.MouseLeave += new System.EventHandler(this.validation_MouseLeave);
            // 
            // _lblGraphFile
            // 
            this._lblGraphFile.Anchor = System.Windows.Forms.AnchorStyles.Left; this._lblGraphFile.AutoSize = true;
            this._lblGraphFile.Location = new System.Drawing.Point(2, 40);
            this._lblGraphFile.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this._lblGraphFile.Name = "_lblGraphFile";
            this._lblGraphFile.Size = new System.Drawing.Size(55, 13);
            this._lblGraphFile.TabIndex = 19;
            this._lblGraphFile.Text = "Graph File";
            this._lblGraphFile.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._lblGraphFile.MouseEnter += new System.EventHandler(this.validation_MouseEnter);
            this._lblGraphFile.MouseLeave += new System.EventHandler(this.validation_MouseLeave);
            // 
            // _btnGraphFileBrowse
            // 
            this._btnGraphFileBrowse.Location = new System.Drawing.Point(307, 35);
            this._btnGraphFileBrowse.Margin = new System.Windows.Forms.Padding(2);
            this._btnGraphFileBrowse.Name = "_btnGraphFileBrowse";
            this._btnGraphFileBrowse.Size = new System.Drawing.Size(75, 23);
            this._btnGraphFileBrowse.TabIndex = 1;
            this._btnGraphFileBrowse.Text = "Browse";
            this._btnGraphFileBrowse.UseVisualStyleBackColor = true;
            this._btnGraphFileBrowse.Click += new System.EventHandler(this._btnGraphFileBrowse_Click);
            // 
            // _lblSupplyFraction
            // 
            this._lblSupplyFraction.Anchor = System.Windows.Forms.AnchorStyles.Left; this._lblSupplyFraction.AutoSize = true;
            this._lblSupplyFraction.Location = new System.Drawing.Point(2, 298);
            this._lblSupplyFraction.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this._lblSupplyFraction.Name = "_lblSupplyFraction";
            this._lblSupplyFraction.Size = new System.Drawing.Size(80, 13);
            this._lblSupplyFraction.TabIndex = 12;
            this._lblSupplyFraction.Text = "Supply Fraction";
            // 
            // _ckbUseScaling
            // 
            this._ckbUseScaling.Anchor = System.Windows.Forms.AnchorStyles.Left; this._ckbUseScaling.AutoSize = true;
            this._ckbUseScaling.Location = new System.Drawing.Point(3, 220);
            this._ckbUseScaling.Margin = new System.Windows.Forms.Padding(3, 4, 3, 3);
            this._ckbUseScaling.Name = "_ckbUseScaling";
            this._ckbUseScaling.Size = new System.Drawing.Size(83, 17);
            this._ckbUseScaling.TabIndex = 7;
            this._ckbUseScaling.Text = "Use Scaling";
            this._ckbUseScaling.UseVisualStyleBackColor = true;
            this._ckbUseScaling.Click += new System.EventHandler(this._ckbUseScaling_CheckedChanged);
            // 
            // _btnRun
            // 
            this._btnRun.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this._tlp.SetColumnSpan(this._btnRun, 3);
            this._btnRun.Location = new System.Drawing.Point(154, 355);
            this._btnRun.Margin = new System.Windows.Forms.Padding(2);
            this._btnRun.Name = "_btnRun";
            this._btnRun.Size = new System.Drawing.Size(75, 23);
            this._btnRun.TabIndex = 13;
            this._btnRun.Text = "Run";
            this._btnRun.UseVisualStyleBackColor = true;
            this._btnRun.Click += new System.EventHandler(this._btnRun_Click);
            // 
            // _cbxFunction
            // 
            this._cbxFunction.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this._cbxFunction.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this._cbxFunction.ForeColor = System.Drawing.SystemColors.WindowText;
            this._cbxFunction.FormattingEnabled = true;
            this._cbxFunction.Location = new System.Drawing.Point(104, 2);
            this._cbxFunction.Margin = new System.Windows.Forms.Padding(2);
            this._cbxFunction.Name = "_cbxFunction";
            this._cbxFunction.SelectionForeColor = System.Drawing.SystemColors.WindowText;
            this._cbxFunction.Size = new System.Drawing.Size(199, 21);
            this._cbxFunction.TabIndex = 0;
            this._cbxFunction.SelectedIndexChanged += new System.EventHandler(this._cbxFunction_SelectedValueChanged);
            this._cbxFunction.MouseEnter += new System.EventHandler(this.validation_MouseEnter);
            this._cbxFunction.MouseLeave += new System.EventHandler(this.validation_MouseLeave);
            // 
            // _tbxGraphFile
            // 
            this._tbxGraphFile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this._tbxGraphFile.Location = new System.Drawing.Point(104, 36);
            this._tbxGraphFile.Margin = new System.Windows.Forms.Padding(2);
            this._tbxGraphFile.Name = "_tbxGraphFile";
            this._tbxGraphFile.ReadOnly = true;
            this._tbxGraphFile.Size = new System.Drawing.Size(199, 20);
            this._tbxGraphFile.TabIndex = 20;
            this._tbxGraphFile.TabStop = false;
            // 
            // _tbxInputFile
            // 
            this._tbxInputFile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this._tbxInputFile.Location = new System.Drawing.Point(104, 96);
            this._tbxInputFile.Margin = new System.Windows.Forms.Padding(2);
            this._tbxInputFile.Name = "_tbxInputFile";
            this._tbxInputFile.ReadOnly = true;
            this._tbxInputFile.Size = new System.Drawing.Size(199, 20);
            this._tbxInputFile.TabIndex = 18;
            this._tbxInputFile.TabStop = false;
            // 
            // _tbxOutputFile
            // 
            this._tbxOutputFile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this._tbxOutputFile.Location = new System.Drawing.Point(104, 184);
            this._tbxOutputFile.Margin = new System.Windows.Forms.Padding(2);
            this._tbxOutputFile.Name = "_tbxOutputFile";
            this._tbxOutputFile.ReadOnly = true;
            this._tbxOutputFile.Size = new System.Drawing.Size(199, 20);
            this._tbxOutputFile.TabIndex = 16;
            this._tbxOutputFile.TabStop = false;
            // 
            // _nbxNoData
            // 
            this._nbxNoData.Location = new System.Drawing.Point(105, 243);
            this._nbxNoData.Name = "_nbxNoData";
            this._nbxNoData.Number = 0;
            this._nbxNoData.Size = new System.Drawing.Size(100, 20);
            this._nbxNoData.TabIndex = 9;
            this._nbxNoData.Text = "0";
            this._nbxNoData.MouseEnter += new System.EventHandler(this.validation_MouseEnter);
            this._nbxNoData.MouseLeave += new System.EventHandler(this.validation_MouseLeave);
            this._nbxNoData.Validated += new System.EventHandler(this._nbxNoData_Validated);
            // 
            // _nbxNumberOfThreads
            // 
            this._nbxNumberOfThreads.Location = new System.Drawing.Point(105, 269);
            this._nbxNumberOfThreads.Name = "_nbxNumberOfThreads";
            this._nbxNumberOfThreads.Number = 0;
            this._nbxNumberOfThreads.Size = new System.Drawing.Size(100, 20);
            this._nbxNumberOfThreads.TabIndex = 10;
            this._nbxNumberOfThreads.Text = "0";
            this._nbxNumberOfThreads.MouseEnter += new System.EventHandler(this.validation_MouseEnter);
            this._nbxNumberOfThreads.MouseLeave += new System.EventHandler(this.validation_MouseLeave);
            this._nbxNumberOfThreads.Validated += new System.EventHandler(this._nbxNumberOfThreads_Validated);
            // 
            // _nbxSupplyFraction
            // 
            this._nbxSupplyFraction.AutoFormat = false;
            this._nbxSupplyFraction.Decimals = 4;
            this._nbxSupplyFraction.Location = new System.Drawing.Point(105, 295);
            this._nbxSupplyFraction.Name = "_nbxSupplyFraction";
            this._nbxSupplyFraction.Number = 0;
            this._nbxSupplyFraction.Size = new System.Drawing.Size(100, 20);
            this._nbxSupplyFraction.TabIndex = 11;
            this._nbxSupplyFraction.Text = "0.0000";
            this._nbxSupplyFraction.MouseEnter += new System.EventHandler(this.validation_MouseEnter);
            this._nbxSupplyFraction.MouseLeave += new System.EventHandler(this.validation_MouseLeave);
            this._nbxSupplyFraction.Validated += new System.EventHandler(this._nbxSupplyFraction_Validated);
            // 
            // _ckbUseNoDataValue
            // 
            this._ckbUseNoDataValue.Anchor = System.Windows.Forms.AnchorStyles.Left; this._ckbUseNoDataValue.AutoSize = true;
            this._ckbUseNoDataValue.Location = new System.Drawing.Point(3, 245);
            this._ckbUseNoDataValue.Margin = new System.Windows.Forms.Padding(3, 4, 3, 3);
            this._ckbUseNoDataValue.Name = "_ckbUseNoDataValue";
            this._ckbUseNoDataValue.Size = new System.Drawing.Size(96, 17);
            this._ckbUseNoDataValue.TabIndex = 8;
            this._ckbUseNoDataValue.Text = "No Data Value";
            this._ckbUseNoDataValue.UseVisualStyleBackColor = true;
            this._ckbUseNoDataValue.Click += new System.EventHandler(this._ckbUseNoDataValue_CheckedChanged);
            // 
            // _nbxMaxDistance
            // 
            this._nbxMaxDistance.AutoFormat = false;
            this._nbxMaxDistance.Decimals = 4;
            this._nbxMaxDistance.Location = new System.Drawing.Point(105, 150);
            this._nbxMaxDistance.Name = "_nbxMaxDistance";
            this._nbxMaxDistance.Number = 0;
            this._nbxMaxDistance.Size = new System.Drawing.Size(100, 20);
            this._nbxMaxDistance.TabIndex = 5;
            this._nbxMaxDistance.Text = "0.0000";
            this._nbxMaxDistance.MouseEnter += new System.EventHandler(this.validation_MouseEnter);
            this._nbxMaxDistance.MouseLeave += new System.EventHandler(this.validation_MouseLeave);
            this._nbxMaxDistance.Validated += new System.EventHandler(this._nbxMaxDistance_Validated);
            // 
            // _lblRandomMoveProbability
            // 
            this._lblRandomMoveProbability.Anchor = System.Windows.Forms.AnchorStyles.Left; this._lblRandomMoveProbability.AutoSize = true;
            this._lblRandomMoveProbability.Location = new System.Drawing.Point(3, 324);
            this._lblRandomMoveProbability.Name = "_lblRandomMoveProbability";
            this._lblRandomMoveProbability.Size = new System.Drawing.Size(55, 13);
            this._lblRandomMoveProbability.TabIndex = 22;
            this._lblRandomMoveProbability.Text = "Probability";
            this._lblRandomMoveProbability.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _nbxRandomMoveProbability
            // 
            this._nbxRandomMoveProbability.Anchor = System.Windows.Forms.AnchorStyles.Left; this._nbxRandomMoveProbability.AutoFormat = false;
            this._nbxRandomMoveProbability.Decimals = 4;
            this._nbxRandomMoveProbability.Location = new System.Drawing.Point(105, 321);
            this._nbxRandomMoveProbability.Name = "_nbxRandomMoveProbability";
            this._nbxRandomMoveProbability.Number = 0;
            this._nbxRandomMoveProbability.Size = new System.Drawing.Size(100, 20);
            this._nbxRandomMoveProbability.TabIndex = 12;
            this._nbxRandomMoveProbability.Text = "0.0000";
            this._nbxRandomMoveProbability.MouseEnter += new System.EventHandler(this.validation_MouseEnter);
            this._nbxRandomMoveProbability.MouseLeave += new System.EventHandler(this.validation_MouseLeave);
            this._nbxRandomMoveProbability.Validated += new System.EventHandler(this._nbxRandomMoveProbability_Validated);
            // 
            // _lblInputFile2
            // 
            this._lblInputFile2.Anchor = System.Windows.Forms.AnchorStyles.Left; this._lblInputFile2.AutoSize = true;
            this._lblInputFile2.Location = new System.Drawing.Point(3, 127);
            this._lblInputFile2.Name = "_lblInputFile2";
            this._lblInputFile2.Size = new System.Drawing.Size(59, 13);
            this._lblInputFile2.TabIndex = 24;
            this._lblInputFile2.Text = "Input File 2";
            this._lblInputFile2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._lblInputFile2.MouseEnter += new System.EventHandler(this.validation_MouseEnter);
            this._lblInputFile2.MouseLeave += new System.EventHandler(this.validation_MouseLeave);
            // 
            // _tbxInputFile2
            // 
            this._tbxInputFile2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this._tbxInputFile2.Location = new System.Drawing.Point(104, 123);
            this._tbxInputFile2.Margin = new System.Windows.Forms.Padding(2);
            this._tbxInputFile2.Name = "_tbxInputFile2";
            this._tbxInputFile2.ReadOnly = true;
            this._tbxInputFile2.Size = new System.Drawing.Size(199, 20);
            this._tbxInputFile2.TabIndex = 25;
            this._tbxInputFile2.TabStop = false;
            // 
            // _btnInputFile2Browse
            // 
            this._btnInputFile2Browse.Location = new System.Drawing.Point(307, 122);
            this._btnInputFile2Browse.Margin = new System.Windows.Forms.Padding(2);
            this._btnInputFile2Browse.Name = "_btnInputFile2Browse";
            this._btnInputFile2Browse.Size = new System.Drawing.Size(75, 23);
            this._btnInputFile2Browse.TabIndex = 4;
            this._btnInputFile2Browse.Text = "Browse";
            this._btnInputFile2Browse.UseVisualStyleBackColor = true;
            this._btnInputFile2Browse.Click += new System.EventHandler(this._btnInputFile2Browse_Click);
            // 
            // _lblInputFileType
            // 
            this._lblInputFileType.Anchor = System.Windows.Forms.AnchorStyles.Left; this._lblInputFileType.AutoSize = true;
            this._lblInputFileType.Location = new System.Drawing.Point(3, 74);
            this._lblInputFileType.Name = "_lblInputFileType";
            this._lblInputFileType.Size = new System.Drawing.Size(88, 13);
            this._lblInputFileType.TabIndex = 28;
            this._lblInputFileType.Text = "Input File(s) Type";
            this._lblInputFileType.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _lblMaxDistance
            // 
            this._lblMaxDistance.Anchor = System.Windows.Forms.AnchorStyles.Left; this._lblMaxDistance.AutoSize = true;
            this._lblMaxDistance.Location = new System.Drawing.Point(3, 153);
            this._lblMaxDistance.Name = "_lblMaxDistance";
            this._lblMaxDistance.Size = new System.Drawing.Size(96, 13);
            this._lblMaxDistance.TabIndex = 29;
            this._lblMaxDistance.Text = "Maximum Distance";
            // 
            // _vtt
            // 
            this._vtt.Active = false;
            this._vtt.AutomaticDelay = 200;
            this._vtt.AutoPopDelay = 2000;
            this._vtt.InitialDelay = 200;
            this._vtt.ReshowDelay = 40;
            this._vtt.ToolTipIcon = System.Windows.Forms.ToolTipIcon.Error;
            this._vtt.ToolTipTitle = "Invalid Data";
            // 
            // CatFileCtrl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this._tlp);
            this.Name = "CatFileCtrl";
            this.Size = new System.Drawing.Size(384, 380);
            this._tlp.ResumeLayout(false);
            this._tlp.PerformLayout();
            this.ResumeLayout(false);

        }
		#endregion

        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Holds per-control validation messages set through SetValidation and is shown on hover by
        /// validation_MouseEnter.
        /// </summary>
        private ValidationToolTip _vtt;
        private System.Windows.Forms.TableLayoutPanel _tlp;
        private System.Windows.Forms.Label _lblFunction;
        private System.Windows.Forms.Label _lblInputFile;
        private System.Windows.Forms.Label _lblNumberOfThreads;
        private System.Windows.Forms.Button _btnInputFileBrowse;
        private System.Windows.Forms.Button _btnOutputFileBrowse;
        private System.Windows.Forms.Label _lblOutputFile;
        private System.Windows.Forms.Label _lblGraphFile;
        private System.Windows.Forms.Button _btnGraphFileBrowse;
        private System.Windows.Forms.Label _lblSupplyFraction;
        private System.Windows.Forms.CheckBox _ckbUseScaling;
        private System.Windows.Forms.Button _btnRun;
        /// <summary>
        /// Enum-backed selector. GetSelectionValue returns the chosen functions value, and the
        /// constructor removes unavailable members from it.
        /// </summary>
        private HexSimGUIUtils.DropDownEnumSelectorCtrl _cbxFunction;
        private System.Windows.Forms.TextBox _tbxGraphFile;
        private System.Windows.Forms.TextBox _tbxInputFile;
        private System.Windows.Forms.TextBox _tbxOutputFile;
        /// <summary>
        /// Integer box whose Number is copied into _NODATA on validation. It is enabled only while
        /// the No Data checkbox is checked.
        /// </summary>
        private HexSimGUIUtils.NumIntBox _nbxNoData;
        private HexSimGUIUtils.NumIntBox _nbxNumberOfThreads;
        private HexSimGUIUtils.NumDoubleBox _nbxSupplyFraction;
        private HexSimGUIUtils.NumDoubleBox _nbxMaxDistance;
        private System.Windows.Forms.CheckBox _ckbUseNoDataValue;
        private System.Windows.Forms.Label _lblRandomMoveProbability;
        private HexSimGUIUtils.NumDoubleBox _nbxRandomMoveProbability;
        private System.Windows.Forms.Label _lblInputFile2;
        private System.Windows.Forms.TextBox _tbxInputFile2;
        private System.Windows.Forms.Button _btnInputFile2Browse;
        /// <summary>
        /// Enum-backed selector for InputFileType, filled in the constructor and set from
        /// _inputSelection in OnLoad.
        /// </summary>
        private HexSimGUIUtils.DropDownEnumSelectorCtrl _cbxInputFileType;
        private System.Windows.Forms.Label _lblInputFileType;
        private System.Windows.Forms.Label _lblMaxDistance;
	}
}
