/// <summary>
/// Attributes for proto classes and fields: one flags a class to skip override code generation, one
/// carries a tooltip string, and ProtoValidate subclasses expose Eval to test a field value.
/// </summary>
[System.AttributeUsage(System.AttributeTargets.Class)]
public class ProtoSkipOverrideCodeGenAttribute : System.Attribute
{
	public ProtoSkipOverrideCodeGenAttribute()
	{
	}
}

[System.AttributeUsage(System.AttributeTargets.Field)]
public class ProtoTooltipDescription : System.Attribute
{
	public ProtoTooltipDescription(string desc)
	{
		this.description = desc;
	}

	public string description;
}

[System.AttributeUsage(System.AttributeTargets.Field, Inherited = false, AllowMultiple = true)]
public abstract class ProtoValidate : System.Attribute
{
	public abstract bool Eval(object o);
}

[System.AttributeUsage(System.AttributeTargets.Field, Inherited = false, AllowMultiple = true)]
public class ProtoValidateNonNegativeInt32 : ProtoValidate
{
	public ProtoValidateNonNegativeInt32()
	{
	}

	public override bool Eval(object o)
	{
		// Unboxes to int, so o must be a boxed Int32; zero passes.
		return (int)o >= 0;
	}
}
