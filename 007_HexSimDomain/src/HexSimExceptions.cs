using System;

namespace HexSimDomain
{

	#region Exceptions

	/// <summary>
	/// HexSimException - base exception thrown to indicate some unusual event related i HexSim.<br/>
	/// </summary>
	public class HexSimException : System.ApplicationException
	{
		/// <summary>
		/// Base of the other HexSim exceptions, so catching it also catches those.
		/// </summary>
		public HexSimException(string message) : base(message) {}
	}

	/// <summary>
	/// HexSimUnmLibException - exception thrown to indicate unusual event in HexSimUnmLib.<br/>
	/// </summary>
	public class HexSimUnmLibException : HexSimException
	{
		private string _thrower;
	
		/// <summary>Indicates source method that coused the exception in the underlying library.</summary>
		public string Thrower { get { return _thrower; } }

		public HexSimUnmLibException(string message, string thrower)
			: base( message ) { _thrower = thrower; }
	}

	/// <summary>
	/// HexSimFatalException - exception thrown to indicate some fatal condition in HexSim.<br/>
	/// </summary>
	public class HexSimFatalException : HexSimException
	{
		/// <summary>
		/// Thrown by Interop.GetShortFileName when the short path does not fit its buffer.
		/// </summary>
		public HexSimFatalException(string message) : base(message) {}
	}

	#endregion Exceptions

}
