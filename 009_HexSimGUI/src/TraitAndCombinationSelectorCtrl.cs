namespace HexSimGUI
{
    /// <summary>
    /// The event editors' trait stratification page: the traits to stratify by and a value per
    /// trait combination.
    /// </summary>
    public class TraitAndCombinationSelectorCtrl : HexSimDomain.TraitStratifiedDataAllCombosCtrl
    {
    }
}
