using System;
using _3S.ElreVia.Core.Online;
using _3S.ElreVia.Core.Components;
using _3S.ElreVia.Core.LanguageModel;
namespace _3S.ElreVia.OnlineExpressionInterpreter
{    
	#region interfaces
	
	/// <summary>
	/// Interface for returning an online variable reference of a symbolic variable name of an device-application.
	/// </summary>
	/// <remarks>
	/// Registered Coponents:
	/// <example>
	/// <code>
    /// &lt;VariableFactory LibraryId="interpreter"/&gt; 
    /// </code>
    /// and 
    /// <code>
    /// &lt;VariableFactory LibraryId="debugger"/&gt; 
    /// </code>
    /// </example>
	/// </remarks>
	/// <seealso cref="OnlineExpressionExceptionType.CallNotSupported"/>
	[ReleasedInterface]
	public interface IOnlineVarRefProvider
	{
		/// <summary>
		/// Returns an online variable reference of a symbolic variable name of an device-application.
		/// </summary>
		/// <param name="stVariable">
		/// A symbolic variable name as string.
		/// InstancePath needed for differ between the variables with same name but defined in different POUs.
		/// </param>
		/// <returns>
		/// Means an online variable reference of type IOnlineVarRef if symbolic variable exists.
		/// </returns>
		[Obsolete("No longer in use. Replaced by IOnlineVarRefProvider2.GetVarRef(IOnlineVarRefCreateArguments)")]
		IOnlineVarRef GetVarRef (string stVariable);
	}
	/// <summary>
	/// <seealso cref="IOnlineVarRefProvider"/>
	/// </summary>
	[ReleasedInterface]
	[Obsolete("Do not use this interface, because longer implemented by any class")]
	public interface IOnlineVarRefProviderSupportsNamespaceQualifying
	{
		/// <summary>
		/// Return the namespace for the given variable
		/// </summary>
		/// <param name="stExpression">A variable-name</param>
		/// <returns></returns>
		string GetNamespace (string stExpression);
	}
	
	[ReleasedInterface]
	public interface IOnlineVarRefProvider2 : IOnlineVarRefProvider
	{
		IOnlineVarRef GetVarRef (IOnlineVarRefCreateArguments variable);
		IOnlineVarRefCreateArgumentsFactory GetFactory();
	}
	
	[ReleasedInterface]
	public interface IOnlineVarRefProvider3 : IOnlineVarRefProvider2, IOnlineVarRefProvider
	{
		bool GenerateVarRefForCall { get; }
		object GetKeyOfExpression (IExpression exp);
	}	
	[ReleasedInterface]
	public interface IOnlineVarRefCreateArgumentsFactory
	{
		void Initialize (Guid gdApplication);
		IOnlineVarRefCreateArguments CreateInstance (string stVariable);
		IOnlineVarRefCreateArguments CreateInstance(string stExpression, ICompiledType resultType);
	}
	
	[ReleasedInterface]
	public interface IOnlineVarRefCreateArgumentsFactory2 : IOnlineVarRefCreateArgumentsFactory
	{
		IOnlineVarRefCreateArguments CreateInstance(IExpression exp);
	}
		
	[ReleasedInterface]
	public interface IOnlineVarRefCreateArguments
	{
		string GetVariableName();
		IExpression ParseExpression();
	}
	
