/// <summary>
/// Exposes main and alternate visual names, each with a UI variant, plus an expression for the
/// alternate.
/// </summary>
public interface IProtoVisual {
	string visual { get; set; }
	string visualUI { get; set; }
	string altVisual { get; set; }
	string altVisualUI { get; set; }
	ProtoExpression altVisualExpression { get; set; }
}
