using System.Collections.Generic;

namespace EvtatorsUtilities {

	public static class ListExtensions {

		// Removes and returns the first item.
		public static T PopFirst<T>(this List<T> list) {
			T first = list[0];
			list.RemoveAt(0);
			return first;
		}
	}
}
