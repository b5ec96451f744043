/*
 * The logging switches, each with Description text for display. logCensus is pinned to 0 and every
 * later member follows consecutively, so a member's numeric value depends only on its position.
 * Adding a member anywhere but the end renumbers every member after it, which changes any numeric
 * value already stored or compared.
 */
using System;
using System.ComponentModel; // Used for enum descriptions

namespace HexSimDomain {
  public enum LogParams {
    [Description("Log Census Data")]
    logCensus = 0,
    [Description("Log Census Genomes")]
    logCensusGenomes,
    [Description("Log Dispersal")]
    logDispersal,
    [Description("Log Dispersal Deaths")]
    logDispersalDeaths,
    /// <summary>
    /// The display text here speaks of barrier encounters, not dispersal.
    /// </summary>
    [Description("Log Barrier Encounters")]
    logDispersalBarriers,
    [Description("Log Exploration Deaths")]
    logExplorationDeaths,
    [Description("Log Exploration Path")]
    logExplorationPath,
    [Description("Log Exploration Range")]
    logExplorationRange,
    [Description("Log Floater Creation")]
    logFloaterCreation,
    [Description("Log Group Affinities")]
    logGroupAffinity,
    [Description("Log Interaction Deaths")]
    logInteractionDeaths,
    [Description("Log Plant Dynamics Germinations")]
    logPlantDynamicsGerminations,
    [Description("Log Plant Dynamics Genetics")]
    logPlantDynamicsGenetics,
    [Description("Log Plant Dynamics Pollen")]
    logPlantDynamicsPollen,
    [Description("Log Range Dynamics Deaths")]
    logRangeDynamicsDeaths,
    [Description("Log Range Dynamics Range")]
    logRangeDynamicsRange,
    [Description("Log Range Colors")]
    logRangeColor,
    [Description("Log Reproduction Births")]
    logReproductionBirths,
    [Description("Log Reproduction Fecundity")]
    logReproductionFecundity,
    [Description("Log Reproduction Genetics")]
    logReproductionGenetics,
    [Description("Log Spatial Affinity")]
    logSpatialAffinity,
    [Description("Log Survival")]
    logSurvival,
    [Description("Log Survival Deaths")]
    logSurvivalDeaths,
    [Description("Log Mutations")]
    logMutations,
    [Description("Log Stream Network Move")]
    logNetworkMove,
    [Description("Log Individual Clone")]
    logClone,
    [Description("Log Propagation Births")]
    logPropagationBirths,
    [Description("Log Propagation Fecundity")]
    logPropagationFecundity,
    [Description("Log Propagation Genetics")]
    logPropagationGenetics,
    /// <summary>
    /// This is the last of the 30 members; counting from logCensus at 0, its value is 29.
    /// </summary>
    [Description("Log Network Reproduction")]
    logNetworkReproduction
  }
}
