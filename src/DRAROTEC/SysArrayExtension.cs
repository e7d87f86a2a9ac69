/*
 * Array and sequence helpers: Find and Exists forward to Array's static methods, ForEach runs an
 * action on each element, and RemoveAt builds a shorter copy.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DRAROTEC{
public static class SysArrayExtension{
  public static T Find<T> (this T [] arr, Predicate<T> match) {
    return Array.Find(arr, match);
  }
  public static T [] RemoveAt<T> (this T [] arr, int index) {
    // An out-of-range index returns the same array instance, not a copy; e.g. {a,b,c} at index 1
    // gives a new {a,c}.
    if (index < 0 || index >= arr.Length)
      return arr;

    var updatedDetections = new List<T> ();
    for (int i = 0; i < arr.Length; i++) {
      if (i != index)
        updatedDetections.Add (arr[i]);
    }
    return updatedDetections.ToArray ();
  }
  public static void ForEach<T> (this IEnumerable<T> arr, Action<T> action) {
    foreach (var i in arr) {
      action(i);
    }
  }
  public static bool Exists<T> (this T[] arr, Predicate<T> match) {
    return Array.Exists(arr, match);
  }
}
}// namespace DRAROTEC
