/*
 * Validator reporting failed assertions and checking a proto id against a type.
 */
using System;

public interface IActionValidator
{
	void AssertMsg(bool assertion, string message);
	bool IsProtoId(string protoId, Type type);
}
