/// <summary>
/// Pairs MOTD proto data with the main dialog that displays it.
/// </summary>
public interface IMotdData 
{
	ProtoMotd MotdData {
		get;
		set;
	}
	MotdMainDialog MotdMainDialog {
		get;
		set;
	}
}
