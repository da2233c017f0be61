/*
 * Cell that decides from an index and data object whether it applies.
 */
using UnityEngine;

public interface IChoosableCell
{
	bool DoesApply(int index, object data);
}
