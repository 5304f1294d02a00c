/*
 * Supplies one shared zero-length array per element type, and an exception for null or empty
 * arguments.
 */
using System;

namespace Mono
{
	static class Empty<T> {
		public static readonly T [] Array = new T [0];
	}

	class ArgumentNullOrEmptyException : ArgumentException
	{
		public ArgumentNullOrEmptyException (string paramName)
			: base ("Argument null or empty", paramName)
		{
		}
	}
}
