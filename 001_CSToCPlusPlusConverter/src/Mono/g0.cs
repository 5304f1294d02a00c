/*
 * Provides one shared empty array per element type and an exception for null-or-empty arguments.
 */
namespace Mono {
  internal static class Empty<T> {
    public static readonly T[] Array = new T[0];
  }

  internal class ArgumentNullOrEmptyException : global::System.ArgumentException {
    public ArgumentNullOrEmptyException(string paramName) : base("Argument null or empty", paramName) {
    }
  }
}
