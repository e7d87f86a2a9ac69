// Part of the UnityEngine stand-in (the engine can't be had here): events with listeners, called for real.
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction<T0>(T0 arg0);
	public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

	public class UnityEvent<T0>
	{
		readonly List<UnityAction<T0>> listeners_ = new List<UnityAction<T0>>();
		public void AddListener(UnityAction<T0> call) { listeners_.Add(call); }
		/// <summary>
		/// Removes only the first match here, while Unity's RemoveListener drops every listener
		/// added with this delegate.
		/// </summary>
		public void RemoveListener(UnityAction<T0> call) { listeners_.Remove(call); }
		public void RemoveAllListeners() { listeners_.Clear(); }
		public void Invoke(T0 arg0) { foreach (UnityAction<T0> call in listeners_.ToArray()) call(arg0); }
	}

	public class UnityEvent<T0, T1>
	{
		readonly List<UnityAction<T0, T1>> listeners_ = new List<UnityAction<T0, T1>>();
		public void AddListener(UnityAction<T0, T1> call) { listeners_.Add(call); }
		public void RemoveListener(UnityAction<T0, T1> call) { listeners_.Remove(call); }
		public void RemoveAllListeners() { listeners_.Clear(); }
		public void Invoke(T0 arg0, T1 arg1) { foreach (UnityAction<T0, T1> call in listeners_.ToArray()) call(arg0, arg1); }
	}
}
