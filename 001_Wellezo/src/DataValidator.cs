using System;
using System.Collections.Generic;

/// <summary>
/// <para>The base type for validating proto data fields of an instance.</para>
/// This attribute is intended to be extended for more specific validation.
/// It is expected that implementers will override both the Test and TestContainer member funcitons.
/// 
/// @Tags Validation
/// </summary>
[AttributeUsage(AttributeTargets.All)]
public class DataValidatorAttribute : Attribute
{
	/// <summary>
	/// Holds the result currently being built while this validator runs.
	/// </summary>
	private DataValidatorTestResult _currentResult = null;
	public DataValidatorProblemSeverity Severity;
	public bool Required;
	/// <summary>
	/// Validators that take no arguments leave Severity and Required at their defaults of zero and
	/// false.
	/// </summary>
	public DataValidatorAttribute()
	{

	}

	public DataValidatorAttribute(DataValidatorProblemSeverity severity, bool required)
	{

	}
}

/// <summary>
/// The location and identity of the field being validated. Error messages are built from it, and
/// ActiveContext uses the scope names for filtering.
/// </summary>
public class DataValidationContext
{
	//Where the json file the data we are validating is stored
	public string ProtoJsonFilePath { get; private set; }

	//ProtoData that we are validating
	//primarily used for printing out errors
	public ProtoData ProtoDataContext { get; private set; }

	//Proto contract we are validating
	public object ProtoContractContext { get; private set; }

	//String name of proto contract we are validating
	//primarily used for printing out errors
	public string ProtoContractName { get; private set; }

	//Name of field we are validating
	public string ValidationTargetName { get; private set; }

	//Proto ID of whatever we may be validating (may be null)
	public string ProtoId { get { return ProtoDataContext == null ? null : ProtoDataContext.id; } }
	public string ProtoIdScopeName { get; private set; }
	public string ValidationTargetScopeName { get; private set; }

	/// <summary>
	/// Both scope names default to the empty string, not null. An empty ProtoIdScopeName matches no
	/// "Event000" check.
	/// </summary>
	public DataValidationContext(string jsonFilePath, string targetName, string protoContractName, object protoContractContext, ProtoData protoDataContext, string protoIdScopeName = "", string targetScopeName = "")
	{
		this.ProtoJsonFilePath = jsonFilePath;
		this.ProtoContractContext = protoContractContext;
		this.ProtoDataContext = protoDataContext;
		this.ValidationTargetName = targetName;
		this.ProtoContractName = protoContractName;
		this.ProtoIdScopeName = protoIdScopeName;
		this.ValidationTargetScopeName = targetScopeName;
	}
}

/// <summary>
/// Collects the outcome of one validator on one field. Its lists stay null until the first entry is
/// added.
/// </summary>
public class DataValidatorTestResult
{
	public DataValidationContext Context;

	/// <summary>
	/// Passing a null attribute throws here, because its type name is read straight away.
	/// </summary>
	public DataValidatorTestResult(DataValidationContext context, DataValidatorAttribute attribute)
	{
		this.Context = context;

		this.ValidationAttribute = attribute;
		this.ValidationAttributeName = attribute.GetType().Name;

		this.NumAsserts = 0;
		this.NumSuccess = 0;

		this.Failures = null;
		this.Errors = null;
		this.Warnings = null;
	}

	//The attribute (validator) we are testing with
	//it should be the one owned by the accompanied validation target
	public DataValidatorAttribute ValidationAttribute { get; private set; }

	//Name of the validation attribute
	public string ValidationAttributeName { get; private set; }

	//Number of asserts performed
	public int NumAsserts { get; private set; }

	//Number of successful asserts
	public int NumSuccess { get; private set; }

	//Number of failed asserts
	public int NumFailures { get { return Failures == null ? 0 : Failures.Count; } }

	//Number of errors occurred during validation
	//Errors will cause the current validation package to error out in terms of continued validation.
	public int NumErrors { get { return Errors == null ? 0 : Errors.Count; } }

	//Number of warnings that occurred during validation
	//Warnings will not stop the rest of the validation attributes from being tested.
	public int NumWarnings { get { return Warnings == null ? 0 : Warnings.Count; } }

	//List of Failures from test
	public List<string> Failures { get; private set; }

	//List of Errors from test
	public List<string> Errors { get; private set; }

	//List of Warnings from test
	public List<string> Warnings { get; private set; }

	//Success if there are no fails, erros, or warnings
	public bool IsSuccess { get { return this.NumFailures == 0 && this.NumErrors == 0 && this.NumWarnings == 0; } }

	/// <summary>
	/// Test wrapper
	/// </summary>
	/// <param name="assert"></param>
	/// <param name="messageIfFalse"></param>
	/// <param name="isWarning"></param>
	public void TrackAssert(bool assert, string messageIfFalse, bool isWarning = false)
	{
		// Every call counts as an assert, so NumAsserts always equals NumSuccess plus the failed
		// and warned asserts. Example: three calls with one failure and one warning give 3 = 1 + 1
		// + 1.
		NumAsserts += 1;

		if (assert)
		{
			NumSuccess += 1;

			return;
		}

		// A failed assert marked as a warning goes only to Warnings and never to Failures. Even
		// so, it still makes IsSuccess false.
		if (isWarning)
		{
			if (Warnings == null)
				Warnings = new List<string>();

			Warnings.Add(messageIfFalse);

			return;
		}

		if (Failures == null)
			Failures = new List<string>();

		Failures.Add(messageIfFalse);
	}

	/// <summary>
	/// Track an error
	/// </summary>
	/// <param name="message"></param>
	public void TrackError(string message)
	{
		// Errors are not counted in NumAsserts. They are tracked apart from the assert tally.
		if (Errors == null)
			Errors = new List<string>();

		Errors.Add(message);
	}

	public void TrackWarning(string message)
	{
		if (Warnings == null)
			Warnings = new List<string>();

		Warnings.Add(message);
	}
}
