using System;

namespace Web99.Diagnostics {
	/// <summary>
	/// Various Argument Assertions
	/// </summary>
	public static class Assert {
		/// <summary>
		/// Determines if an argument is not null
		/// </summary>
		/// <param name="argument">the argument to check</param>
		/// <param name="argumentName">the name of the argument</param>
		/// <exception cref="System.ArgumentNullException">if argument is null</exception>
		public static void ArgumentNotNull(object argument, string argumentName) {
			// The name is optional; without it the exception carries no parameter name.
			if (argument == null) {
				if (argumentName != null)
					throw new ArgumentNullException(argumentName);
				throw new ArgumentNullException();
			}
		}
	}
}
