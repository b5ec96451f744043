using System.Collections.Generic;

namespace HexSimGUIUtils
{
/// <summary>
/// A data structure to easily transport the report parameters from the report form to the executing object.
/// </summary>
public class StreamReportParams {

    /// <summary>
    /// The type of report to run.
    /// </summary>
    StreamReportMode _type;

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
    public StreamReportMode SelectedReport {get {return _type;}}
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
    /// Initialize a new StreamReportParam configuration.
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
    public StreamReportParams(StreamReportMode type, bool useStepRange, bool startOnly, int startStep, 
        int stopStep, string popName, List<string> traits, bool outputRawCounts, string logFile)
    {
        // This class mirrors ReportParams field for field but is keyed by StreamReportMode, so a
        // change to one class usually needs the same change in the other.
        _type = type;
        _useStepRange = useStepRange;
        // startOnly and useStepRange are accepted independently, so callers may pass both as true
        // and the consumer resolves the conflict.
        _startOnly = startOnly;
        // Neither the ordering of startStep and stopStep nor their sign is checked here.
        _startStep = startStep;
        _stopStep = stopStep;
        _popName = popName;
        // The caller's list is held by reference, not copied, so later edits to it show through
        // SelectedTraits and a null list stays null.
        _traits = traits;
        // The raw-counts flag is described as a Vitals option, yet StreamReportMode has no vitals
        // entry.
        _outputRawCounts = outputRawCounts;
        // The output path is kept exactly as given, without validation.
        _logFile = logFile;
    }//end constructor

}//end class
}//end namespace
