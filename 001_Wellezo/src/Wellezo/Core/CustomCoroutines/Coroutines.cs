using UnityEngine;

namespace Wellezo.Core.CustomCoroutines
{
	/// <summary>The component on the SDK's object that its coroutines run on.</summary>
	public class Coroutines : MonoBehaviour
	{
	}
}
