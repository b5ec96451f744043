using System.Collections.Generic;

namespace HexSimGUIUtils
{
/// <summary>
/// A data structure to easily transport the report parameters from the report form to the executing object.
/// </summary>
public class ReportParams {

    /// <summary>
    /// The type of report to run.
    /// </summary>
    ReportMode _type;

    /// <summary>
    /// A flag indicating the starting and ending steps should be used.
    /// </summary>
    bool _useStepRange;

    /// <summary>
    /// An alternate startOnly flag.
    /// </summary>
    bool _startOnly;

    /// <summary>
    /// The starting step to be include in the report.
    /// </summary>
    int _startStep;

    /// <summary>
    /// The ending step to be include in the report.
    /// </summary>
    int _stopStep;

    /// <summary>
    /// The name of the Population to report on.
    /// </summary>
    string _popName;

    /// <summary>
    /// The list of selected Trait names to report on.
    /// </summary>
    List<string> _traits;

    /// <summary>
    /// A flag used by the Vitals report  to switch between displaying total counts with 
    /// averages or frequencies with averages.
    /// </summary>
    bool _outputRawCounts;

    /// <summary>
    /// The fully qualified path+name to the output file.
    /// </summary>
    string _logFile;

    /// <summary>
    /// Read-only property for field
    /// </summary>
    public bool UseStepRange{get {return _useStepRange;}}
    /// <summary>
    /// Read-only property for field
    /// </summary>
    public bool StartOnly {get {return _startOnly;}}
    /// <summary>
    /// Read-only property for field
    /// </summary>
    public ReportMode SelectedReport {get {return _type;}}
    /// <summary>
    /// Read-only property for field
    /// </summary>
    public int StartStep {get {return _startStep;}}
    /// <summary>
    /// Read-only property for field
    /// </summary>
    public int StopStep {get {return _stopStep;}}
    /// <summary>
    /// Read-only property for field
    /// </summary>
    public string PopulationName {get {return _popName;}}
    /// <summary>
    /// Read-only property for field
    /// </summary>
    public List<string> SelectedTraits {get {return _traits;}}
    /// <summary>
    /// Read-only property for field
    /// </summary>
    public bool OutputRawCounts {get {return _outputRawCounts;}}
    /// <summary>
    /// Read-only property for field
    /// </summary>
    public string LogFileFullName {get {return _logFile;}}


    /// <summary>
    /// Initialize a new ReportParam configuration.
    /// </summary>
    /// <param name="type">the report mode that is being initialized</param>
    /// <param name="useStepRange">flag if a step range should be used or not</param>
    /// <param name="startOnly">alternate option for the range option</param>
    /// <param name="startStep">the starting step</param>
    /// <param name="stopStep">the ending step</param>
    /// <param name="popName">the name of the selected population</param>
    /// <param name="traits">the name list of the selected traits</param>
    /// <param name="outputRawCounts">flag to output raw counts instead of frequencies for vitals</param>
    /// <param name="logFile">the name of the output file</param>
    public ReportParams(ReportMode type, bool useStepRange, bool startOnly, int startStep, 
        int stopStep, string popName, List<string> traits, bool outputRawCounts, string logFile)
    {
        // The values are fixed at construction because every property is read-only, so changing a
        // setting means building a new instance.
        _type = type;
        // The shown code does not check whether startStep is less than or equal to stopStep, or
        // whether either step is used when this flag is false.
        _useStepRange = useStepRange;
        // No check ties startOnly to useStepRange, so both flags can be true together and the
        // report runner decides which one wins.
        _startOnly = startOnly;
        _startStep = startStep;
        _stopStep = stopStep;
        _popName = popName;
        // The list reference is stored as it was passed, so later changes to the caller's list
        // appear through SelectedTraits; a null list is kept as null.
        _traits = traits;
        // Per the field comment, this flag only matters for the Vitals report; other report modes
        // carry it along unused.
        _outputRawCounts = outputRawCounts;
        // The log file path is stored without validation, so an empty or null name reaches the
        // report runner unchanged.
        _logFile = logFile;
    }//end constructor

}//end class
}//end namespace
