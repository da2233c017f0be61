/*
 * Validation attribute implementing IActionValidator; its IsProtoId checks a string id against the
 * proto database and an optional expected type.
 */
using System;

/// <summary>
/// @Tags Validation
/// </summary>
public class ProtoActionValidator : DataValidatorAttribute, IActionValidator
{
	public ProtoActionValidator()
	{
	}

	public void AssertMsg(bool assertion, string msg)
	{
	}

	/// <summary>
	/// When an entry is found, a null dataType accepts it as is; otherwise the entry must be
	/// dataType or derive from it.
	/// </summary>
	public bool IsProtoId(string id, Type dataType)
	{
		bool protoId = false;
			
		if (!string.IsNullOrEmpty(id))
		{
			var prodDataRet = SVProtoDatabase.GetDataByID(id);

			if (prodDataRet != null)
			{
				if (dataType != null)
				{
					if (dataType.IsAssignableFrom(prodDataRet.GetType()))
					{
						protoId = true;
					}
				}
				else
				{
					protoId = true;
				}
			}
			else
			{
				// MIGRATION - HACKFIX
				protoId = true;
			}
		}
		else
		{
			// Empty ref is acceptable
			protoId = true;
		}

		return protoId;
	}

}