	/// <summary>
	/// Interface for interpreting an online expression depend on given symbolic variable names in the expression
	/// and return online variable references of this symbolic variable names.
	/// </summary>
	[ReleasedInterface]
	public interface IOnlineExpressionInterpreter
	{
		/// <summary>
		/// Parses the specified expression without any context information to get an OnlineExpression-instance.
		/// Parsing with no result type will parse the expression to any of the statements.
		/// </summary>
		/// <param name="gdOnlineApplication">
		/// Guid of the online application for the resulting online expression
		/// </param>
		/// <param name="stExpression">
		/// The expression to interpret
		/// </param>
		/// <exception cref="OnlineExpressionException">
		/// A Parser- or NameNotFoundException is thrown if the expression is not valid
		/// </exception>
		IOnlineExpression Parse (Guid gdOnlineApplication, string stExpression);
		/// <summary>
		/// Parses the specified expression with context information (POU-context) to get an OnlineExpression-instance.
		/// Parsing with no result type will parse the expression to any of the statements.
		/// </summary>
		/// <param name="gdOnlineApplication">
		/// Guid of the online application for the resulting online expression
		/// </param>
		/// <param name="stInstancePath">
		/// Context of the expression.
		/// The specified POU will be used as context, so references to local POU-variables are possible.
		/// </param>
		/// <param name="stExpression">
		/// The expression to interpret
		/// </param>
		/// <exception cref="OnlineExpressionException">
		/// A Parser- or NameNotFoundException is thrown if the expression is not valid
		/// </exception>
		IOnlineExpression Parse (Guid gdOnlineApplication, string stInstancePath, string stExpression);
		/// <summary>
		/// Parses the specified expression with type information to get an OnlineExpression-instance.
		/// </summary>
		/// <param name="gdOnlineApplication">
		/// Guid of the online application for the resulting online expression
		/// </param>
		/// <param name="stExpression">
		/// The expression to interpret
		/// </param>
		/// <param name="resultType">
		/// The type of the expected result. A TypeCheckException indicates a mmissmach of the evaluated result type
		/// and the expected result type.
		/// </param>
		/// <exception cref="OnlineExpressionException">
		/// A Parser-, NameNotFoundException is thrown if the expression is not valid.
		/// A TypeCheckException is thrown if the resulting type is not the same as the given resultType
		/// </exception>
		IOnlineExpression Parse (Guid gdOnlineApplication, string stExpression, TypeClass resultType);
		/// <summary>
		/// Parses the specified expression with context information (POU-context) and type information to get an OnlineExpression-instance.
		/// </summary>
		/// <param name="gdOnlineApplication">
		/// Guid of the online application for the resulting online expression
		/// </param>
		/// <param name="stInstancePath">
		/// Context of the expression.
		/// The specified POU will be used as context, so references to any of the POU-variables are possible.
		/// </param>
		/// <param name="stExpression">
		/// The expression to interpret
		/// </param>
		/// <param name="resultType">
		/// The type of the expected result. A TypeCheckException indicates a mmissmach of the evaluated result type
		/// and the expected result type.
		/// </param>
		/// <exception cref="OnlineExpressionException">
		/// A Parser-, NameNotFoundException is thrown if the expression is not valid.
		/// A TypeCheckException is thrown if the resulting type is not the same as the given resultType
		/// </exception>
		IOnlineExpression Parse (Guid gdOnlineApplication, string stInstancePath, string stExpression, TypeClass resultType);
		/// <summary>
		/// Parses the specified expression with type information to get an OnlineExpression-instance.
		/// No exception is thrown, but the parameter ex is set.
		/// </summary>
		/// <param name="gdOnlineApplication">
		/// Guid of the online application for the resulting online expression
		/// </param>
		/// <param name="stExpression">
		/// The expression to interpret
		/// </param>
		/// <param name="resultType">
		/// The type of the expected result. A TypeCheckException indicates a mmissmach of the evaluated result type
		/// and the expected result type.
		/// </param>
		/// <param name="ex">
		/// If no OnlineExpression was found this output parameter contains an OnlineExpressionException with further information
		/// about the cause of error. Otherwise ex in null.
		/// </param>
		IOnlineExpression Parse (Guid gdOnlineApplication, string stExpression, TypeClass resultType, out OnlineExpressionException ex);
		/// <summary>
		/// Parses the specified expression with context information (POU-context) and type information to get an OnlineExpression-instance.
		/// No exception is thrown, but the parameter ex is set.
		/// </summary>
		/// <param name="gdOnlineApplication">
		/// Guid of the online application for the resulting online expression
		/// </param>
		/// <param name="stInstancePath">
		/// Context of the expression.
		/// The specified POU will be used as context, so references to any of the POU-variables are possible.
		/// </param>
		/// <param name="stExpression">
		/// The expression to interpret
		/// </param>
		/// <param name="resultType">
		/// The type of the expected result. A TypeCheckException indicates a mmissmach of the evaluated result type
		/// and the expected result type.
		/// </param>
		/// <param name="ex">
		/// If no OnlineExpression was found this output parameter contains an OnlineExpressionException with further information
		/// about the cause of error. Otherwise ex in null.
		/// </param>
		IOnlineExpression Parse (Guid gdOnlineApplication, string stInstancePath, string stExpression, TypeClass resultType, out OnlineExpressionException ex);
		
