/// <summary>
/// The gloom vacuum, the tool a polluted plot is cleared with: it opens through the board's tool
/// controller (Instance and ToolUI are that controller's) when the plot whose pollution is
/// highlighted is tapped.
/// </summary>
public class GloomVacuumController : ToolInteractController
{
	/// <summary>The vacuum's tool, as the window and the plot's delegate know it.</summary>
	public const string ToolItem = "gloom_vacuum";
}
