/*
 * Defines small mutable value tuples of two, three and four items with public fields. Each has a
 * static Nil built from the default of every member type. IsNil compares each member to its
 * default through the default equality comparer, so a tuple built from defaults, or a struct left
 * uninitialized, reports nil.
 */
namespace Rpg
{
	public struct Tuple<T1, T2>
	{
		/// <summary>
		/// Nil equals default(Tuple&lt;T1, T2&gt;) because the constructor stores the defaults;
		/// being readonly, its fields cannot be assigned through Nil.
		/// </summary>
		public readonly static Tuple<T1, T2> Nil = new Tuple<T1, T2>(default(T1), default(T2));

		public T1 Value1;
		public T2 Value2;

		public Tuple(T1 value1, T2 value2)
		{
			this.Value1 = value1;
			this.Value2 = value2;
		}

		/// <summary>
		/// There is no separate flag, so a tuple explicitly built from default values, e.g. new
		/// Tuple&lt;int, string&gt;(0, null), also reports nil.
		/// </summary>
		public bool IsNil
		{
			get
			{
				// Compares through the default equality comparer, so a null reference-type member
				// counts as its default value.
				return System.Collections.Generic.EqualityComparer<T1>.Default.Equals(Value1, default(T1)) && System.Collections.Generic.EqualityComparer<T2>.Default.Equals(Value2, default(T2));
			}
		}
	}

	public struct Tuple<T1, T2, T3>
	{
		public readonly static Tuple<T1, T2, T3> Nil = new Tuple<T1, T2, T3>(default(T1), default(T2), default(T3));

		public T1 Value1;
		public T2 Value2;
		public T3 Value3;

		public Tuple(T1 value1, T2 value2, T3 value3)
		{
			this.Value1 = value1;
			this.Value2 = value2;
			this.Value3 = value3;
		}

		public bool IsNil
		{
			get
			{
				// The && chain short-circuits, so a later member is compared only when every
				// earlier one already holds its default.
				return System.Collections.Generic.EqualityComparer<T1>.Default.Equals(Value1, default(T1)) && System.Collections.Generic.EqualityComparer<T2>.Default.Equals(Value2, default(T2)) && System.Collections.Generic.EqualityComparer<T3>.Default.Equals(Value3, default(T3));
			}
		}
	}

	public struct Tuple<T1, T2, T3, T4>
	{
		public readonly static Tuple<T1, T2, T3, T4> Nil = new Tuple<T1, T2, T3, T4>(default(T1), default(T2), default(T3), default(T4));

		public T1 Value1;
		public T2 Value2;
		public T3 Value3;
		public T4 Value4;

		public Tuple(T1 value1, T2 value2, T3 value3, T4 value4)
		{
			this.Value1 = value1;
			this.Value2 = value2;
			this.Value3 = value3;
			this.Value4 = value4;
		}

		public bool IsNil
		{
			get
			{
				return System.Collections.Generic.EqualityComparer<T1>.Default.Equals(Value1, default(T1)) && System.Collections.Generic.EqualityComparer<T2>.Default.Equals(Value2, default(T2)) && System.Collections.Generic.EqualityComparer<T3>.Default.Equals(Value3, default(T3)) && System.Collections.Generic.EqualityComparer<T4>.Default.Equals(Value4, default(T4));
			}
		}
	}
}