		/// <summary>
		/// Please use the method in <seealso cref="IOnlineExpressionInterpreter2"/> 
		/// </summary>
		[Obsolete("No longer in use. Replaced by IOnlineExpressionInterpreter2.Parse(Guid, string, TypeClass, IOnlineVarRefProvider2, out OnlineExpressionException)")]
		IOnlineExpression Parse (Guid gdOnlineApplication, string stExpression, TypeClass resultType, IOnlineVarRefProvider onlineVarRefProvider, out OnlineExpressionException ex);
		/// <summary>
		/// Please use the method in <seealso cref="IOnlineExpressionInterpreter2"/> 
		/// </summary>
		[Obsolete("No longer in use. Replaced by IOnlineExpressionInterpreter2.Parse(Guid, string, string, TypeClass, IOnlineVarRefProvider2, out OnlineExpressionException)")]
		IOnlineExpression Parse (Guid gdOnlineApplication, string stInstancePath, string stExpression, TypeClass resultType, IOnlineVarRefProvider onlineVarRefProvider, out OnlineExpressionException ex);
	}
	
		
	
	[ReleasedInterface]
	public interface IOnlineExpressionInterpreter2 : IOnlineExpressionInterpreter
	{
		
		IOnlineExpression Parse (Guid gdOnlineApplication, string stExpression, TypeClass resultType, IOnlineVarRefProvider2 onlineVarRefProvider, out OnlineExpressionException ex);
		IOnlineExpression Parse (Guid gdOnlineApplication, string stInstancePath, string stExpression, TypeClass resultType, IOnlineVarRefProvider2 onlineVarRefProvider, out OnlineExpressionException ex);
		
	}
	
	[ReleasedInterface]
	public interface IOnlineExpressionInterpreter3 : IOnlineExpressionInterpreter2
	{
		IOnlineExpression2 GetFlowOnlineExpression (Guid gdOnlineApplication, IExpression expression, IOnlineVarRefProvider2 onlineVarRefProvider, out OnlineExpressionException ex);
	}
	
	/// <summary>
	/// Interface for handling an online expression for monitoring and writing values.
	/// </summary>
	[ReleasedInterface]
	public interface IOnlineExpression
	{
		/// <summary>
		/// Stops getting values from the device.
		/// The value can only be changed by a writing process:
		/// <example>
		/// <code>
		/// IOnlienExpression expression ...;
		/// expression.SuspendMonitoring();
		/// //write a value
		/// expression.Value = 1;
		/// //change again the expression`s value by an online change etc.
		/// //the new value is remain and only changed by the writing process
		/// expression.Value = expression.Value + 1;
		/// </code>
		/// </example>
		/// </summary>
		/// <seealso cref="ResumeMonitoring"/>
		void SuspendMonitoring ();
		/// <summary>
		/// <seealso cref="SuspendMonitoring"/>
		/// </summary>
		void ResumeMonitoring ();
		/// <summary>
		/// Indicates if the onlineexpression is monitoring or suspended
		/// </summary>
		VarRefState State { get; }
		/// <summary>
		/// Gets the impressed (not symbolic) value of the expression.
		/// The value type must be a .NET standard type or a value type!
		/// Here value types are mapped on their corresponding ElreVia type.
		/// Valid values for getting the variable value are e.g.:
		/// <list type="bullet">
		///   <item>byte</item>
		///   <item>UInt32</item>
		///   <item>Int64</item>
		///   <item>bool</item>
		///   <item>Enum (only for getting a value)</item>
		///   <item>DateTime</item>
		///   <item>struct (only for getting a value)</item>
		/// </list>
		/// Additional valid values for setting the variable value are:
		/// <list type="bullet">
		///   <item><see cref="Null"/></item>
		///   <item><see cref="T:System.String"/></item>
		///   <item><see cref="WString"/></item>
		/// </list>
		/// Valid values for  are e.g.:
		/// <list type="bullet">
		///   <item>system type value (byte, int, ...)</item>
		///   <item>struct (DateTime, TimeSpan, Null or custom structures)</item>
		///   <item>array</item>
		///   <item>string</item>
		///   <item>wstring</item>
		///   <item><see cref="DateTime"/> (DATE, TOD, DT overloads of data types <code>set</code>)</item>
		///   <item><see cref="TimeSpan"/> (TIME overload of data types <code>set</code>)</item>
		/// </list>
		/// </summary>
		object Value { get; }
		void Release ();
		/// <summary>
		/// Gets the underlying data model expression of this online expression
		/// </summary>
		IExpression Expression { get; }
		/// <summary>
		/// Gets the resulting data type of this online expression.
		/// </summary>
		TypeClass ResultingType { get; }
		/// <summary>
		/// Gets the resulting data type of this online expression.
		/// </summary>
		ICompiledType ResultingCompiledType { get; }
		/// <summary>
		/// Fires if new information of the device becomes available.
		/// This event is raised in the GUI thread
		/// </summary>
		event OnlineExpressionEventHandler Changed;
	}
	
