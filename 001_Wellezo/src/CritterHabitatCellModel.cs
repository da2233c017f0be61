/// <summary>
/// Pairs one habitat prototype with a selected flag, stored exactly as passed.
/// </summary>
public class CritterHabitatCellModel
{
    public ProtoCritterHabitat habitat;
    public bool selected;

    public CritterHabitatCellModel(ProtoCritterHabitat inHabitat, bool inSelected)
    {
        habitat = inHabitat;
        selected = inSelected;
    }
}
