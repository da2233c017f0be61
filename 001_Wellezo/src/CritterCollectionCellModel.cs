/// <summary>
/// Holds one critter, its habitat and a selected flag, assigned unchanged by the constructor.
/// </summary>
public class CritterCollectionCellModel
{
    public ProtoCritter critter;
    public CritterHabitat habitat;
    public bool selected;

    public CritterCollectionCellModel(ProtoCritter inCritter, CritterHabitat inHabitat, bool inSelected)
    {
        critter = inCritter;
        habitat = inHabitat;
        selected = inSelected;
    }
}