	[ReleasedInterface]
	public interface IOnlineExpression2 : IOnlineExpression
	{
		bool Reached { get; }
		bool FlowControl { get; }
	}
	
	[ReleasedInterface]
	public interface IOnlineExpression3 : IOnlineExpression2, IOnlineExpression
	{
		void SetOnlineVarRef(string stVariable, _3S.ElreVia.Core.Online.IOnlineVarRef onlineVar);
	}

	#endregion
	
	#region delegates
	
	/// <summary>
	/// Delegate that is called if new information of the device becomes available.
	/// The handler should call SynchronizeGui, because the event is called in a background thread to wait for device response.
	/// </summary>
	/// <seealso cref="IOnlineExpression.Changed"/>
	[ReleasedDelegate]
	public delegate void OnlineExpressionEventHandler (IOnlineExpression onlineExpression);
	
	#endregion
	
	#region enumerations
	/// <summary>
	/// Enumeration with more informations of OnlineExpressionExceptions
	/// </summary>
	public enum OnlineExpressionExceptionType : uint
	{
		/// <summary>
		/// The value of OnlineExpressionException.Type is Defalut, if no further information is set
		/// </summary>
		[ReleasedEnumMember]
		Default = 0,
		/// <summary>
		/// The value of OnlineExpressionException.Type is CallNotSupported,
		/// if there variable references in the given expression to be called
		/// and this feature is not supported
		/// </summary>
		[ReleasedEnumMember]
		CallNotSupported,
		/// <summary>
		/// The value of OnlineExpressionException.Type is InvalidIndexAccess,
		/// if there is an invalid index access in the array expression
		/// </summary>
		[ReleasedEnumMember]
		InvalidIndexAccess
	}
	#endregion
	
	#region OnlineExpressionException
	/// <summary>
	/// Exception that is thrown due to cause at parsing time by the IOnlineInterpreter or
	/// at evlauation (IOnlineExpression.Value) time.
	/// <example>
	/// See IOnlineExpressionInterpreter.Parse
	/// </example>
	/// </summary>
	[ReleasedClass]
	public sealed class OnlineExpressionException : System.ApplicationException
	{
		private string _stExpression;
		private OnlineExpressionExceptionType _type;
		
		public OnlineExpressionException (string stExpression, string stErrMsg)
			: base (stErrMsg)
		{
			_stExpression = stExpression;
			_type = OnlineExpressionExceptionType.Default;
		}
	
		public OnlineExpressionException (string stExpression, string stErrMsg, OnlineExpressionExceptionType type): base (stErrMsg)
		{
			_stExpression = stExpression;
			_type = type;	
		}
	
		/// <summary>
		/// Expression that cause the exception.
		/// If the expression was typed, the type is appended after a "=:" e.g.:
		/// "numberPositive (-34) =: BOOL". 
		/// </summary>
		public string Expression
		{
			get {return _stExpression;}
		}
		
		/// <summary>
		/// Enumeration with further information about OnlineExpressionException
		/// </summary>
		public OnlineExpressionExceptionType Type
		{
			get { return _type; }
		}
	}
	#endregion
}
