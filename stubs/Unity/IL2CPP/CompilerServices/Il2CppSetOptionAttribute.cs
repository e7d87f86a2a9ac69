// Stand-in for the attribute Unity hands out for projects to copy beside Option (src/Unity/IL2CPP): it tells the
// IL2CPP compiler to leave out some checks; this build has no IL2CPP, so it only carries the option.
using System;

namespace Unity.IL2CPP.CompilerServices
{
	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Method | AttributeTargets.Property, Inherited = false, AllowMultiple = true)]
	public class Il2CppSetOptionAttribute : Attribute
	{
		public Option Option { get; private set; }
		public object Value { get; private set; }
		public Il2CppSetOptionAttribute(Option option, object value) { Option = option; Value = value; }
	}
}
