/*
 * Static helpers: stable sorting for lists and arrays, color building from 0-255 channel values,
 * and generic clamp, minimum and maximum for comparable types.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DRAROTEC
{
	/// <summary>
	/// ユーティリティクラス.
	/// </summary>
	public class SysUtil
	{

		/// <summary>
		/// Returns a new list and leaves the input unchanged; a null list gives an empty one.
		/// </summary>
		public static List< T > StableSort< T >( List< T > list, Comparison< T > comparison )
		{
			if( list == null)
			{
				return new List< T >();
			} 

			int count = list.Count;
			List< KeyValuePair< int, T > > pair =  new List< KeyValuePair< int, T > >( count );

			// まずインデックスをつける
			for( int i = 0; i < count ; ++i )
			{
				pair.Add( new KeyValuePair< int, T >( i, list[i] ) );
			}

			// List.Sort is not stable, so ties are broken by original index. Example: [b1, a1, c0]
			// sorted by number gives c0, then b1 before a1 because b had index 0.
			pair.Sort ( ( KeyValuePair< int, T > x, KeyValuePair< int, T > y ) => {

				int result = comparison( x.Value, y.Value);

				if( result == 0)
				{
					result = x.Key.CompareTo( y.Key );
				}

				return result;
			}
			);

			// インデックスを削除

			List< T > sorted = new List< T >();

			for( int i = 0; i < count ; ++i )
			{
				sorted.Add ( pair[i].Value );
			}

			return sorted;
		}

		/// <summary>
		/// Copies into a list, sorts that and returns a new array; a null array gives an empty one.
		/// </summary>
		public static T[] StableSort< T >( T[] array, Comparison< T > comparison )
		{			
			if( array == null ) 
			{
				return new T[]{};
			}

			List< T > list  = new List< T >( array );

			list = StableSort( list, comparison );

			return list.ToArray ();
		}

		/// <summary>
		///  RGB表記で色を生成する。（アルファが255）
		/// </summary>
		/// <returns>自明</returns>
		/// <param name="r">red: 0-255の値</param>
		/// <param name="g">green: 0-255の値</param>
		/// <param name="b">blue: 0-255の値</param>
		public static Color MakeRGB(int r, int g, int b)
		{
			// Dividing by 255 maps 0..255 to Unity's 0..1 range, e.g. 128 becomes about 0.502;
			// values outside 0..255 are not clamped.
			return new Color(r / 255f, g / 255f, b / 255f);
		}
		
		/// <summary>
		/// ARGB表記の色を生成する。
		/// </summary>
		/// <returns>自明</returns>
		/// <param name="a">alpha: 0-255の値</param>
		/// <param name="r">red: 0-255の値</param>
		/// <param name="g">green: 0-255の値</param>
		/// <param name="b">blue: 0-255の値</param>
		public static Color MakeARGB( int a, int r, int g, int b )
		{
			// Arguments come alpha first, but Color takes alpha last.
			return new Color(r / 255f, g / 255f, b / 255f, a / 255f );
		}

		/// RGBA
		public static Color MakeRGBA( int r, int g, int b, int a )
		{
			return new Color(r / 255f, g / 255f, b / 255f, a / 255f);
		}

		/// <summary>
		/// The lower bound is checked first, so if min is above max a value under min still returns
		/// min.
		/// </summary>
		public static T Clamp<T>(T val, T min, T max) where T : IComparable<T> {
			if (val.CompareTo(min) < 0)
				return min;
			else if (val.CompareTo(max) > 0)
				return max;
			else
				return val;
		}
		
		public static T Min<T>(params T[] nums) where T : IComparable<T> 
		{
			// Bubble-sorts nums in place ascending and returns the first element, e.g. Min(3, 1,
			// 2) gives 1; an array passed directly is reordered for the caller, and a call with no
			// values throws on nums[0].
			for (int i = 1; i < nums.Length; i++)
				for (int j = nums.Length - 1; j >= i; j--)
					if (nums[j - 1].CompareTo(nums[j]) > 0) {
						T temp = nums[j - 1];
						nums[j - 1] = nums[j];
						nums[j] = temp;
					}
			return nums[0];
		}
		
		public static T Max<T>(params T[] nums) where T : IComparable<T> {
			// Same in-place ascending sort as Min, returning the last element; with no values the
			// index is -1 and the access throws.
			for (int i = 1; i < nums.Length; i++)
				for (int j = nums.Length - 1; j >= i; j--)
					if (nums[j - 1].CompareTo(nums[j]) > 0) {
						T temp = nums[j - 1];
						nums[j - 1] = nums[j];
						nums[j] = temp;
					}
			return nums[nums.Length - 1];
		}
	}
}
