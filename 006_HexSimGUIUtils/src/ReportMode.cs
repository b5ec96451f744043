namespace HexSimGUIUtils
{
  /// <summary>
  /// An enumeration to easily map between the report names and type, so that the corresponding
  /// _optionsPanel.Text property can be set from XML.
  /// </summary>
  public enum ReportMode
  {
    /// <summary>
    /// The Description text is the display name; unspecified = 0 makes it the default value of an
    /// uninitialised ReportMode field.
    /// </summary>
    [System.ComponentModel.Description(">>> Unspecified <<<")] unspecified = 0,
    [System.ComponentModel.Description("Births")] births,
    [System.ComponentModel.Description("Deaths")] deaths,
    [System.ComponentModel.Description("Germinations")] germinations,
    [System.ComponentModel.Description("Pollen Counts")] pollen,
    [System.ComponentModel.Description("Sample")] sample,
    [System.ComponentModel.Description("Vitals")] vitals,
    [System.ComponentModel.Description("Barriers")] barriers,
    [System.ComponentModel.Description("Movement")] movement,
    [System.ComponentModel.Description("Displacement")] displacement,
    [System.ComponentModel.Description("Dispersal Steps")] dispersalSteps,
    [System.ComponentModel.Description("Dispersal Paths")] dispersalPaths,
    [System.ComponentModel.Description("Ranges")] ranges,
    [System.ComponentModel.Description("Genetics")] genetics,
    [System.ComponentModel.Description("Genepop Input")] genepop,
    [System.ComponentModel.Description("Geneland Input")] geneland,
    [System.ComponentModel.Description("Arlequin Input")] arlequin,
    [System.ComponentModel.Description("Structure Input")] structure,
    [System.ComponentModel.Description("Interactions")] interactions,
    /// <summary>
    /// The member name matrices differs from its display text "Stochasticity", so a lookup by
    /// display name and a lookup by member name give different strings.
    /// </summary>
    [System.ComponentModel.Description("Stochasticity")] matrices,
    [System.ComponentModel.Description("Productivity")] productivity,
    /// <summary>
    /// Members after unspecified are numbered implicitly, so inserting or reordering entries shifts
    /// every later numeric value; only names should be persisted.
    /// </summary>
    [System.ComponentModel.Description("Projection Matrix")] projectionMatrix
  }//end enum

  /// <summary>
  /// An enumeration to easily map between the report names and type, so that the corresponding
  /// _optionsPanel.Text property can be set from XML.
  /// </summary>
  public enum StreamReportMode
  {
    /// <summary>
    /// unspecified = 0 is the default value of a StreamReportMode field, as in ReportMode.
    /// </summary>
    [System.ComponentModel.Description(">>> Unspecified <<<")] unspecified = 0,
    [System.ComponentModel.Description("Full Census")] fullcensus,
    [System.ComponentModel.Description("Traits Per Reach")] traitsperreach,
    [System.ComponentModel.Description("Fish Per Reach")] fishperreach,
    /// <summary>
    /// These values are numbered independently of ReportMode, so the same integer means different
    /// reports in the two enums.
    /// </summary>
    [System.ComponentModel.Description("Lifecycle")] lifecycle
  }//end enum

}//end namespace
