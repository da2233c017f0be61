/// <summary>
/// The gloom vacuum, the tool a polluted plot is cleared with: it opens through the board's tool
/// controller (Instance and ToolUI are that controller's).
/// </summary>
public class GloomVacuumController : ToolInteractController
{
}
