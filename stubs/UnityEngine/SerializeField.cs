// Engine stand-in for SerializeField: a private field that Instantiate copies like a public one.
using System;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute
	{
	}
}
